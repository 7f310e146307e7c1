// Stand-in: what the update service and the driver-install service stand-ins share. The real
// services are programs of their own, reached through COM, which this machine lacks.
using System;
using System.Diagnostics;

namespace ZALRELIN.DriverInstall
{
    internal static class ServiceProcess
    {
        /// <summary>
        /// Starts exePath as this user, in workingDir, with the environment parsed from the
        /// Windows environment block when one is given (it replaces the inherited one). Returns
        /// the process id and a process handle that the caller then owns. A program that cannot
        /// start throws.
        /// </summary>
        internal static int Start(string exePath, string arguments, string workingDir, string environment, out IntPtr targetHandle)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(exePath, arguments);
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = workingDir;

            if (environment != null)
            {
                startInfo.EnvironmentVariables.Clear();
                foreach (string variable in environment.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A name may begin with '=' in a Windows block, as "=C:=C:\dir" does.
                    int equals = variable.IndexOf('=', 1);
                    startInfo.EnvironmentVariables[variable.Substring(0, equals)] = variable.Substring(equals + 1);
                }
            }

            int ret;

            using (Process process = Process.Start(startInfo))
            {
                targetHandle = process.SafeHandle.DangerousGetHandle();
                // The caller owns the handle now: the Process must not close it too.
                process.SafeHandle.SetHandleAsInvalid();
                ret = process.Id;
            }

            return ret;
        }
    }
}
