using System;
using System.IO;
using System.ServiceProcess;

namespace ObnoRel.Framework.Windows
{
    /// <summary>
    /// Starts and stops Windows services through the service control manager.
    /// </summary>
    public static class ServiceUtilities
    {
        /// <summary>
        /// Starts the service unless it runs already, and waits until it runs.
        /// </summary>
        /// <exception cref="System.ServiceProcess.TimeoutException">It did not run within the timeout.</exception>
        public static void StartService(string serviceName, int timeoutSeconds)
        {
            using ( ServiceController service = new ServiceController(serviceName) )
            {
                if ( service.Status == ServiceControllerStatus.Running )
                    return;
                if ( service.Status != ServiceControllerStatus.StartPending )
                    service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(timeoutSeconds));
            }
        }

        /// <summary>
        /// Stops the service unless it is stopped already, and waits until it is.
        /// </summary>
        /// <exception cref="System.ServiceProcess.TimeoutException">It did not stop within the timeout.</exception>
        public static void StopService(string serviceName, int timeoutSeconds)
        {
            using ( ServiceController service = new ServiceController(serviceName) )
            {
                if ( service.Status == ServiceControllerStatus.Stopped )
                    return;
                if ( service.Status != ServiceControllerStatus.StopPending )
                    service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(timeoutSeconds));
            }
        }

        /// <summary>
        /// True when the process was started from a console rather than by a service host. Mono reports
        /// Environment.UserInteractive as false everywhere, so under Mono only mono-service counts as a service host.
        /// </summary>
        public static bool IsInteractive
        {
            get
            {
                if ( Type.GetType("Mono.Runtime") == null )
                    return Environment.UserInteractive;
                return !string.Equals(Path.GetFileName(Environment.GetCommandLineArgs()[0]), "mono-service.exe", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
