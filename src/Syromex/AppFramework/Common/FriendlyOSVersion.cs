namespace Syromex.AppFramework.Common
{
    /// <summary>
    /// Windows versions, oldest first, so that a version compares with >= against another. A
    /// platform that OSUtils does not recognise keeps the first value, Win95.
    /// </summary>
    public enum FriendlyOSVersion
    {
        Win95,
        Win98,
        WinME,
        NT351,
        NT40,
        Win2K,
        XP,
        Win2003,
        Vista,
        Win7,
        Win8,
        Win81,
        Win10,
        WinNewer
    }
}
