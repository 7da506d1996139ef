/*
 * Runs the IPC host for MiscHelpers. OnStart hosts the singleton service and keeps its channel,
 * OnStop clears that channel, and RunDebug drives the same two calls from a console.
 */
namespace GARTARA.HighPrivilegeUtilities
{
    using System;
    using System.ComponentModel;
    using System.ServiceProcess;
    using System.Runtime.Remoting.Channels;
    using GARTARA.MonitoringCommons;

    class Service : ServiceBase
    {
        private IChannel ipcChannel;
        private IContainer components;
        /// <summary>
        /// ProjectInstaller registers this source and writes its install log under it.
        /// </summary>
        public static string EventLogSource = "GARTARA High-Privilege API service";


        public Service()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            ipcChannel = MiscHelpers.HostIpcSingletonService();
        }

        protected override void OnStop()
        {
            // The null check lets OnStop run after a failed or skipped OnStart, and resetting the
            // field makes a second call do nothing.
            if (ipcChannel != null)
            {
                IpcRemoting.ClearChannel(ipcChannel);
                ipcChannel = null;
            }
        }

        /// <summary>
        /// Called when executed in debug mode.
        /// </summary>
        public void RunDebug(string[] args)
        {
            try
            {
                // IntPtr.Size is 4 or 8 bytes, so this prints 32 or 64.
                Console.WriteLine("Service started as {0}-bit process with CLR version {1}.\r\n", IntPtr.Size * 8, Environment.Version);
                OnStart(args);
                Console.WriteLine(IpcRemoting.GetRemotingInfo());
                Console.Write("Running. Press any key to exit.");
            }
            finally
            {
                // The finally block also runs when OnStart throws, so the console waits for a key
                // and the channel is stopped in every case.
                Console.ReadKey();
                OnStop();
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ServiceName = "GARTARA HiPriv Services";
        }
        #endregion
    }
}
