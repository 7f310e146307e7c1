/*
 * Copies a WinForms drag event's data object, key state, coordinates and effects into an
 * AddinDragEventArgs, as an extension method.
 */
using System.Windows.Forms;

namespace ZALRELIN.Addins
{
    public static class AddinDragEventArgsHelper
    {
        public static AddinDragEventArgs ToAddinDragEventArgs(this DragEventArgs e)
        {
            return new AddinDragEventArgs(new DataObjectByRef(e.Data), e.KeyState, e.X, e.Y, e.AllowedEffect, e.Effect);
        }
    }
}
