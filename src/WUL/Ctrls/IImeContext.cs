using System;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    /// <summary>The input method context of the window that windowless controls type into.</summary>
    public interface IImeContext
    {
        IntPtr HIMC { get; }

        ImeMode GetImeMode();
        void InitImeContext();
        void SetImeStatus(ImeMode imeMode);
        void SetOpenStatus(bool open);
    }
}
