/*
 * Holds one drag event's data, key state, position and effects. All are set once in the
 * constructor and are read-only after that. Because the class is serializable, an instance crosses
 * an application domain as a copy.
 */
using System;
using System.Windows.Forms;

namespace ZALRELIN.Addins
{
    /// <summary>
    /// A drag event's values, copied into the add-in's domain. Data goes by reference when it is
    /// a DataObjectByRef.
    /// </summary>
    [Serializable]
    public class AddinDragEventArgs : EventArgs
    {
        /// <summary>
        /// Values are stored as given, with no checks. Because data is a field of a serializable
        /// type, it must itself be serializable or marshal by reference, or the copy fails.
        /// </summary>
        public AddinDragEventArgs(IDataObject data, int keyState, int x, int y, DragDropEffects allowedEffect, DragDropEffects effect)
        {
            this.data = data;
            this.keyState = keyState;
            this.x = x;
            this.y = y;
            this.allowedEffect = allowedEffect;
            this.effect = effect;
        }

        public IDataObject Data { get { return data; } }
        public int KeyState { get { return keyState; } }
        public int X { get { return x; } }
        public int Y { get { return y; } }
        public DragDropEffects AllowedEffect { get { return allowedEffect; } }
        public DragDropEffects Effect { get { return effect; } }

        readonly IDataObject data;
        readonly int keyState;
        readonly int x;
        readonly int y;
        readonly DragDropEffects allowedEffect;
        readonly DragDropEffects effect;
    }
}
