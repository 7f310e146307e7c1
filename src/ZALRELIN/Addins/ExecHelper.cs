/*
 * Launches an executable through one of two external services and can then wait locally on the
 * process handle they return. ExecByServices tries the MGDriverInstService route first and falls
 * back to CoUpdateServices only when that route reports false. Each route prefers the newer "3"
 * interface, which also takes an environment block; otherwise it uses the older Exec, which has no
 * environment parameter. The services are asked not to wait, and any waiting is done by Wait on
 * the returned handle. Exceptions are traced and turned into a false result.
 */
using System;
using System.Diagnostics;
using Syromex.AppFramework.Common;
using Syromex.AppFramework.Services;
using ZALRELIN.DriverInstall;

namespace ZALRELIN.Addins
{
    internal static class ExecHelper
    {
        internal static bool ExecByServices(int pid, string exePath, string arguments, string workingDir, System.Collections.Specialized.StringDictionary environmentVariables,
            bool elevation, DriverInstall.ExecWait execWait)
        {
            // A false from the wait step also counts as failure here, so the second service is
            // then tried as well.
            bool ret = ExecByDrvInst(pid, exePath, arguments, workingDir, environmentVariables, elevation, execWait);
            if (ret == false)
                ret = ExecByWAF(pid, exePath, arguments, workingDir, environmentVariables, elevation, execWait);

            return ret;
        }

        internal static bool ExecByWAF(int pid, string exePath, string arguments, string workingDir, System.Collections.Specialized.StringDictionary environmentVariables,
            bool elevation, DriverInstall.ExecWait execWait)
        {
            bool ret = false;

            try
            {
                IUpdateServices updateService = new CoUpdateServices();

                int procId;
                IntPtr targetHandle;
                int messageWaitHandle;
                IUpdateServices3 updateServices3 = updateService as IUpdateServices3;
                if (updateServices3 != null)
                {
                    // The environment dictionary is flattened by EnvironmentBlock.ToString. NoWait
                    // is passed so the call returns at once, leaving waiting to Wait.
                    ret = updateServices3.Exec(pid, exePath, arguments, workingDir, EnvironmentBlock.ToString(environmentVariables), 0,
                        elevation, Syromex.AppFramework.Services.ExecWait.NoWait, out procId, out targetHandle, out messageWaitHandle);
                }
                else
                {
                    // The older interface takes no environment, so environmentVariables is dropped
                    // on this path.
                    ret = updateService.Exec(pid, exePath, arguments, workingDir, 0, elevation, out procId, out targetHandle);
                }
                // When a handle comes back, the wait result replaces the Exec result. For example,
                // Exec returning true with WaitUntilTerminated gives WaitForExit's result. Without
                // a handle, the Exec result stands.
                if (targetHandle != IntPtr.Zero)
                {
                    ret = Wait(execWait, targetHandle);
                }
            }
            catch (Exception ex)
            {
                Trace.Write(ex.ToString());
            }

            return ret;
        }

        internal static bool ExecByDrvInst(int pid, string exePath, string arguments, string workingDir, System.Collections.Specialized.StringDictionary environmentVariables,
            bool elevation, DriverInstall.ExecWait execWait)
        {
            bool ret = false;

            try
            {
                IMGDriverInstService driverInstService = new MGDriverInstService();

                int procId;
                // This service returns the process handle as a long, which is turned into an
                // IntPtr before waiting.
                long targetHandle;
                int messageWaitHandle;
                IMGDriverInstService3 driverInstService3 = driverInstService as IMGDriverInstService3;
                if (driverInstService3 != null)
                {
                    ret = driverInstService3.Exec(pid, exePath, arguments, workingDir, EnvironmentBlock.ToString(environmentVariables), 0, elevation, DriverInstall.ExecWait.NoWait,
                        out procId, out targetHandle, out messageWaitHandle);
                }
                else
                {
                    ret = driverInstService.Exec(pid, exePath, arguments, workingDir, 0, elevation, out procId, out targetHandle);
                }

                if (targetHandle != 0)
                {
                    ret = Wait(execWait, new IntPtr(targetHandle));
                }
            }
            catch (Exception ex)
            {
                Trace.Write(ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Each branch wraps the handle so that it is disposed. NoWait still enters the empty using
        /// block so the handle gets released; the true argument gives the wrapper ownership of it.
        /// </summary>
        private static bool Wait(DriverInstall.ExecWait execWait, IntPtr targetHandle)
        {
            // NoWait, and any value not listed, returns true once the handle has been released.
            bool ret = true;

            switch (execWait)
            {
                case DriverInstall.ExecWait.WaitUntilIdle:
                    using (ProcessWaitHandle waitHandle = new ProcessWaitHandle(targetHandle, true))
                    {
                        ret = waitHandle.WaitForInputIdle();
                    }
                    break;
                case DriverInstall.ExecWait.WaitUntilTerminated:
                    using (ProcessWaitHandle waitHandle = new ProcessWaitHandle(targetHandle, true))
                    {
                        ret = waitHandle.WaitForExit();
                    }
                    break;
                case DriverInstall.ExecWait.NoWait:
                default:
                    using (ProcessWaitHandle waitHandle = new ProcessWaitHandle(targetHandle, true))
                    {
                    }
                    break;
            }

            return ret;
        }
    }
}
