using System;
using System.Drawing;

namespace WUL.Ctrls
{
    /// <summary>Shows the caret of a control in the host's window.</summary>
    public interface ICaretHostControl
    {
        bool CreateCaret(IControl control, IntPtr hbmp, Size caretSize);
        bool SetCaretPos(IControl control, Point pt);
        bool ShowCaret(IControl control, bool fShow);
    }
}
