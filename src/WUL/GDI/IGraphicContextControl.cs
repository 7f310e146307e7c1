using System;

namespace WUL.GDI
{
    /// <summary>
    /// A control that lends out a device context: each DC from GetDC goes back through ReleaseDC.
    /// </summary>
    public interface IGraphicContextControl
    {
        IntPtr GetDC();
        void ReleaseDC(IntPtr dc);
        WindowsGraphics CreateWinGraphics();
    }
}
