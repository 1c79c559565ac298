using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.MbmSystem;

namespace Calvalin.Mbm
{
    /// <summary>
    /// Information about the running processes of the product (MbmFramework.Process).
    /// </summary>
    public class ProcessManager
    {
        private MbmProcesses? mCurrentProcess = null;

        internal ProcessManager() { }

        /// <summary>
        /// The product process this is, found from the name of the running program.
        /// </summary>
        public MbmProcesses CurrentProcess
        {
            get
            {
                if (mCurrentProcess == null)
                {
                    string name = Process.GetCurrentProcess().ProcessName;
                    mCurrentProcess = MbmProcesses.Unknown;
                    foreach (MbmProcesses process in new MbmProcesses[] { MbmProcesses.Modem, MbmProcesses.SMS, MbmProcesses.GPS, MbmProcesses.Master, MbmProcesses.MBM })
                    {
                        if (string.Equals(name, GetProcessName(process), StringComparison.OrdinalIgnoreCase))
                        {
                            mCurrentProcess = process;
                        }
                    }
                }
                return mCurrentProcess.Value;
            }
        }

        /// <summary>
        /// True if the current user runs the process as administrator.
        /// </summary>
        public bool AdminMode
        {
            get
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public bool IsProcessAlreadyStarted(MbmProcesses process)
        {
            return IsProcessAlreadyStarted(GetProcessName(process));
        }

        /// <summary>
        /// True if a process with the name runs, other than this one.
        /// </summary>
        public bool IsProcessAlreadyStarted(string processName)
        {
            return GetOtherProcesses(processName, false).Length > 0;
        }

        /// <summary>
        /// True if the current user (session) runs another process with the name besides this one.
        /// </summary>
        public bool IsThisUserRunningTwoProcesses(string processName)
        {
            return GetOtherProcesses(processName, true).Length > 0;
        }

        /// <summary>
        /// Brings the main window of the other process with the name, in this session, to the front.
        /// </summary>
        public void ShowMainWindow(string processName)
        {
            foreach (Process process in GetOtherProcesses(processName, true))
            {
                IntPtr handle = process.MainWindowHandle;
                MbmFramework.Native.ShowWindow(handle, Native.NativeManager.SW_SHOWNORMAL);
                MbmFramework.Native.SetForegroundWindow(handle);
            }
        }

        /// <summary>
        /// Stops and starts the Windows service, waiting at most timeoutMilliseconds for each.
        /// </summary>
        public void RestartService(string serviceName, int timeoutMilliseconds)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                MbmFramework.Debug.Log(Severity.Info, "Restarting service {0}", serviceName);
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
        }

        /// <summary>
        /// The method that called into the debug log: the first method on the stack outside
        /// the ProcessManager and the IMbmDbg implementation.
        /// </summary>
        public MethodBase GetCallingMethod()
        {
            StackTrace stackTrace = new StackTrace();
            for (int i = 0; i < stackTrace.FrameCount; i++)
            {
                MethodBase method = stackTrace.GetFrame(i).GetMethod();
                Type type = method.DeclaringType;
                if (type != typeof(ProcessManager) && (type == null || !typeof(IMbmDbg).IsAssignableFrom(type)))
                {
                    return method;
                }
            }
            return MethodBase.GetCurrentMethod();
        }

        private static string GetProcessName(MbmProcesses process)
        {
            switch (process)
            {
                case MbmProcesses.Modem:
                    return "WirelessManager";
                case MbmProcesses.SMS:
                    return "SmsUtility";
                case MbmProcesses.GPS:
                    return "GpsUtility";
                case MbmProcesses.MBM:
                    return "MBM";
                default:
                    return process.ToString();
            }
        }

        private static Process[] GetOtherProcesses(string processName, bool sameSessionOnly)
        {
            Process current = Process.GetCurrentProcess();
            return Array.FindAll(Process.GetProcessesByName(processName),
                p => p.Id != current.Id && (!sameSessionOnly || p.SessionId == current.SessionId));
        }
    }
}
