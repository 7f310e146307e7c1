using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Syromex.AppFramework.Common
{
    /// <summary>
    /// A wait handle over a process handle: it is signalled when the process ends.
    /// </summary>
    public class ProcessWaitHandle : WaitHandle
    {
        private const uint INFINITE = 0xFFFFFFFF;

        [DllImport("user32.dll")]
        private static extern uint WaitForInputIdle(IntPtr hProcess, uint dwMilliseconds);

        /// <summary>
        /// When ownsHandle is true, the process handle is closed when this wait handle is
        /// disposed.
        /// </summary>
        public ProcessWaitHandle(IntPtr processHandle, bool ownsHandle)
        {
            SafeWaitHandle = new SafeWaitHandle(processHandle, ownsHandle);
        }

        /// <summary>Blocks until the process ends; true once it has.</summary>
        public bool WaitForExit()
        {
            return WaitOne();
        }

        /// <summary>
        /// Blocks until the process waits for user input with no input pending. A Windows API:
        /// it throws where user32 is missing.
        /// </summary>
        public bool WaitForInputIdle()
        {
            return WaitForInputIdle(SafeWaitHandle.DangerousGetHandle(), INFINITE) == 0;
        }
    }
}
