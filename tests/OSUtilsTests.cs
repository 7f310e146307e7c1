/*
 * Checks what OSUtils reports on a platform other than Windows NT: the oldest Windows version, no
 * newer-version flags, 32 bits and no WoW64, with Unicode and admin status taken from the running
 * system.
 */
using System;
using System.Runtime.InteropServices;
using Syromex.AppFramework.Common;
using Xunit;

namespace ZALRELIN.Addins.Tests
{
    public class OSUtilsTests
    {
        [DllImport("libc")]
        static extern uint geteuid();

        [Fact]
        public void UnknownPlatformReportsTheOldestWindowsAs32Bits()
        {
            Assert.NotEqual(PlatformID.Win32NT, Environment.OSVersion.Platform);

            Assert.Equal(FriendlyOSVersion.Win95, OSUtils.OSVersion);
            Assert.False(OSUtils.IsWindowsXPOrUp);
            Assert.False(OSUtils.IsVistaOrUp);
            Assert.False(OSUtils.IsWin7OrUp);
            Assert.Equal(OSBits.OS32Bits, OSUtils.OSBits);
            Assert.False(OSUtils.IsWoW64);
            Assert.Equal(Marshal.SystemDefaultCharSize > 1, OSUtils.PlatformIsUnicode);
            // Effective user id 0 is root.
            Assert.Equal(geteuid() == 0, OSUtils.IsAdminUser);
        }
    }
}
