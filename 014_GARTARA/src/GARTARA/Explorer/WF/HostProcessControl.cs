/*
 * Shows one host process's configuration and live runtime state, and offers actions on that host.
 * Assigning HostProcessInfo loads the name and ID fields and decides which controls are editable
 * or visible. When the host ID or process ID has changed, it also rebuilds the performance
 * counters and refreshes the running status. While the process runs and has environment data, a
 * 500 ms timer keeps calling CheckWhetherHostIsRunning to repopulate process details, thread usage
 * and memory/CPU readings. Buttons recycle the host through the monitor, remove the host from the
 * Metabase, save or revert the host name, or start the application wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ObnoRel.Framework.Windows;
using ObnoRel.WebServer.Core;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Properties;
using GARTARA.Framework;
using GARTARA.MonitoringCommons;
using GARTARA.WinUICommons;

namespace GARTARA.Explorer.WF {

    public class HostProcessControl : UserControl, ISettingsControl {
        private GroupBox hostsAndAppsGroupBox;
        private Label titleLabel;

        /// <summary>
        /// Current host; null makes the HostProcessInfo setter return at once and makes the status
        /// check report not running.
        /// </summary>
        private HostProcessNodeData hostProcessInfo = null;
        /// <summary>
        /// Owned by this control: created in InitPerfCounters, disposed in ClearPerfCounters and
        /// Dispose, and left null whenever counters cannot be used.
        /// </summary>
        private PerformanceCounter privateMemSetPc = null;
        private PerformanceCounter cpuUsagePc = null;
        /// <summary>
        /// Compared with incoming data in the HostProcessInfo setter to decide whether counters
        /// must be rebuilt; it starts at -2, so a first process with a different ID triggers a
        /// rebuild.
        /// </summary>
        private int lastProcessID = -2;
        private Guid lastHostID = Guid.Empty;
        /// <summary>
        /// The memory and CPU controls that are hidden together when performance counters cannot be
        /// used.
        /// </summary>
        private Control[] newPerfControls = null;
        private ToolTip toolTip;
        private Button recycleHostProcessButton;
        protected Button deleteHostButton;
        private Panel hostInfoPanel;
        private Label hostProcessIDLabel;
        private TextBox hostProcessTextBox;
        private TextBox hostUserTextBox;
        private Label hostUserLabel;
        private Label bitnessValueLabel;
        private Label bitnessLabel;
        private Label clrVersionValueLabel;
        private Label clrVersionLabel;
        private TextBox hostProcessCmdLineTextBox;
        private Label hostProcessCmdLineLabel;
        private Timer stateCheckTimer;
        private Label memoryUsageLabel;
        private Label usedMemoryValueLabel;
        private Label cpuUsageLabel;
        private Label cpuUsageValueLabel;
        private ProgressBar cpuUsageProgressBar;
        private Label hostNameLabel;
        private TextBox hostNameTextBox;
        protected Button revertButton;
        protected Button saveButton;
        private TextBox hostIdTextBox;
        private Label hostIdLabel;
        private ErrorProvider errorProvider;
        private IContainer components = null;
        private Label updatimeLabel;
        private Label uptimeValueLabel;
        private ContextMenuStrip newAppOrSiteContextMenuStrip;
        private ToolStripMenuItem newAppMenuItem;
        private ToolStripMenuItem newStaticHTMLSiteToolStripMenuItem;
        private ContextMenuStrip newCassiniAppContextMenuStrip;
        private ToolStripMenuItem newLegacyCassiniApplicationToolStripMenuItem;
        private Button createAppButton;
        private Label privateHostInfoPanel;
        private ProgressBar workerThreadProgressBar;
        private Label workerCountLabel;
        private Label workerThreadsValueLabel;
        private ProgressBar ioThreadsProgressBar;
        private Label ioThreadsLabel;
        private Label ioThreadsValueLabel;

        public HostProcessControl() {
            this.InitializeComponent();
            // Built after InitializeComponent, because the referenced controls do not exist before
            // it runs.
            newPerfControls = new Control[] { memoryUsageLabel, usedMemoryValueLabel, cpuUsageLabel, cpuUsageValueLabel, cpuUsageProgressBar };
            if(!MiscUIHelpers.CanUsePerfCountersForCpuAndMemoryUsage) {
                ChangeVisible(false, newPerfControls);
            }
        }

        private void HostProcessControl_Load(object sender, EventArgs e) {
            if(!base.DesignMode) {
                // At run time the private-host notice takes the save button's place; private hosts
                // hide save and revert, so the notice fills that gap. The designer layout is left
                // unchanged.
                privateHostInfoPanel.Location = saveButton.Location;
            }
        }

        public HostProcessNodeData HostProcessInfo {
            get { return hostProcessInfo; }
            set {
                hostProcessInfo = value;
                if(hostProcessInfo == null) {
                    return;
                }
                HostProcessConfigEntry hostCfgEnrty = hostProcessInfo.hostConfigEntry;
                ProcessEnvironment hostEnv = hostProcessInfo.envData;
                // Counters are rebuilt only for a new host, or for the same host running under a
                // new process ID, for example pid 100 becoming pid 200 after a recycle. A null
                // envData leaves lastProcessID unchanged.
                if((lastHostID != hostCfgEnrty.HostID) || (hostEnv != null && hostEnv.ProcessID != lastProcessID)) {
                    if(hostEnv != null) lastProcessID = hostEnv.ProcessID;
                    lastHostID = hostCfgEnrty.HostID;
                    InitPerfCounters();
                    CheckWhetherHostIsRunning();
                }
                // Default shared, legacy Cassini and private hosts are read-only here: the name
                // box is locked and save/revert are hidden.
                bool readWrite = !(
                    hostCfgEnrty.IsDefaultSharedHost ||
                    hostCfgEnrty.IsLegacyCassiniHost ||
                    hostCfgEnrty.IsPrivateHost);
                hostNameTextBox.ReadOnly = !readWrite;
                saveButton.Visible = revertButton.Visible = readWrite;
                createAppButton.Visible = !hostCfgEnrty.IsPrivateHost;
                privateHostInfoPanel.Visible = hostCfgEnrty.IsPrivateHost;
                LoadCfgIntoFormFields();
            }
        }

        private void LoadCfgIntoFormFields() {
            HostProcessConfigEntry hostCfgEnrty = hostProcessInfo.hostConfigEntry;
            hostNameTextBox.Text = hostCfgEnrty.UIName;
            // The "B" format wraps the GUID in braces; it is then upper-cased for display.
            hostIdTextBox.Text = hostCfgEnrty.HostID.ToString("B").ToUpperInvariant();
            ClearErrors();
        }

        /// <summary>
        /// Null entries are skipped, and Visible is assigned only when it actually changes.
        /// </summary>
        private static void ChangeVisible(bool visible, params Control[] controls) {
            foreach(Control ctrl in controls) {
                if((ctrl != null) && (ctrl.Visible != visible)) {
                    ctrl.Visible = visible;
                }
            }
        }

        private bool CheckWhetherHostIsRunning() {
            if(hostProcessInfo == null) {
                SetRunningStatus(false);
                return false;
            } else {
                // An unknown (null) running flag is treated as not running.
                bool running = hostProcessInfo.ProcessIsRunning != null && hostProcessInfo.ProcessIsRunning.Value;
                SetRunningStatus(running);
                return running;
            }
        }

        public void SetRunningStatus(bool running) {
            recycleHostProcessButton.Enabled = running;
            // Delete visibility is recomputed on every status refresh, not only when the host
            // changes.
            deleteHostButton.Visible = hostProcessInfo != null && hostProcessInfo.hostConfigEntry.CanRemoveFromMetabaseExplicitly();
            hostInfoPanel.Enabled = running;
            // Missing environment data is displayed like a stopped process, although the recycle
            // button and info panel still follow the running flag alone.
            if((!running) || (hostProcessInfo.envData == null)) {
                // Stopping the timer means ticks stop; it is turned on again only by the running
                // branch below.
                stateCheckTimer.Enabled = false; // don't waste time checking CPU status
                Control[] ctrsToZero = { hostProcessTextBox,
                        hostUserTextBox, bitnessValueLabel, clrVersionValueLabel,
                        hostProcessCmdLineTextBox, usedMemoryValueLabel, cpuUsageValueLabel, cpuUsageProgressBar,
                        uptimeValueLabel, workerThreadsValueLabel, ioThreadsValueLabel
                    };
                foreach(Control ctrl in ctrsToZero) {
                    ctrl.Text = string.Empty;
                }
            } else {
                ProcessEnvironment env = hostProcessInfo.envData;
                hostProcessTextBox.Text = env.ProcessID.ToString();
                // Drops the well-known account prefix, so "NT AUTHORITY\NETWORK SERVICE" is shown
                // as "NETWORK SERVICE".
                hostUserTextBox.Text = env.ProcessUserName.Replace("NT AUTHORITY\\", string.Empty);
                bitnessValueLabel.Text = env.ProcessBitness.ToString();
                clrVersionValueLabel.Text = env.ClrVersion.ToString();
                hostProcessCmdLineTextBox.Text = env.CommandLine;
                workerThreadsValueLabel.Text = string.Format(Resources.xOfy, env.UsedRequestThreads, env.MaxRequestThreads);
                // Maximum is assigned before Value so the new value stays within range when the
                // maximum grows.
                workerThreadProgressBar.Maximum = env.MaxRequestThreads;
                workerThreadProgressBar.Value = env.UsedRequestThreads;
                ioThreadsValueLabel.Text = string.Format(Resources.xOfy, env.UsedIoThreads, env.MaxIoThreads);
                ioThreadsProgressBar.Maximum = env.MaxIoThreads;
                ioThreadsProgressBar.Value = env.UsedIoThreads;
                if(env.ProcessStartTime != null) {
                    DateTime dateTime = env.ProcessStartTime.Value;
                    // Uptime is measured against local time; the tooltip shows the start date and
                    // time.
                    TimeSpan upTimeSpan = DateTime.Now - dateTime;
                    this.uptimeValueLabel.Text = FormatTimeSpan(upTimeSpan);
                    string tooltip = string.Format(Resources.UpTimeFormat, dateTime.ToLongDateString(), dateTime.ToShortTimeString());
                    this.toolTip.SetToolTip(this.uptimeValueLabel, tooltip);
                }

                // A counter read failure blanks only memory and CPU; the timer is still re-enabled
                // so later ticks try again.
                try {
                    SetMemoryAndCpuUsage(env.ProcessID);
                } catch {
                    this.usedMemoryValueLabel.Text = this.cpuUsageValueLabel.Text = string.Empty;
                }
                stateCheckTimer.Enabled = true;
            }
        }

        /// <summary>
        /// A day count is prefixed only once at least one whole day has passed, then hh:mm:ss
        /// follows. For example, 45 min 7 s gives "00:45:07", and 1 day 2 h 3 min 4 s gives the day
        /// text for 1 followed by "02:03:04".
        /// </summary>
        public static string FormatTimeSpan(TimeSpan ts) {
            StringBuilder sb = new StringBuilder();
            if(ts.TotalDays >= 1.0) sb.AppendFormat(Resources.TimeSpaneDaysFormat, ts.Days);
            sb.AppendFormat("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            return sb.ToString();
        }

        private void SetMemoryAndCpuUsage(int processID) {
            if(!MiscUIHelpers.CanUsePerfCountersForCpuAndMemoryUsage) {
                ChangeVisible(false, newPerfControls);
                return;
            }
            // Counters are created lazily if an earlier attempt left them null.
            if(privateMemSetPc == null) InitPerfCounters();
            // The counter reports bytes, which are divided into KB with group separators:
            // 52,428,800 bytes becomes "51,200 KB".
            if(privateMemSetPc != null) this.usedMemoryValueLabel.Text = string.Format("{0:#,#} KB", (long)this.privateMemSetPc.NextValue() / 1024L);
            if(cpuUsagePc != null) {
                // Process "% Processor Time" can exceed 100 on multi-core machines. The label
                // shows the raw value, while the bar is clamped to its range: 150 fills the bar at
                // its maximum.
                int cpuPerc = (int)this.cpuUsagePc.NextValue();
                this.cpuUsageValueLabel.Text = string.Format("{0}%", cpuPerc);
                this.cpuUsageProgressBar.Value = Math.Max(this.cpuUsageProgressBar.Minimum, Math.Min(cpuPerc, this.cpuUsageProgressBar.Maximum));
            }
        }

        /// <summary>
        /// Always disposes existing counters first. It returns with none when there is no
        /// environment data or no counter instance name for the process ID. A construction failure
        /// is traced and both counters are cleared.
        /// </summary>
        private void InitPerfCounters() {
            if(!MiscUIHelpers.CanUsePerfCountersForCpuAndMemoryUsage) return;
            using(new WaitCursor()) {
                ClearPerfCounters();
                if(this.hostProcessInfo == null || this.hostProcessInfo.envData == null) return;
                string hostPerfCounterInstance = MiscUIHelpers.GetHostPerfCounterInstance(this.hostProcessInfo.envData.ProcessID);
                if(string.IsNullOrEmpty(hostPerfCounterInstance)) {
                    usedMemoryValueLabel.Text = cpuUsageValueLabel.Text = string.Empty;
                    return;
                }
                try {
                    privateMemSetPc = new PerformanceCounter("Process", "Working Set - Private", hostPerfCounterInstance);
                    cpuUsagePc = new PerformanceCounter("Process", "% Processor Time", hostPerfCounterInstance);
                } catch(Exception ex) {
                    Trace.TraceWarning("Failed to isntantiate memory and or CPU usage performance counter due to {0}", ex);
                    ClearPerfCounters();
                }
            }
        }

        private void ClearPerfCounters() {
            if(privateMemSetPc != null) {
                privateMemSetPc.Dispose();
                privateMemSetPc = null;
            }
            if(cpuUsagePc != null) {
                cpuUsagePc.Dispose();
                cpuUsagePc = null;
            }
        }

        private void recycleHostProcessButton_Click(object sender, EventArgs e) {
            // Anything but Yes cancels. A null monitor ends silently, and remote errors are shown
            // in a message box. The display is refreshed later by the status checks, not here.
            if(DialogResult.Yes != MessageBox.Show(this, Resources.ConfirmRecyclingHostProcessQuestion, Resources.AreYouSureQuerstion, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                return;
            }
            using(new WaitCursor()) {
                try {
                    IMonitoringRemote monitor = Program.GetMonitor();
                    if(monitor == null) return;
                    monitor.RecycleHost(HostProcessInfo.hostConfigEntry.HostID);
                } catch(Exception ex) {
                    MessageBox.Show(this, ex.Message, Resources.Hmm, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
        }

        private void deleteHostButton_Click(object sender, EventArgs e) {
            // Removes the host together with all its applications once the user confirms with the
            // host's UI name.
            if(Utility.AskAreYouSure(Resources.RemoveHostConfirmationQ, this.hostProcessInfo.hostConfigEntry.UIName)) {
                using(new WaitCursor()) {
                    Metabase.RemoveHostAndAllItsApps(hostProcessInfo.hostConfigEntry.HostID);
                }
            }
        }

        private void stateCheckTimer_Tick(object sender, EventArgs e) {
            // Hidden controls skip the refresh, but the timer keeps ticking.
            if(this.Visible) CheckWhetherHostIsRunning();
        }

        public void ClearErrors() {
            Utility.ClearErrors(this, errorProvider);
        }

        /// <summary>
        /// The only rule is a non-blank host name. Previous error marks are cleared first, so a
        /// passing check leaves none behind.
        /// </summary>
        public bool ValidateSettings() {
            bool result = true;
            ClearErrors();
            if(hostNameTextBox.Text.Trim().Length == 0) {
                result = false;
                errorProvider.SetError(hostNameTextBox, Resources.HostNameRequiredValidationMsg);
            }
            return result;
        }

        private void saveButton_Click(object sender, EventArgs e) {
            if(!ValidateSettings()) return;
            using(new WaitCursor()) {
                // Saves the trimmed name, matching the trimmed value that was validated.
                Metabase.UpdateHostSettings(this.hostProcessInfo.hostConfigEntry.HostID, this.hostNameTextBox.Text.Trim());
            }
        }

        private void revertButton_Click(object sender, EventArgs e) {
            LoadCfgIntoFormFields();
        }

        /// <summary>
        /// The tree node is not used; only the screen position matters.
        /// </summary>
        public void ShowPopupMenu(TreeNode node, Point screenMousePos) {
            ShowPopupMenu(screenMousePos);
        }

        private void ShowPopupMenu(Point screenMousePos) {
            // Private hosts get no menu. Legacy Cassini hosts get their single-item menu. Other
            // hosts get the app/site menu.
            if(this.HostProcessInfo.hostConfigEntry.IsPrivateHost) return;
            if(this.HostProcessInfo.hostConfigEntry.IsLegacyCassiniHost) {
                this.newCassiniAppContextMenuStrip.Show(screenMousePos);
            } else {
                // The host is treated as 32-bit when its HostType name ends in "x86". Static HTML
                // sites are offered only under the default identity, and not for such a host on a
                // 64-bit OS.
                bool is32BitHostOnx64OSorAbove = this.HostProcessInfo.hostConfigEntry.HostType.ToString().EndsWith("x86");
                bool isDefaultServiceAccount = this.HostProcessInfo.hostConfigEntry.Identity == ProcessIdentity.Default;
                this.newStaticHTMLSiteToolStripMenuItem.Enabled = isDefaultServiceAccount && !(is32BitHostOnx64OSorAbove && SystemUtilites.Is64BitOperatingSystem);
                this.newAppOrSiteContextMenuStrip.Show(screenMousePos);
            }
        }

        private void CreateNewApplicationCommand(object sender, EventArgs e) {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            // The menu item's Tag ("ASP.NET", "Static HTML" or "Cassini", set in
            // InitializeComponent) chooses the wizard type.
            StartAppOnlyWizard(menuItem.Tag.ToString());
        }

        private void StartAppOnlyWizard(string appTypeTag) {
            // The wizard is modal to this control and is disposed when it closes.
            using(AppRegWizard wiz = new AppRegWizard(appTypeTag, this.HostProcessInfo.hostConfigEntry))
                wiz.ShowDialog(this);
        }

        private void createAppButton_Click(object sender, EventArgs e) {
            if(this.HostProcessInfo.hostConfigEntry.IsLegacyCassiniHost) {
                StartAppOnlyWizard("Cassini");
            } else {
                // Places the menu at the button's bottom-left corner, converted to screen
                // coordinates.
                Point loc = new Point(0, this.createAppButton.ClientRectangle.Height);
                loc = createAppButton.PointToScreen(loc);
                ShowPopupMenu(loc);
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            // Counters are released only on an explicit dispose, along with the components
            // container.
            if(disposing)
                ClearPerfCounters();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates and positions controls, wires event handlers, sets the menu
        /// item tags, and gives the timer a 500 ms interval without enabling it.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostProcessControl));
            this.hostsAndAppsGroupBox = new System.Windows.Forms.GroupBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.recycleHostProcessButton = new System.Windows.Forms.Button();
            this.deleteHostButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.usedMemoryValueLabel = new System.Windows.Forms.Label();
            this.revertButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.uptimeValueLabel = new System.Windows.Forms.Label();
            this.createAppButton = new System.Windows.Forms.Button();
            this.hostInfoPanel = new System.Windows.Forms.Panel();
            this.updatimeLabel = new System.Windows.Forms.Label();
            this.cpuUsageProgressBar = new System.Windows.Forms.ProgressBar();
            this.cpuUsageLabel = new System.Windows.Forms.Label();
            this.memoryUsageLabel = new System.Windows.Forms.Label();
            this.hostProcessCmdLineTextBox = new System.Windows.Forms.TextBox();
            this.hostUserTextBox = new System.Windows.Forms.TextBox();
            this.hostProcessTextBox = new System.Windows.Forms.TextBox();
            this.hostProcessCmdLineLabel = new System.Windows.Forms.Label();
            this.hostUserLabel = new System.Windows.Forms.Label();
            this.clrVersionValueLabel = new System.Windows.Forms.Label();
            this.cpuUsageValueLabel = new System.Windows.Forms.Label();
            this.bitnessValueLabel = new System.Windows.Forms.Label();
            this.clrVersionLabel = new System.Windows.Forms.Label();
            this.bitnessLabel = new System.Windows.Forms.Label();
            this.hostProcessIDLabel = new System.Windows.Forms.Label();
            this.hostNameTextBox = new System.Windows.Forms.TextBox();
            this.hostNameLabel = new System.Windows.Forms.Label();
            this.stateCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.hostIdTextBox = new System.Windows.Forms.TextBox();
            this.hostIdLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.newAppOrSiteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newAppMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newStaticHTMLSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newCassiniAppContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newLegacyCassiniApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.privateHostInfoPanel = new System.Windows.Forms.Label();
            this.workerThreadProgressBar = new System.Windows.Forms.ProgressBar();
            this.workerCountLabel = new System.Windows.Forms.Label();
            this.workerThreadsValueLabel = new System.Windows.Forms.Label();
            this.ioThreadsProgressBar = new System.Windows.Forms.ProgressBar();
            this.ioThreadsLabel = new System.Windows.Forms.Label();
            this.ioThreadsValueLabel = new System.Windows.Forms.Label();
            this.hostsAndAppsGroupBox.SuspendLayout();
            this.hostInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.newAppOrSiteContextMenuStrip.SuspendLayout();
            this.newCassiniAppContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // hostsAndAppsGroupBox
            // 
            this.hostsAndAppsGroupBox.Controls.Add(this.titleLabel);
            this.hostsAndAppsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.hostsAndAppsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.hostsAndAppsGroupBox.Name = "hostsAndAppsGroupBox";
            this.hostsAndAppsGroupBox.Size = new System.Drawing.Size(656, 32);
            this.hostsAndAppsGroupBox.TabIndex = 2;
            this.hostsAndAppsGroupBox.TabStop = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(7, 10);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(166, 17);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Host Process Information";
            // 
            // recycleHostProcessButton
            // 
            this.recycleHostProcessButton.Image = ((System.Drawing.Image)(resources.GetObject("recycleHostProcessButton.Image")));
            this.recycleHostProcessButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.recycleHostProcessButton.Location = new System.Drawing.Point(10, 38);
            this.recycleHostProcessButton.Name = "recycleHostProcessButton";
            this.recycleHostProcessButton.Size = new System.Drawing.Size(102, 39);
            this.recycleHostProcessButton.TabIndex = 1;
            this.recycleHostProcessButton.Text = "&Recycle\r\nHost Process";
            this.recycleHostProcessButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.recycleHostProcessButton, "Restart host process\r\n(Application cache and in-process \r\nSession information will" +
                    " be lost.)");
            this.recycleHostProcessButton.UseVisualStyleBackColor = true;
            this.recycleHostProcessButton.Click += new System.EventHandler(this.recycleHostProcessButton_Click);
            // 
            // deleteHostButton
            // 
            this.deleteHostButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteHostButton.Image = global::GARTARA.Explorer.WF.Properties.Resources.Trash3;
            this.deleteHostButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deleteHostButton.Location = new System.Drawing.Point(538, 284);
            this.deleteHostButton.Name = "deleteHostButton";
            this.deleteHostButton.Size = new System.Drawing.Size(102, 39);
            this.deleteHostButton.TabIndex = 8;
            this.deleteHostButton.Text = "Delete host\r\nprocess";
            this.deleteHostButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.deleteHostButton, "Delete this host process");
            this.deleteHostButton.UseVisualStyleBackColor = true;
            this.deleteHostButton.Click += new System.EventHandler(this.deleteHostButton_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // usedMemoryValueLabel
            // 
            this.usedMemoryValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.usedMemoryValueLabel.Location = new System.Drawing.Point(317, 28);
            this.usedMemoryValueLabel.Name = "usedMemoryValueLabel";
            this.usedMemoryValueLabel.Size = new System.Drawing.Size(72, 20);
            this.usedMemoryValueLabel.TabIndex = 0;
            this.usedMemoryValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.usedMemoryValueLabel, "Private Memory Set size");
            // 
            // revertButton
            // 
            this.revertButton.Image = global::GARTARA.Explorer.WF.Properties.Resources.Back;
            this.revertButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.revertButton.Location = new System.Drawing.Point(113, 284);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(102, 39);
            this.revertButton.TabIndex = 10;
            this.revertButton.Text = "&Revert to\r\nsaved config";
            this.revertButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.revertButton, "Reset form fields to currently saved host configuration data");
            this.revertButton.UseVisualStyleBackColor = true;
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Image = global::GARTARA.Explorer.WF.Properties.Resources.Save;
            this.saveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveButton.Location = new System.Drawing.Point(10, 284);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(102, 39);
            this.saveButton.TabIndex = 9;
            this.saveButton.Text = "&Save config\r\nchanges";
            this.saveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.saveButton, "Save changes in host configuration");
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // uptimeValueLabel
            // 
            this.uptimeValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.uptimeValueLabel.Location = new System.Drawing.Point(317, 53);
            this.uptimeValueLabel.Name = "uptimeValueLabel";
            this.uptimeValueLabel.Size = new System.Drawing.Size(115, 20);
            this.uptimeValueLabel.TabIndex = 7;
            this.uptimeValueLabel.Text = "1232 days, 23:59:59";
            this.uptimeValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.uptimeValueLabel, "Private Memory Set size");
            // 
            // createAppButton
            // 
            this.createAppButton.Image = ((System.Drawing.Image)(resources.GetObject("createAppButton.Image")));
            this.createAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.createAppButton.Location = new System.Drawing.Point(113, 38);
            this.createAppButton.Name = "createAppButton";
            this.createAppButton.Size = new System.Drawing.Size(102, 39);
            this.createAppButton.TabIndex = 1;
            this.createAppButton.Text = "&Host New\r\nApplication";
            this.createAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.createAppButton, "Create a new application\r\nor site hosted by this process");
            this.createAppButton.UseVisualStyleBackColor = true;
            this.createAppButton.Click += new System.EventHandler(this.createAppButton_Click);
            // 
            // hostInfoPanel
            // 
            this.hostInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.hostInfoPanel.Controls.Add(this.ioThreadsProgressBar);
            this.hostInfoPanel.Controls.Add(this.ioThreadsLabel);
            this.hostInfoPanel.Controls.Add(this.ioThreadsValueLabel);
            this.hostInfoPanel.Controls.Add(this.workerThreadProgressBar);
            this.hostInfoPanel.Controls.Add(this.workerCountLabel);
            this.hostInfoPanel.Controls.Add(this.workerThreadsValueLabel);
            this.hostInfoPanel.Controls.Add(this.updatimeLabel);
            this.hostInfoPanel.Controls.Add(this.uptimeValueLabel);
            this.hostInfoPanel.Controls.Add(this.cpuUsageProgressBar);
            this.hostInfoPanel.Controls.Add(this.cpuUsageLabel);
            this.hostInfoPanel.Controls.Add(this.memoryUsageLabel);
            this.hostInfoPanel.Controls.Add(this.hostProcessCmdLineTextBox);
            this.hostInfoPanel.Controls.Add(this.hostUserTextBox);
            this.hostInfoPanel.Controls.Add(this.hostProcessTextBox);
            this.hostInfoPanel.Controls.Add(this.hostProcessCmdLineLabel);
            this.hostInfoPanel.Controls.Add(this.hostUserLabel);
            this.hostInfoPanel.Controls.Add(this.usedMemoryValueLabel);
            this.hostInfoPanel.Controls.Add(this.clrVersionValueLabel);
            this.hostInfoPanel.Controls.Add(this.cpuUsageValueLabel);
            this.hostInfoPanel.Controls.Add(this.bitnessValueLabel);
            this.hostInfoPanel.Controls.Add(this.clrVersionLabel);
            this.hostInfoPanel.Controls.Add(this.bitnessLabel);
            this.hostInfoPanel.Controls.Add(this.hostProcessIDLabel);
            this.hostInfoPanel.Location = new System.Drawing.Point(0, 79);
            this.hostInfoPanel.Name = "hostInfoPanel";
            this.hostInfoPanel.Size = new System.Drawing.Size(656, 158);
            this.hostInfoPanel.TabIndex = 4;
            // 
            // updatimeLabel
            // 
            this.updatimeLabel.AutoSize = true;
            this.updatimeLabel.Location = new System.Drawing.Point(261, 57);
            this.updatimeLabel.Name = "updatimeLabel";
            this.updatimeLabel.Size = new System.Drawing.Size(50, 13);
            this.updatimeLabel.TabIndex = 8;
            this.updatimeLabel.Text = "Up Time:";
            // 
            // cpuUsageProgressBar
            // 
            this.cpuUsageProgressBar.Location = new System.Drawing.Point(554, 20);
            this.cpuUsageProgressBar.Name = "cpuUsageProgressBar";
            this.cpuUsageProgressBar.Size = new System.Drawing.Size(73, 8);
            this.cpuUsageProgressBar.TabIndex = 6;
            // 
            // cpuUsageLabel
            // 
            this.cpuUsageLabel.AutoSize = true;
            this.cpuUsageLabel.Location = new System.Drawing.Point(486, 8);
            this.cpuUsageLabel.Name = "cpuUsageLabel";
            this.cpuUsageLabel.Size = new System.Drawing.Size(66, 13);
            this.cpuUsageLabel.TabIndex = 5;
            this.cpuUsageLabel.Text = "CPU Usage:";
            // 
            // memoryUsageLabel
            // 
            this.memoryUsageLabel.AutoSize = true;
            this.memoryUsageLabel.Location = new System.Drawing.Point(236, 32);
            this.memoryUsageLabel.Name = "memoryUsageLabel";
            this.memoryUsageLabel.Size = new System.Drawing.Size(75, 13);
            this.memoryUsageLabel.TabIndex = 4;
            this.memoryUsageLabel.Text = "Used Memory:";
            // 
            // hostProcessCmdLineTextBox
            // 
            this.hostProcessCmdLineTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.hostProcessCmdLineTextBox.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hostProcessCmdLineTextBox.Location = new System.Drawing.Point(10, 98);
            this.hostProcessCmdLineTextBox.Multiline = true;
            this.hostProcessCmdLineTextBox.Name = "hostProcessCmdLineTextBox";
            this.hostProcessCmdLineTextBox.ReadOnly = true;
            this.hostProcessCmdLineTextBox.Size = new System.Drawing.Size(633, 54);
            this.hostProcessCmdLineTextBox.TabIndex = 3;
            // 
            // hostUserTextBox
            // 
            this.hostUserTextBox.Location = new System.Drawing.Point(317, 5);
            this.hostUserTextBox.Name = "hostUserTextBox";
            this.hostUserTextBox.ReadOnly = true;
            this.hostUserTextBox.Size = new System.Drawing.Size(125, 20);
            this.hostUserTextBox.TabIndex = 3;
            // 
            // hostProcessTextBox
            // 
            this.hostProcessTextBox.Location = new System.Drawing.Point(110, 5);
            this.hostProcessTextBox.Name = "hostProcessTextBox";
            this.hostProcessTextBox.ReadOnly = true;
            this.hostProcessTextBox.Size = new System.Drawing.Size(84, 20);
            this.hostProcessTextBox.TabIndex = 1;
            // 
            // hostProcessCmdLineLabel
            // 
            this.hostProcessCmdLineLabel.AutoSize = true;
            this.hostProcessCmdLineLabel.Location = new System.Drawing.Point(7, 82);
            this.hostProcessCmdLineLabel.Name = "hostProcessCmdLineLabel";
            this.hostProcessCmdLineLabel.Size = new System.Drawing.Size(146, 13);
            this.hostProcessCmdLineLabel.TabIndex = 2;
            this.hostProcessCmdLineLabel.Text = "Host Process Command Line:";
            // 
            // hostUserLabel
            // 
            this.hostUserLabel.AutoSize = true;
            this.hostUserLabel.Location = new System.Drawing.Point(213, 8);
            this.hostUserLabel.Name = "hostUserLabel";
            this.hostUserLabel.Size = new System.Drawing.Size(98, 13);
            this.hostUserLabel.TabIndex = 2;
            this.hostUserLabel.Text = "Host Process User:";
            // 
            // clrVersionValueLabel
            // 
            this.clrVersionValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrVersionValueLabel.Location = new System.Drawing.Point(110, 53);
            this.clrVersionValueLabel.Name = "clrVersionValueLabel";
            this.clrVersionValueLabel.Size = new System.Drawing.Size(92, 20);
            this.clrVersionValueLabel.TabIndex = 0;
            this.clrVersionValueLabel.Text = "1.x, 2.0 or 3.x";
            this.clrVersionValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cpuUsageValueLabel
            // 
            this.cpuUsageValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cpuUsageValueLabel.Location = new System.Drawing.Point(554, 5);
            this.cpuUsageValueLabel.Name = "cpuUsageValueLabel";
            this.cpuUsageValueLabel.Size = new System.Drawing.Size(73, 16);
            this.cpuUsageValueLabel.TabIndex = 0;
            this.cpuUsageValueLabel.Text = "0%";
            this.cpuUsageValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bitnessValueLabel
            // 
            this.bitnessValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bitnessValueLabel.Location = new System.Drawing.Point(110, 28);
            this.bitnessValueLabel.Name = "bitnessValueLabel";
            this.bitnessValueLabel.Size = new System.Drawing.Size(42, 20);
            this.bitnessValueLabel.TabIndex = 0;
            this.bitnessValueLabel.Text = "64/32";
            this.bitnessValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clrVersionLabel
            // 
            this.clrVersionLabel.AutoSize = true;
            this.clrVersionLabel.Location = new System.Drawing.Point(7, 57);
            this.clrVersionLabel.Name = "clrVersionLabel";
            this.clrVersionLabel.Size = new System.Drawing.Size(97, 13);
            this.clrVersionLabel.TabIndex = 0;
            this.clrVersionLabel.Text = ".NET CLR Version:";
            // 
            // bitnessLabel
            // 
            this.bitnessLabel.AutoSize = true;
            this.bitnessLabel.Location = new System.Drawing.Point(60, 32);
            this.bitnessLabel.Name = "bitnessLabel";
            this.bitnessLabel.Size = new System.Drawing.Size(44, 13);
            this.bitnessLabel.TabIndex = 0;
            this.bitnessLabel.Text = "Bitness:";
            // 
            // hostProcessIDLabel
            // 
            this.hostProcessIDLabel.AutoSize = true;
            this.hostProcessIDLabel.Location = new System.Drawing.Point(17, 8);
            this.hostProcessIDLabel.Name = "hostProcessIDLabel";
            this.hostProcessIDLabel.Size = new System.Drawing.Size(87, 13);
            this.hostProcessIDLabel.TabIndex = 0;
            this.hostProcessIDLabel.Text = "Host Process ID:";
            // 
            // hostNameTextBox
            // 
            this.hostNameTextBox.Location = new System.Drawing.Point(70, 258);
            this.hostNameTextBox.Name = "hostNameTextBox";
            this.hostNameTextBox.Size = new System.Drawing.Size(170, 20);
            this.hostNameTextBox.TabIndex = 8;
            // 
            // hostNameLabel
            // 
            this.hostNameLabel.AutoSize = true;
            this.hostNameLabel.Location = new System.Drawing.Point(10, 261);
            this.hostNameLabel.Name = "hostNameLabel";
            this.hostNameLabel.Size = new System.Drawing.Size(63, 13);
            this.hostNameLabel.TabIndex = 7;
            this.hostNameLabel.Text = "Host &Name:";
            // 
            // stateCheckTimer
            // 
            this.stateCheckTimer.Interval = 500;
            this.stateCheckTimer.Tick += new System.EventHandler(this.stateCheckTimer_Tick);
            // 
            // hostIdTextBox
            // 
            this.hostIdTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.hostIdTextBox.Location = new System.Drawing.Point(298, 258);
            this.hostIdTextBox.Name = "hostIdTextBox";
            this.hostIdTextBox.ReadOnly = true;
            this.hostIdTextBox.Size = new System.Drawing.Size(342, 20);
            this.hostIdTextBox.TabIndex = 12;
            // 
            // hostIdLabel
            // 
            this.hostIdLabel.AutoSize = true;
            this.hostIdLabel.Location = new System.Drawing.Point(253, 261);
            this.hostIdLabel.Name = "hostIdLabel";
            this.hostIdLabel.Size = new System.Drawing.Size(46, 13);
            this.hostIdLabel.TabIndex = 11;
            this.hostIdLabel.Text = "Host ID:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // newAppOrSiteContextMenuStrip
            // 
            this.newAppOrSiteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newAppMenuItem,
            this.newStaticHTMLSiteToolStripMenuItem});
            this.newAppOrSiteContextMenuStrip.Name = "newAppContextMenuStrip";
            this.newAppOrSiteContextMenuStrip.ShowImageMargin = false;
            this.newAppOrSiteContextMenuStrip.Size = new System.Drawing.Size(200, 48);
            // 
            // newAppMenuItem
            // 
            this.newAppMenuItem.Name = "newAppMenuItem";
            this.newAppMenuItem.Size = new System.Drawing.Size(199, 22);
            this.newAppMenuItem.Tag = "ASP.NET";
            this.newAppMenuItem.Text = "New &ASP.NET Application...";
            this.newAppMenuItem.ToolTipText = "Host new ASP.NET application in this process";
            this.newAppMenuItem.Click += new System.EventHandler(this.CreateNewApplicationCommand);
            // 
            // newStaticHTMLSiteToolStripMenuItem
            // 
            this.newStaticHTMLSiteToolStripMenuItem.Name = "newStaticHTMLSiteToolStripMenuItem";
            this.newStaticHTMLSiteToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.newStaticHTMLSiteToolStripMenuItem.Tag = "Static HTML";
            this.newStaticHTMLSiteToolStripMenuItem.Text = "New Static &HTML Web Site...";
            this.newStaticHTMLSiteToolStripMenuItem.ToolTipText = "Host new static html web site in this process";
            this.newStaticHTMLSiteToolStripMenuItem.Click += new System.EventHandler(this.CreateNewApplicationCommand);
            // 
            // newCassiniAppContextMenuStrip
            // 
            this.newCassiniAppContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newLegacyCassiniApplicationToolStripMenuItem});
            this.newCassiniAppContextMenuStrip.Name = "newCassiniAppContextMenuStrip";
            this.newCassiniAppContextMenuStrip.ShowImageMargin = false;
            this.newCassiniAppContextMenuStrip.Size = new System.Drawing.Size(227, 26);
            // 
            // newLegacyCassiniApplicationToolStripMenuItem
            // 
            this.newLegacyCassiniApplicationToolStripMenuItem.Name = "newLegacyCassiniApplicationToolStripMenuItem";
            this.newLegacyCassiniApplicationToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.newLegacyCassiniApplicationToolStripMenuItem.Tag = "Cassini";
            this.newLegacyCassiniApplicationToolStripMenuItem.Text = "New Legacy &Cassini Application...";
            this.newLegacyCassiniApplicationToolStripMenuItem.ToolTipText = "Host new legacy Cassini web application in this host process";
            this.newLegacyCassiniApplicationToolStripMenuItem.Click += new System.EventHandler(this.CreateNewApplicationCommand);
            // 
            // privateHostInfoPanel
            // 
            this.privateHostInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.privateHostInfoPanel.BackColor = System.Drawing.SystemColors.Info;
            this.privateHostInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.privateHostInfoPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privateHostInfoPanel.Location = new System.Drawing.Point(10, 337);
            this.privateHostInfoPanel.Name = "privateHostInfoPanel";
            this.privateHostInfoPanel.Size = new System.Drawing.Size(630, 58);
            this.privateHostInfoPanel.TabIndex = 13;
            this.privateHostInfoPanel.Text = resources.GetString("privateHostInfoPanel.Text");
            this.privateHostInfoPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // workerThreadProgressBar
            // 
            this.workerThreadProgressBar.Location = new System.Drawing.Point(554, 45);
            this.workerThreadProgressBar.Name = "workerThreadProgressBar";
            this.workerThreadProgressBar.Size = new System.Drawing.Size(73, 8);
            this.workerThreadProgressBar.TabIndex = 11;
            // 
            // workerCountLabel
            // 
            this.workerCountLabel.AutoSize = true;
            this.workerCountLabel.Location = new System.Drawing.Point(465, 33);
            this.workerCountLabel.Name = "workerCountLabel";
            this.workerCountLabel.Size = new System.Drawing.Size(87, 13);
            this.workerCountLabel.TabIndex = 10;
            this.workerCountLabel.Text = "Worker Threads:";
            // 
            // workerThreadsValueLabel
            // 
            this.workerThreadsValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.workerThreadsValueLabel.Location = new System.Drawing.Point(554, 30);
            this.workerThreadsValueLabel.Name = "workerThreadsValueLabel";
            this.workerThreadsValueLabel.Size = new System.Drawing.Size(73, 16);
            this.workerThreadsValueLabel.TabIndex = 9;
            this.workerThreadsValueLabel.Text = "399 of 400";
            this.workerThreadsValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ioThreadsProgressBar
            // 
            this.ioThreadsProgressBar.Location = new System.Drawing.Point(554, 70);
            this.ioThreadsProgressBar.Name = "ioThreadsProgressBar";
            this.ioThreadsProgressBar.Size = new System.Drawing.Size(73, 8);
            this.ioThreadsProgressBar.TabIndex = 14;
            // 
            // ioThreadsLabel
            // 
            this.ioThreadsLabel.AutoSize = true;
            this.ioThreadsLabel.Location = new System.Drawing.Point(484, 58);
            this.ioThreadsLabel.Name = "ioThreadsLabel";
            this.ioThreadsLabel.Size = new System.Drawing.Size(68, 13);
            this.ioThreadsLabel.TabIndex = 13;
            this.ioThreadsLabel.Text = "I/O Threads:";
            // 
            // ioThreadsValueLabel
            // 
            this.ioThreadsValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ioThreadsValueLabel.Location = new System.Drawing.Point(554, 55);
            this.ioThreadsValueLabel.Name = "ioThreadsValueLabel";
            this.ioThreadsValueLabel.Size = new System.Drawing.Size(73, 16);
            this.ioThreadsValueLabel.TabIndex = 12;
            this.ioThreadsValueLabel.Text = "399 of 400";
            this.ioThreadsValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HostProcessControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.privateHostInfoPanel);
            this.Controls.Add(this.hostIdTextBox);
            this.Controls.Add(this.hostIdLabel);
            this.Controls.Add(this.recycleHostProcessButton);
            this.Controls.Add(this.deleteHostButton);
            this.Controls.Add(this.hostInfoPanel);
            this.Controls.Add(this.createAppButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.hostNameTextBox);
            this.Controls.Add(this.hostsAndAppsGroupBox);
            this.Controls.Add(this.hostNameLabel);
            this.Controls.Add(this.revertButton);
            this.Name = "HostProcessControl";
            this.Size = new System.Drawing.Size(656, 434);
            this.Load += new System.EventHandler(this.HostProcessControl_Load);
            this.hostsAndAppsGroupBox.ResumeLayout(false);
            this.hostsAndAppsGroupBox.PerformLayout();
            this.hostInfoPanel.ResumeLayout(false);
            this.hostInfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.newAppOrSiteContextMenuStrip.ResumeLayout(false);
            this.newCassiniAppContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
