/*
 * Builds the service and, when ServiceUtilities.IsInteractive is true, runs it in console mode
 * through RunDebug; otherwise it hands the service to ServiceBase.Run for the service control
 * manager.
 */
namespace GARTARA.HighPrivilegeUtilities
{
    using System;
    using System.ServiceProcess;
    using ObnoRel.Framework.Windows;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            var service = new Service();

            if (ServiceUtilities.IsInteractive)
            {
                service.RunDebug(args);
                return;
            }

            ServiceBase.Run(service);
        }
    }
}
