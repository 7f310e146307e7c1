/*
 * Calls Form's non-public RaiseFormClosingOnAppExit and RaiseFormClosedOnAppExit methods through
 * reflection, so callers can raise a form's closing and closed handling as on application exit.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ZALRELIN.Addins
{
    internal static class FormHelper
    {
        internal static bool RaiseFormClosingOnAppExit(this Form This)
        {
            Type _frmType = typeof(Form);
            MethodInfo _frmMethod = _frmType.GetMethod("RaiseFormClosingOnAppExit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
            // Gives false if the method is not found; otherwise returns the invoked method's
            // result cast to bool.
            return (_frmMethod != null) && (bool)(_frmMethod.Invoke(This, null));
        }

        internal static void RaiseFormClosedOnAppExit(this Form This)
        {
            Type _frmType = typeof(Form);
            MethodInfo _frmMethod = _frmType.GetMethod("RaiseFormClosedOnAppExit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
            // If the method is not found, nothing is invoked.
            if ( _frmMethod != null)
            {
                _frmMethod.Invoke(This, null);
            }
        }
    }
}
