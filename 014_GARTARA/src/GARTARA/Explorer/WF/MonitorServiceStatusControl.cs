using System;
using System.Windows.Forms;
using System.ServiceProcess;

namespace GARTARA.Explorer.WF
{
	/// <summary>
	/// Displays current status of the monitor service and allows the user to start/stop it
	/// </summary>
    public partial class MonitorServiceStatusControl : UserControl
    {
        public MonitorServiceStatusControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs after InitializeComponent, so it replaces the designer position of the start
        /// box.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // make start picture box to occupy the place of the stop one since we show one or the other
            startServicePictureBox.Location = stopServicePictureBox.Location;
        }

        private void UpdateServiceStatus(ServiceControllerStatus? newServiceStatus)
        {
            // A null status means the service is not installed, so the format string gets that
            // message instead of a status name.
            string text = string.Format(Properties.Resources.ServiceStatus, newServiceStatus.HasValue ? newServiceStatus.ToString() : Properties.Resources.ServiceNotInstalledStatus);
            // Assigning only on change avoids a needless TextChanged and repaint when the same
            // status is reported again.
            if (serviceStatusLabel.Text != text)
                serviceStatusLabel.Text = text;
        }

        private void serviceMonitor_MonitoringServiceStatusChanged(ServiceControllerStatus? oldServiceStatus, ServiceControllerStatus? newServiceStatus)
        {
            // Restart shares the stop condition because it stops the service first.
            startServicePictureBox.Visible = serviceMonitor.CanStartService;
            stopServicePictureBox.Visible = restartServicePictureBox.Visible = serviceMonitor.CanStopService;

            UpdateServiceStatus(newServiceStatus);
        }
        
        private void startServicePictureBox_Click(object sender, EventArgs e)
        {
            serviceMonitor.StartService();
        }

        private void restartServicePictureBox_Click(object sender, EventArgs e)
        {
            serviceMonitor.RestartService(this);
        }

        private void stopServicePictureBox_Click(object sender, EventArgs e)
        {
            serviceMonitor.StopService();
        }
    }
}
