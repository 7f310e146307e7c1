using System;

namespace ZALRELIN.Addins
{
    /// <summary>Lends the host window's device context; each GetDC goes back through ReleaseDC.</summary>
    public interface IAddinDeviceContext
    {
        IntPtr GetDC();
        void ReleaseDC(IntPtr dc);
    }
}
