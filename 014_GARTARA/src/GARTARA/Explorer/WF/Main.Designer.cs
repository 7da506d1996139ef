using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Controls;
namespace GARTARA.Explorer.WF {
	partial class Main : Form {
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.SplitContainer vSplitter;
		private System.Windows.Forms.Button createAppButton;
		private System.Windows.Forms.ToolTip toolTipHelper;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.GroupBox hostsAndAppsGroupBox;
		private System.Windows.Forms.Label hostsAndAppsLabel;
		private MonitorServiceStatusControl monitorServiceStatusControl;
		private HostsAndAppsControl hostsAndAppsControl;
		private InfoControl infoControl;
		private HostProcessControl hostProcessControl;
		private ApplicationSettingsControl applicationSettingsControl;
		private RedirectionSettingsControl redirectionSettingsControl;
		private CassiniAppManagementControl cassiniAppManagementControl;
		private System.Windows.Forms.PictureBox createAppPictureBox;
        private GroupBox infoGroupBox;
        private System.Windows.Forms.Label infoStatusLabel;
        private System.Windows.Forms.PictureBox helpAboutPictureBox;
        private System.Windows.Forms.PictureBox acknowledgmentsPictureBox;
        private System.Windows.Forms.PictureBox proggyPictureBox;
        private System.Windows.Forms.PictureBox gpHpmePictureBox;
        private System.Windows.Forms.GroupBox ecosystemMgmtGroupBox;
        private System.Windows.Forms.PictureBox certMgrPictureBox;
        private System.Windows.Forms.Label exoSystemInfoLabel;
        private GARTARA.Explorer.WF.Controls.CertMgmtControl certMgmtControl;
        private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.topPanel = new System.Windows.Forms.Panel();
			this.ecosystemMgmtGroupBox = new System.Windows.Forms.GroupBox();
			this.certMgrPictureBox = new System.Windows.Forms.PictureBox();
			this.exoSystemInfoLabel = new System.Windows.Forms.Label();
			this.infoGroupBox = new System.Windows.Forms.GroupBox();
			this.proggyPictureBox = new System.Windows.Forms.PictureBox();
			this.acknowledgmentsPictureBox = new System.Windows.Forms.PictureBox();
			this.helpAboutPictureBox = new System.Windows.Forms.PictureBox();
			this.infoStatusLabel = new System.Windows.Forms.Label();
			this.monitorServiceStatusControl = new MonitorServiceStatusControl();
			this.createAppButton = new System.Windows.Forms.Button();
			this.toolTipHelper = new System.Windows.Forms.ToolTip(this.components);
			this.gpHpmePictureBox = new System.Windows.Forms.PictureBox();
			this.createAppPictureBox = new System.Windows.Forms.PictureBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.vSplitter = new System.Windows.Forms.SplitContainer();
			this.hostsAndAppsControl = new HostsAndAppsControl();
			this.hostsAndAppsGroupBox = new System.Windows.Forms.GroupBox();
			this.hostsAndAppsLabel = new System.Windows.Forms.Label();
			this.certMgmtControl = new GARTARA.Explorer.WF.Controls.CertMgmtControl();
			this.cassiniAppManagementControl = new CassiniAppManagementControl();
			this.redirectionSettingsControl = new RedirectionSettingsControl();
			this.applicationSettingsControl = new ApplicationSettingsControl();
			this.hostProcessControl = new HostProcessControl();
			this.infoControl = new InfoControl();
			this.topPanel.SuspendLayout();
			this.ecosystemMgmtGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.certMgrPictureBox)).BeginInit();
			this.infoGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.proggyPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.acknowledgmentsPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.helpAboutPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gpHpmePictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.createAppPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.vSplitter.Panel1.SuspendLayout();
			this.vSplitter.Panel2.SuspendLayout();
			this.vSplitter.SuspendLayout();
			this.hostsAndAppsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.ecosystemMgmtGroupBox);
			this.topPanel.Controls.Add(this.infoGroupBox);
			this.topPanel.Controls.Add(this.monitorServiceStatusControl);
			this.topPanel.Controls.Add(this.createAppButton);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(1097, 94);
			this.topPanel.TabIndex = 0;
			// 
			// ecosystemMgmtGroupBox
			// 
			this.ecosystemMgmtGroupBox.Controls.Add(this.certMgrPictureBox);
			this.ecosystemMgmtGroupBox.Controls.Add(this.exoSystemInfoLabel);
			this.ecosystemMgmtGroupBox.Location = new System.Drawing.Point(583, 3);
			this.ecosystemMgmtGroupBox.Name = "ecosystemMgmtGroupBox";
			this.ecosystemMgmtGroupBox.Size = new System.Drawing.Size(88, 81);
			this.ecosystemMgmtGroupBox.TabIndex = 4;
			this.ecosystemMgmtGroupBox.TabStop = false;
			this.ecosystemMgmtGroupBox.Text = "Ecosystem";
			// 
			// certMgrPictureBox
			// 
			this.certMgrPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.certMgrPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("certMgrPictureBox.Image")));
			this.certMgrPictureBox.Location = new System.Drawing.Point(10, 14);
			this.certMgrPictureBox.Name = "certMgrPictureBox";
			this.certMgrPictureBox.Size = new System.Drawing.Size(48, 48);
			this.certMgrPictureBox.TabIndex = 6;
			this.certMgrPictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.certMgrPictureBox, "SSL certificate management");
			this.certMgrPictureBox.Click += new System.EventHandler(this.certMgrPictureBox_Click);
			// 
			// exoSystemInfoLabel
			// 
			this.exoSystemInfoLabel.AutoEllipsis = true;
			this.exoSystemInfoLabel.BackColor = System.Drawing.SystemColors.Info;
			this.exoSystemInfoLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.exoSystemInfoLabel.Location = new System.Drawing.Point(3, 65);
			this.exoSystemInfoLabel.Name = "exoSystemInfoLabel";
			this.exoSystemInfoLabel.Size = new System.Drawing.Size(82, 13);
			this.exoSystemInfoLabel.TabIndex = 5;
			this.exoSystemInfoLabel.Text = "SSL certs, etc.";
			// 
			// infoGroupBox
			// 
			this.infoGroupBox.Controls.Add(this.proggyPictureBox);
			this.infoGroupBox.Controls.Add(this.acknowledgmentsPictureBox);
			this.infoGroupBox.Controls.Add(this.helpAboutPictureBox);
			this.infoGroupBox.Controls.Add(this.infoStatusLabel);
			this.infoGroupBox.Location = new System.Drawing.Point(408, 3);
			this.infoGroupBox.Name = "infoGroupBox";
			this.infoGroupBox.Size = new System.Drawing.Size(172, 81);
			this.infoGroupBox.TabIndex = 3;
			this.infoGroupBox.TabStop = false;
			this.infoGroupBox.Text = "Information";
			// 
			// proggyPictureBox
			// 
			this.proggyPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.proggyPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("proggyPictureBox.Image")));
			this.proggyPictureBox.Location = new System.Drawing.Point(114, 14);
			this.proggyPictureBox.Name = "proggyPictureBox";
			this.proggyPictureBox.Size = new System.Drawing.Size(48, 48);
			this.proggyPictureBox.TabIndex = 6;
			this.proggyPictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.proggyPictureBox, "Meet Proggy! Click to\r\nget to know him better.");
			this.proggyPictureBox.Click += new System.EventHandler(this.proggyPictureBox_Click);
			// 
			// acknowledgmentsPictureBox
			// 
			this.acknowledgmentsPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.acknowledgmentsPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("acknowledgmentsPictureBox.Image")));
			this.acknowledgmentsPictureBox.Location = new System.Drawing.Point(62, 14);
			this.acknowledgmentsPictureBox.Name = "acknowledgmentsPictureBox";
			this.acknowledgmentsPictureBox.Size = new System.Drawing.Size(48, 48);
			this.acknowledgmentsPictureBox.TabIndex = 6;
			this.acknowledgmentsPictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.acknowledgmentsPictureBox, "Acknowledgments");
			this.acknowledgmentsPictureBox.Click += new System.EventHandler(this.Acks_Click);
			// 
			// helpAboutPictureBox
			// 
			this.helpAboutPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.helpAboutPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("helpAboutPictureBox.Image")));
			this.helpAboutPictureBox.Location = new System.Drawing.Point(10, 14);
			this.helpAboutPictureBox.Name = "helpAboutPictureBox";
			this.helpAboutPictureBox.Size = new System.Drawing.Size(48, 48);
			this.helpAboutPictureBox.TabIndex = 6;
			this.helpAboutPictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.helpAboutPictureBox, "About ObnoRel Web Server Pro");
			this.helpAboutPictureBox.Click += new System.EventHandler(this.HelpAbout_Click);
			// 
			// infoStatusLabel
			// 
			this.infoStatusLabel.AutoEllipsis = true;
			this.infoStatusLabel.BackColor = System.Drawing.SystemColors.Info;
			this.infoStatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.infoStatusLabel.Location = new System.Drawing.Point(3, 65);
			this.infoStatusLabel.Name = "infoStatusLabel";
			this.infoStatusLabel.Size = new System.Drawing.Size(166, 13);
			this.infoStatusLabel.TabIndex = 5;
			this.infoStatusLabel.Text = "Product info, acknowledgments...";
			// 
			// monitorServiceStatusControl
			// 
			this.monitorServiceStatusControl.Location = new System.Drawing.Point(292, 2);
			this.monitorServiceStatusControl.Name = "monitorServiceStatusControl";
			this.monitorServiceStatusControl.Size = new System.Drawing.Size(113, 81);
			this.monitorServiceStatusControl.TabIndex = 2;
			// 
			// createAppButton
			// 
			this.createAppButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.createAppButton.Image = ((System.Drawing.Image)(resources.GetObject("createAppButton.Image")));
			this.createAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.createAppButton.Location = new System.Drawing.Point(5, 8);
			this.createAppButton.Name = "createAppButton";
			this.createAppButton.Size = new System.Drawing.Size(280, 75);
			this.createAppButton.TabIndex = 1;
			this.createAppButton.Text = "Click to &register\r\nnew site or application\r\nwith ObnoRel Web Server\r\n";
			this.createAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTipHelper.SetToolTip(this.createAppButton, "Click to make ObnoRel Web Server host\r\na web site or an ASP.NET application.");
			this.createAppButton.UseVisualStyleBackColor = true;
			this.createAppButton.Click += new System.EventHandler(this.createAppButton_Click);
			// 
			// gpHpmePictureBox
			// 
			this.gpHpmePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gpHpmePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.gpHpmePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("gpHpmePictureBox.Image")));
			this.gpHpmePictureBox.Location = new System.Drawing.Point(251, 11);
			this.gpHpmePictureBox.Name = "gpHpmePictureBox";
			this.gpHpmePictureBox.Size = new System.Drawing.Size(16, 16);
			this.gpHpmePictureBox.TabIndex = 1;
			this.gpHpmePictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.gpHpmePictureBox, "Show GARTARA product web page");
			this.gpHpmePictureBox.Click += new System.EventHandler(this.gpHpmePictureBox_Click);
			// 
			// createAppPictureBox
			// 
			this.createAppPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.createAppPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.createAppPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("createAppPictureBox.Image")));
			this.createAppPictureBox.Location = new System.Drawing.Point(269, 11);
			this.createAppPictureBox.Name = "createAppPictureBox";
			this.createAppPictureBox.Size = new System.Drawing.Size(16, 16);
			this.createAppPictureBox.TabIndex = 1;
			this.createAppPictureBox.TabStop = false;
			this.toolTipHelper.SetToolTip(this.createAppPictureBox, "Click to make ObnoRel Web Server host\r\na web site or an ASP.NET application.");
			this.createAppPictureBox.Click += new System.EventHandler(this.createAppButton_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// vSplitter
			// 
			this.vSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.vSplitter.Location = new System.Drawing.Point(0, 94);
			this.vSplitter.Name = "vSplitter";
			// 
			// vSplitter.Panel1
			// 
			this.vSplitter.Panel1.Controls.Add(this.hostsAndAppsControl);
			this.vSplitter.Panel1.Controls.Add(this.hostsAndAppsGroupBox);
			// 
			// vSplitter.Panel2
			// 
			this.vSplitter.Panel2.AutoScroll = true;
			this.vSplitter.Panel2.Controls.Add(this.certMgmtControl);
			this.vSplitter.Panel2.Controls.Add(this.cassiniAppManagementControl);
			this.vSplitter.Panel2.Controls.Add(this.redirectionSettingsControl);
			this.vSplitter.Panel2.Controls.Add(this.applicationSettingsControl);
			this.vSplitter.Panel2.Controls.Add(this.hostProcessControl);
			this.vSplitter.Panel2.Controls.Add(this.infoControl);
			this.vSplitter.Size = new System.Drawing.Size(1097, 523);
			this.vSplitter.SplitterDistance = 291;
			this.vSplitter.TabIndex = 0;
			this.vSplitter.TabStop = false;
			// 
			// hostsAndAppsControl
			// 
			this.hostsAndAppsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hostsAndAppsControl.Location = new System.Drawing.Point(0, 32);
			this.hostsAndAppsControl.Name = "hostsAndAppsControl";
			this.hostsAndAppsControl.Size = new System.Drawing.Size(291, 491);
			this.hostsAndAppsControl.TabIndex = 2;
			this.hostsAndAppsControl.SelectionChanged += new System.EventHandler(this.hostsAndAppsControl_SelectionChanged);
			this.hostsAndAppsControl.SelectedHostStatusChanged += new HostsAndAppsControl.SelectedHostStatusChangedHandler(this.hostsAndAppsControl_SelectedHostStatusChanged);
			this.hostsAndAppsControl.SelectedApplicationStatusChanged += new HostsAndAppsControl.SelectedApplicationStatusChangedHandler(this.hostsAndAppsControl_SelectedApplicationStatusChanged);
			this.hostsAndAppsControl.PopupContextMenu += new HostsAndAppsControl.PopupMenuDelegate(this.hostsAndAppsControl_PopupContextMenu);
			this.hostsAndAppsControl.Load += new System.EventHandler(this.Main_Load);
			// 
			// hostsAndAppsGroupBox
			// 
			this.hostsAndAppsGroupBox.Controls.Add(this.gpHpmePictureBox);
			this.hostsAndAppsGroupBox.Controls.Add(this.createAppPictureBox);
			this.hostsAndAppsGroupBox.Controls.Add(this.hostsAndAppsLabel);
			this.hostsAndAppsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.hostsAndAppsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.hostsAndAppsGroupBox.Name = "hostsAndAppsGroupBox";
			this.hostsAndAppsGroupBox.Size = new System.Drawing.Size(291, 32);
			this.hostsAndAppsGroupBox.TabIndex = 1;
			this.hostsAndAppsGroupBox.TabStop = false;
			// 
			// hostsAndAppsLabel
			// 
			this.hostsAndAppsLabel.AutoSize = true;
			this.hostsAndAppsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.hostsAndAppsLabel.Location = new System.Drawing.Point(7, 10);
			this.hostsAndAppsLabel.Name = "hostsAndAppsLabel";
			this.hostsAndAppsLabel.Size = new System.Drawing.Size(215, 17);
			this.hostsAndAppsLabel.TabIndex = 0;
			this.hostsAndAppsLabel.Text = "Host Processes and Applications";
			// 
			// certMgmtControl
			// 
			this.certMgmtControl.Location = new System.Drawing.Point(573, 331);
			this.certMgmtControl.Name = "certMgmtControl";
			this.certMgmtControl.Size = new System.Drawing.Size(734, 423);
			this.certMgmtControl.TabIndex = 5;
			// 
			// cassiniAppManagementControl
			// 
			this.cassiniAppManagementControl.Location = new System.Drawing.Point(113, 392);
			this.cassiniAppManagementControl.Name = "cassiniAppManagementControl";
			this.cassiniAppManagementControl.Size = new System.Drawing.Size(601, 351);
			this.cassiniAppManagementControl.TabIndex = 4;
			// 
			// redirectionSettingsControl
			// 
			this.redirectionSettingsControl.Location = new System.Drawing.Point(370, 106);
			this.redirectionSettingsControl.Name = "redirectionSettingsControl";
			this.redirectionSettingsControl.Size = new System.Drawing.Size(344, 134);
			this.redirectionSettingsControl.TabIndex = 3;
			// 
			// applicationSettingsControl
			// 
			this.applicationSettingsControl.Location = new System.Drawing.Point(3, 246);
			this.applicationSettingsControl.Name = "applicationSettingsControl";
			this.applicationSettingsControl.Size = new System.Drawing.Size(751, 277);
			this.applicationSettingsControl.TabIndex = 2;
			// 
			// hostProcessControl
			// 
			this.hostProcessControl.HostProcessInfo = null;
			this.hostProcessControl.Location = new System.Drawing.Point(360, 0);
			this.hostProcessControl.Name = "hostProcessControl";
			this.hostProcessControl.Size = new System.Drawing.Size(354, 240);
			this.hostProcessControl.TabIndex = 1;
			// 
			// infoControl
			// 
			this.infoControl.Location = new System.Drawing.Point(2, -1);
			this.infoControl.Name = "infoControl";
			this.infoControl.Size = new System.Drawing.Size(352, 241);
			this.infoControl.TabIndex = 0;
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1097, 617);
			this.Controls.Add(this.vSplitter);
			this.Controls.Add(this.topPanel);
			this.DoubleBuffered = true;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Main";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ObnoRel Web Server Explorer - Web Application Manager";
			this.Load += new System.EventHandler(this.Main_Load);
			this.topPanel.ResumeLayout(false);
			this.ecosystemMgmtGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.certMgrPictureBox)).EndInit();
			this.infoGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.proggyPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.acknowledgmentsPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.helpAboutPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gpHpmePictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.createAppPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.vSplitter.Panel1.ResumeLayout(false);
			this.vSplitter.Panel2.ResumeLayout(false);
			this.vSplitter.ResumeLayout(false);
			this.hostsAndAppsGroupBox.ResumeLayout(false);
			this.hostsAndAppsGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
