using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Watches a Windows service through the service manager and starts, stops and restarts it.
    /// A service that the manager does not know, or a platform without one, counts as not installed (null status).
    /// </summary>
    public class ServiceMonitor : Component
    {
        public delegate void ServiceStatusChangeHandler(ServiceControllerStatus? oldStatus, ServiceControllerStatus? newStatus);

        public event ServiceStatusChangeHandler MonitoringServiceStatusChanged;

        private readonly Timer pollTimer;
        private ServiceControllerStatus? lastStatus;
        /// <summary>
        /// Needed because lastStatus starts as null, which is also a real not-installed reading;
        /// without this flag a first null reading would raise no event.
        /// </summary>
        private bool reported;

        public ServiceMonitor(IContainer container)
        {
            // The monitor and its poll timer share the container, so disposing the container also
            // stops the polling.
            container.Add(this);
            pollTimer = new Timer(container);
            pollTimer.Interval = Settings.Default.MonitorServiceStatusCheckFrequencyMillisec;
            // This is a Windows Forms timer, so CheckStatus and the event handlers run on the UI
            // thread.
            pollTimer.Tick += delegate { CheckStatus(); };
            pollTimer.Enabled = true;
        }

        public string ServiceName { get; set; }

        public ServiceControllerStatus? Status
        {
            get { return lastStatus; }
        }

        public bool CanStartService
        {
            get { return lastStatus == ServiceControllerStatus.Stopped; }
        }

        public bool CanStopService
        {
            get { return lastStatus == ServiceControllerStatus.Running; }
        }

        /// <summary>
        /// Reads the status and raises MonitoringServiceStatusChanged on the first reading and on each change.
        /// </summary>
        public void CheckStatus()
        {
            ServiceControllerStatus? status = QueryStatus();
            if (reported && status == lastStatus)
                return;
            ServiceControllerStatus? old = lastStatus;
            lastStatus = status;
            reported = true;
            if (MonitoringServiceStatusChanged != null)
                MonitoringServiceStatusChanged(old, status);
        }

        private ServiceControllerStatus? QueryStatus()
        {
            // Without a name the manager is not asked, and the service counts as not installed.
            if (String.IsNullOrEmpty(ServiceName))
                return null;
            try
            {
                using (ServiceController sc = new ServiceController(ServiceName))
                    return sc.Status;
            }
            catch (Exception ex)
            {
                // InvalidOperationException: not installed; NotImplementedException: no service manager (Mono).
                Trace.TraceInformation("Service \"{0}\" status is unknown: {1}", ServiceName, ex.Message);
                return null;
            }
        }

        public void StartService()
        {
            // Waits up to 30 seconds on the calling thread; a timeout throws and ends in the
            // warning.
            if (!Command(delegate(ServiceController sc) { sc.Start(); sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30)); }))
                MessageBox.Show(Resources.UnableToStartMonitoringServiceMsg, Resources.Hmm, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Runs whether or not the command worked, so listeners see the outcome at once instead
            // of on the next tick.
            CheckStatus();
        }

        public void StopService()
        {
            if (!Command(delegate(ServiceController sc) { sc.Stop(); sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30)); }))
                MessageBox.Show(Resources.UnableToStopMonitoringServiceMsg, Resources.Hmm, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            CheckStatus();
        }

        public void RestartService(Control owner)
        {
            using (new ObnoRel.Framework.Windows.WaitCursor())
            {
                StopService();
                // Start is tried only when the stop really reached Stopped.
                if (lastStatus == ServiceControllerStatus.Stopped)
                    StartService();
            }
        }

        private bool Command(Action<ServiceController> action)
        {
            try
            {
                // Any exception, including the wait timeout, is logged and turned into false.
                using (ServiceController sc = new ServiceController(ServiceName))
                    action(sc);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Failed to control service \"{0}\": {1}", ServiceName, ex);
                return false;
            }
        }
    }
}
