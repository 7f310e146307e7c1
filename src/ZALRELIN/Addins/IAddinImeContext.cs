using System;
using System.Windows.Forms;

namespace ZALRELIN.Addins
{
    /// <summary>The input method context of the host window.</summary>
    public interface IAddinImeContext
    {
        IntPtr HIMC { get; }

        ImeMode GetImeMode();
        void InitImeContext();
        void SetImeStatus(ImeMode imeMode);
        void SetOpenStatus(bool open);
    }
}
