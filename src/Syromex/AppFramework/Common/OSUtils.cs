/*
 * Detects the running Windows version, the OS and process bitness, the character set width and
 * whether the caller holds the administrator role. The static constructor runs once. It maps
 * Environment.OSVersion to a FriendlyOSVersion and derives the version flags from it. Only after
 * that does it query the native processor architecture, so every public field is fixed before
 * first use. The two structs mirror the native layouts that the kernel32 calls fill in.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace Syromex.AppFramework.Common
{
    public static class OSUtils
	{
        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        [DllImport("kernel32", EntryPoint = "GetVersionEx", SetLastError = true)]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osvi);

        /// <summary>
        /// IsPlatformX64 counts only IA64 and AMD64 as 64-bit; INTEL, UNKNOWN and any other value
        /// fall to its default branch and give false.
        /// </summary>
        const short PROCESSOR_ARCHITECTURE_INTEL = 0;
        const short PROCESSOR_ARCHITECTURE_IA64 = 6;
        const short PROCESSOR_ARCHITECTURE_AMD64 = 9;
        const int PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        /// <summary>Contains the operating system. Some continued from Platform don't include platform properties</summary>
        public static readonly FriendlyOSVersion OSVersion;
        /// <summary>Identify the computer is running on Windows Xp orlater</summary>
        public static readonly bool IsWindowsXPOrUp;
        /// <summary>Identify the computer is running on Vista orlater</summary>
        public static readonly bool IsVistaOrUp;
		/// <summary>Identify the computer is running on Windows7 or later.</summary>
		public static readonly bool IsWin7OrUp;
        /// <summary>Indicate the operating system is 32-bit or 64-bit</summary>
        public static readonly OSBits OSBits;
        /// <summary>Indicates a 32-bit process running on 64-bit Windows</summary>
        public static readonly bool IsWoW64;
        /// <summary>Indicates if the current platform has Unicode character sets</summary>
        public static readonly bool PlatformIsUnicode;

		static OSUtils()
		{
			// Must run first, because every flag below is derived from OSVersion.
			InitOSVersion(ref OSVersion);
			// The >= tests compare underlying enum values, so each flag holds for its version and
			// any member with a greater value; for example, 6.1 gives Win7, which makes
			// IsVistaOrUp and IsWin7OrUp true.
			IsWindowsXPOrUp = OSVersion >= FriendlyOSVersion.XP;
			IsVistaOrUp = OSVersion >= FriendlyOSVersion.Vista;
			IsWin7OrUp = OSVersion >= FriendlyOSVersion.Win7;
			// SystemDefaultCharSize is 2 on Unicode systems and 1 on ANSI ones such as Windows 9x.
			PlatformIsUnicode = (Marshal.SystemDefaultCharSize > 1);
			// GetNativeSystemInfo exists only from Windows XP on, so older systems are set to
			// 32-bit without calling it.
			if (IsWindowsXPOrUp)
			{
				if (IsPlatformX64())
				{
					OSBits = OSBits.OS64Bits;
				}
				else
				{
					OSBits = OSBits.OS32Bits;
				}
			}
			else
			{
				OSBits = OSBits.OS32Bits;
			}
			// A 64-bit OS with a 4-byte IntPtr means this process is 32-bit, running under WOW64.
			IsWoW64 = (OSBits == OSBits.OS64Bits && Marshal.SizeOf(typeof(IntPtr)) <= 4);
		}

        /// <summary>
        /// judge the operating system digit
        /// </summary>
        public static bool IsPlatformX64()
        {
            SYSTEM_INFO sysInfo = new SYSTEM_INFO();
            bool result = false;

            // Unlike GetSystemInfo, GetNativeSystemInfo reports the machine's real architecture
            // even when called from a 32-bit process on 64-bit Windows.
            GetNativeSystemInfo(ref sysInfo);

            switch (sysInfo.wProcessorArchitecture)
            {
                case PROCESSOR_ARCHITECTURE_IA64:
                case PROCESSOR_ARCHITECTURE_AMD64:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

		public static bool IsAdminUser
		{
			get
			{
				// Checks the current process token, so under UAC a process that is not elevated
				// usually reports false even for an administrator account; the identity is
				// disposed after the check.
				using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
				{
					WindowsPrincipal principal = new WindowsPrincipal(currentIdentity);
					return principal.IsInRole(WindowsBuiltInRole.Administrator);
				}
			}
		}

        #region Private Methods

        /// <summary>
        /// judge the operating system version
        /// </summary>
        private static void InitOSVersion(ref FriendlyOSVersion osVersion)
		{
			OperatingSystem os = Environment.OSVersion;

			// Platforms other than Win32Windows and Win32NT, and 9x minor versions other than 0,
			// 10 and 90, leave osVersion unchanged.
			switch (os.Platform)
			{
			case PlatformID.Win32Windows:
				switch (os.Version.Minor)
				{
				case 0:
					osVersion = (FriendlyOSVersion.Win95);
					break;
				case 10:
					osVersion = (FriendlyOSVersion.Win98);
					break;
				case 90:
					osVersion = (FriendlyOSVersion.WinME);
					break;
				}
				break;
			case PlatformID.Win32NT:
				switch (os.Version.Major)
				{
				case 3:
					osVersion = (FriendlyOSVersion.NT351);
					break;
				case 4:
					osVersion = (FriendlyOSVersion.NT40);
					break;
				case 5:
					switch (os.Version.Minor)
					{
					case 0:
						osVersion = (FriendlyOSVersion.Win2K);
						break;
					case 1:
						osVersion = (FriendlyOSVersion.XP);
						break;
					default:
						// Version 5.2 is shared by two products, so the product type from
						// GetVersionEx separates them: 1 (workstation) gives XP and any other
						// value gives Win2003.
						OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
						// GetVersionEx reads this size to tell that the extended structure was
						// passed, so it must be set before the call.
						osVersionInfo.dwOSVersionInfoSize = (uint)Marshal.SizeOf(osVersionInfo);

						GetVersionEx(ref osVersionInfo);
						if (osVersionInfo.wProductType == 1)
						{
							osVersion = (FriendlyOSVersion.XP);
						}
						else
						{
							osVersion = (FriendlyOSVersion.Win2003);
						}
						break;
					}
					break;
				case 6:
					switch (os.Version.Minor)
					{
					case 0:
						osVersion = (FriendlyOSVersion.Vista);
						break;
					case 1:
						osVersion = (FriendlyOSVersion.Win7);
						break;
					case 2:
						osVersion = (FriendlyOSVersion.Win8);
						break;
					case 3:
						osVersion = (FriendlyOSVersion.Win81);
						break;
					case 4:
						osVersion = (FriendlyOSVersion.Win10);
						break;
					// Unlisted 6.x minor versions, and any major version above 6, map to WinNewer.
					default:
						osVersion = (FriendlyOSVersion.WinNewer);
						break;
					}
					break;
				default:
					osVersion = (FriendlyOSVersion.WinNewer);
					break;
				}
				break;
			}
		}

        #endregion

        #region Enum and Structures

		/// <summary>
		/// Matches the native extended version structure field for field; szCSDVersion is marshaled
		/// inline as a 128-character buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct OSVERSIONINFOEX
		{
			public uint dwOSVersionInfoSize;
			public uint dwMajorVersion;
			public uint dwMinorVersion;
			public uint dwBuildNumber;
			public uint dwPlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
			public ushort wServicePackMajor;
			public ushort wServicePackMinor;
			public ushort wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}

		/// <summary>
		/// The whole native layout, since GetNativeSystemInfo writes all of it.
		/// wProcessorArchitecture is one of the PROCESSOR_ARCHITECTURE_* values.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEM_INFO
		{
			public short wProcessorArchitecture;
			public short wReserved;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			public UIntPtr dwActiveProcessorMask;
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public short wProcessorLevel;
			public short wProcessorRevision;
		}

		#endregion
	}
}
