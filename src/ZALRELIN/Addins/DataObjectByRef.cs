/*
 * Lets another application domain use an IDataObject by reference. As a MarshalByRefObject, the
 * wrapper stays in its own domain, and each IDataObject call is passed unchanged to the wrapped
 * object there. Writes as well as reads therefore reach the original data.
 */
using System;
using System.Windows.Forms;

namespace ZALRELIN.Addins
{
    /// <summary>
    /// Wraps a data object so that another application domain reads it by reference: every call
    /// goes to the wrapped object.
    /// </summary>
    public class DataObjectByRef : MarshalByRefObject, IDataObject
    {
        /// <summary>
        /// The object is kept as given. A null here fails only at the first forwarded call.
        /// </summary>
        public DataObjectByRef(IDataObject data)
        {
            this.data = data;
        }

        public object GetData(string format, bool autoConvert) { return data.GetData(format, autoConvert); }
        public object GetData(string format) { return data.GetData(format); }
        public object GetData(Type format) { return data.GetData(format); }
        /// <summary>
        /// The parameter named data hides the field, so this.data is needed to reach the wrapped
        /// object.
        /// </summary>
        public void SetData(string format, bool autoConvert, object data) { this.data.SetData(format, autoConvert, data); }
        public void SetData(string format, object data) { this.data.SetData(format, data); }
        public void SetData(Type format, object data) { this.data.SetData(format, data); }
        public void SetData(object data) { this.data.SetData(data); }
        public bool GetDataPresent(string format, bool autoConvert) { return data.GetDataPresent(format, autoConvert); }
        public bool GetDataPresent(string format) { return data.GetDataPresent(format); }
        public bool GetDataPresent(Type format) { return data.GetDataPresent(format); }
        public string[] GetFormats(bool autoConvert) { return data.GetFormats(autoConvert); }
        public string[] GetFormats() { return data.GetFormats(); }

        IDataObject data;
    }
}
