using System;
using System.Drawing;

namespace ZALRELIN.Addins
{
    /// <summary>Shows an add-in control's caret in the host window.</summary>
    public interface IAddinCaretHostControl
    {
        bool CreateCaret(IntPtr hbmp, Size caretSize);
        bool SetCaretPos(Point pt);
        bool ShowCaret(bool fShow);
    }
}
