// Stand-in for the update service's COM interop. The real service is a program of its own,
// reached through COM, which this machine lacks; this one starts the program in this process.
using System;
using ZALRELIN.DriverInstall;

namespace Syromex.AppFramework.Services
{
    public enum ExecWait
    {
        NoWait
    }

    public interface IUpdateServices
    {
        /// <summary>
        /// Starts exePath for the process pid; flags is 0. Returns the process id and a process
        /// handle that the caller must close.
        /// </summary>
        bool Exec(int pid, string exePath, string arguments, string workingDir, int flags, bool elevation, out int procId, out IntPtr targetHandle);
    }

    public interface IUpdateServices3
    {
        /// <summary>
        /// As IUpdateServices.Exec, with a Windows environment block (null to inherit) and a wait
        /// mode; messageWaitHandle is 0.
        /// </summary>
        bool Exec(int pid, string exePath, string arguments, string workingDir, string environment, int flags, bool elevation, ExecWait execWait,
            out int procId, out IntPtr targetHandle, out int messageWaitHandle);
    }

    /// <summary>
    /// Starts the program as this user: elevation cannot be had here and is ignored, and so is
    /// execWait, since its one value is NoWait.
    /// </summary>
    public class CoUpdateServices : IUpdateServices, IUpdateServices3
    {
        public bool Exec(int pid, string exePath, string arguments, string workingDir, int flags, bool elevation, out int procId, out IntPtr targetHandle)
        {
            procId = ServiceProcess.Start(exePath, arguments, workingDir, null, out targetHandle);
            return true;
        }

        public bool Exec(int pid, string exePath, string arguments, string workingDir, string environment, int flags, bool elevation, ExecWait execWait,
            out int procId, out IntPtr targetHandle, out int messageWaitHandle)
        {
            procId = ServiceProcess.Start(exePath, arguments, workingDir, environment, out targetHandle);
            messageWaitHandle = 0;
            return true;
        }
    }
}
