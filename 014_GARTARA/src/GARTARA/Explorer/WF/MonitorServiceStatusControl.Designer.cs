using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
	partial class MonitorServiceStatusControl
	{
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorServiceStatusControl));
            this.serviceStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.serviceStatusLabel = new System.Windows.Forms.Label();
            this.startServicePictureBox = new System.Windows.Forms.PictureBox();
            this.restartServicePictureBox = new System.Windows.Forms.PictureBox();
            this.stopServicePictureBox = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.serviceMonitor = new GARTARA.Explorer.WF.ServiceMonitor(this.components);
            this.serviceStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stopServicePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartServicePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startServicePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // serviceStatusGroupBox
            // 
            this.serviceStatusGroupBox.Controls.Add(this.serviceStatusLabel);
            this.serviceStatusGroupBox.Controls.Add(this.stopServicePictureBox);
            this.serviceStatusGroupBox.Controls.Add(this.restartServicePictureBox);
            this.serviceStatusGroupBox.Controls.Add(this.startServicePictureBox);
            this.serviceStatusGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serviceStatusGroupBox.Location = new System.Drawing.Point(0, 0);
            this.serviceStatusGroupBox.Name = "serviceStatusGroupBox";
            this.serviceStatusGroupBox.Size = new System.Drawing.Size(109, 92);
            this.serviceStatusGroupBox.TabIndex = 0;
            this.serviceStatusGroupBox.TabStop = false;
            this.serviceStatusGroupBox.Text = "Monitoring Service";
            // 
            // serviceStatusLabel
            // 
            this.serviceStatusLabel.BackColor = System.Drawing.SystemColors.Info;
            this.serviceStatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.serviceStatusLabel.Location = new System.Drawing.Point(3, 76);
            this.serviceStatusLabel.Name = "serviceStatusLabel";
            this.serviceStatusLabel.Size = new System.Drawing.Size(103, 13);
            this.serviceStatusLabel.TabIndex = 4;
            this.serviceStatusLabel.Text = "Service status";
            this.toolTip.SetToolTip(this.serviceStatusLabel, "Status of the \"ObnoRel Web Server Pro\" windows service");
            // 
            // startServicePictureBox
            // 
            this.startServicePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startServicePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("startServicePictureBox.Image")));
            this.startServicePictureBox.Location = new System.Drawing.Point(38, 41);
            this.startServicePictureBox.Name = "startServicePictureBox";
            this.startServicePictureBox.Size = new System.Drawing.Size(48, 48);
            this.startServicePictureBox.TabIndex = 1;
            this.startServicePictureBox.TabStop = false;
            this.toolTip.SetToolTip(this.startServicePictureBox, "Start the service which monitors health of application host processes");
            this.startServicePictureBox.Click += new System.EventHandler(this.startServicePictureBox_Click);
            // 
            // restartServicePictureBox
            // 
            this.restartServicePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.restartServicePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("restartServicePictureBox.Image")));
            this.restartServicePictureBox.Location = new System.Drawing.Point(57, 15);
            this.restartServicePictureBox.Name = "restartServicePictureBox";
            this.restartServicePictureBox.Size = new System.Drawing.Size(48, 48);
            this.restartServicePictureBox.TabIndex = 2;
            this.restartServicePictureBox.TabStop = false;
            this.toolTip.SetToolTip(this.restartServicePictureBox, "Restart (stop and immediately start) the service monitoring health of application" +
                    " host processes");
            this.restartServicePictureBox.Click += new System.EventHandler(this.restartServicePictureBox_Click);
            // 
            // stopServicePictureBox
            // 
            this.stopServicePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.stopServicePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("stopServicePictureBox.Image")));
            this.stopServicePictureBox.Location = new System.Drawing.Point(6, 15);
            this.stopServicePictureBox.Name = "stopServicePictureBox";
            this.stopServicePictureBox.Size = new System.Drawing.Size(48, 48);
            this.stopServicePictureBox.TabIndex = 3;
            this.stopServicePictureBox.TabStop = false;
            this.toolTip.SetToolTip(this.stopServicePictureBox, "Stop the service which monitors health of application host processes");
            this.stopServicePictureBox.Click += new System.EventHandler(this.stopServicePictureBox_Click);
            // 
            // serviceMonitor
            // 
            this.serviceMonitor.ServiceName = "ObnoRel Web Server Pro";
            this.serviceMonitor.MonitoringServiceStatusChanged += new GARTARA.Explorer.WF.ServiceMonitor.ServiceStatusChangeHandler(this.serviceMonitor_MonitoringServiceStatusChanged);
            // 
            // MonitorServiceStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.serviceStatusGroupBox);
            this.Name = "MonitorServiceStatusControl";
            this.Size = new System.Drawing.Size(109, 92);
            this.serviceStatusGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stopServicePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartServicePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startServicePictureBox)).EndInit();
            this.ResumeLayout(false);

		}

		private GroupBox serviceStatusGroupBox;
		private PictureBox startServicePictureBox;
		private ToolTip toolTip;
		private PictureBox restartServicePictureBox;
		private PictureBox stopServicePictureBox;
		private Label serviceStatusLabel;
		private ServiceMonitor serviceMonitor;
	}
}
