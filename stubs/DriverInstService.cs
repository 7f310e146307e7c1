// Stand-in for the driver-install service's COM interop. The real service is a program of its
// own, reached through COM, which this machine lacks; this one starts the program in this process.
using System;

namespace ZALRELIN.DriverInstall
{
    public enum ExecWait
    {
        NoWait,
        WaitUntilIdle,
        WaitUntilTerminated
    }

    public interface IMGDriverInstService
    {
        /// <summary>
        /// Starts exePath for the process pid; flags is 0. Returns the process id and a process
        /// handle that the caller must close.
        /// </summary>
        bool Exec(int pid, string exePath, string arguments, string workingDir, int flags, bool elevation, out int procId, out long targetHandle);
    }

    public interface IMGDriverInstService3
    {
        /// <summary>
        /// As IMGDriverInstService.Exec, with a Windows environment block (null to inherit) and a
        /// wait mode; messageWaitHandle is 0.
        /// </summary>
        bool Exec(int pid, string exePath, string arguments, string workingDir, string environment, int flags, bool elevation, ExecWait execWait,
            out int procId, out long targetHandle, out int messageWaitHandle);
    }

    /// <summary>
    /// Starts the program as this user and returns at once: elevation cannot be had here and is
    /// ignored, and the caller waits on the handle itself, so execWait is not used.
    /// </summary>
    public class MGDriverInstService : IMGDriverInstService, IMGDriverInstService3
    {
        public bool Exec(int pid, string exePath, string arguments, string workingDir, int flags, bool elevation, out int procId, out long targetHandle)
        {
            IntPtr handle;
            procId = ServiceProcess.Start(exePath, arguments, workingDir, null, out handle);
            targetHandle = handle.ToInt64();
            return true;
        }

        public bool Exec(int pid, string exePath, string arguments, string workingDir, string environment, int flags, bool elevation, ExecWait execWait,
            out int procId, out long targetHandle, out int messageWaitHandle)
        {
            IntPtr handle;
            procId = ServiceProcess.Start(exePath, arguments, workingDir, environment, out handle);
            targetHandle = handle.ToInt64();
            messageWaitHandle = 0;
            return true;
        }
    }
}
