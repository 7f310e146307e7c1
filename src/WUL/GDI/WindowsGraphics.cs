using System;

namespace WUL.GDI
{
    /// <summary>
    /// Holds a control's device context from creation until Dispose, which gives it back.
    /// </summary>
    public sealed class WindowsGraphics : IDisposable
    {
        public WindowsGraphics(IGraphicContextControl control)
        {
            this.control = control;
            hdc = control.GetDC();
        }

        public IntPtr Hdc { get { return hdc; } }

        public void Dispose()
        {
            if (hdc != IntPtr.Zero)
            {
                control.ReleaseDC(hdc);
                hdc = IntPtr.Zero;
            }
        }

        IGraphicContextControl control;
        IntPtr hdc;
    }
}
