/*
 * A control with a Win32 window handle that reports whether the handle exists.
 */
using System.Windows.Forms;

namespace WUL.Ctrls
{
    public interface IControl : IWin32Window
    {
        bool IsHandleCreated { get; }
    }
}
