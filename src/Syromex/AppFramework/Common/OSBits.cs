namespace Syromex.AppFramework.Common
{
    /// <summary>Whether the operating system is 32-bit or 64-bit, whatever the process is.</summary>
    public enum OSBits
    {
        OS32Bits,
        OS64Bits
    }
}
