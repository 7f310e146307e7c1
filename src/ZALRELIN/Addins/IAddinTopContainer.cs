using System;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;

namespace ZALRELIN.Addins
{
    /// <summary>
    /// The host window that an add-in's controls live in. It also implements IAddinControl;
    /// the other IAddin* interfaces are needed only by the add-in features that use them.
    /// </summary>
    public interface IAddinTopContainer
    {
        bool IsTransparencyForm { get; }
        bool ShowFocusCues { get; }
        bool ShowKeyboardCues { get; }

        void ScrollWindow(Point offset, Rectangle scrollRect, Rectangle clipRect, Rectangle updateRect, IntPtr hrgnUpdate, ScrollWindowFlags flags);

        /// <summary>Cancels the host's modal state, such as a capture.</summary>
        void SendCancelModal();

        Control FindControl();
        Form FindForm();
    }
}
