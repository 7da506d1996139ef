/*
 * Shows one settings panel at a time beside the host-and-application tree, picking the panel from
 * what the tree reports as selected. Six panels are collected into one array, all docked to fill
 * the same area, and only one is left visible; that visible panel counts as the current right
 * pane. Tree selection events reach HostOrAppSelectionChanged, which hands the chosen host or
 * endpoint to the matching panel before switching to it. Status and context-menu events from the
 * tree are forwarded to the panels, and the toolbar picture boxes open dialogs, pass a web address
 * to Utility.StartProcess, or switch to the info or certificate panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObnoRel.WebServer.Core;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Controls;
using GARTARA.MonitoringCommons;
using GARTARA.WinUICommons;

namespace GARTARA.Explorer.WF {
	public partial class Main : Form {
		/// <summary>
		/// Stays null until InitSettingsControl runs in the constructor, and both RightPane and
		/// SwitchOnSelectedSettingsControl loop over it.
		/// </summary>
		private Control[] settingsControls = null;

		public Main() {
			InitializeComponent();
			// Must run after InitializeComponent, because the array holds the controls that
			// InitializeComponent creates.
			InitSettingsControl();

			// Null args means nothing is selected, so the form opens with the info panel visible.
			HostOrAppSelectionChanged(null);
		}

		private void InitSettingsControl() {
			settingsControls
				= new Control[] { hostProcessControl, applicationSettingsControl, cassiniAppManagementControl,
					redirectionSettingsControl, infoControl, certMgmtControl };

			foreach (Control ctrl in settingsControls) {
				// All panels share the same fill area, so visibility alone decides which one the
				// user sees.
				ctrl.Dock = DockStyle.Fill;
			}
		}

		private void Main_Load(object sender, EventArgs e) {
			this.createAppButton.Select();
		}

		#region hostsAndAppsControl events

		private void hostsAndAppsControl_SelectionChanged(object sender, EventArgs e) {
			HostsAndAppsControl.HostAndAppsSelChangeArgs args = (HostsAndAppsControl.HostAndAppsSelChangeArgs)e;
			HostOrAppSelectionChanged(args);
		}

		/// <summary>
		/// Returns the first visible panel in array order, or null if none is visible.
		/// </summary>
		private Control RightPane {
			get {
				foreach (Control ctrl in settingsControls) {
					if (ctrl.Visible) return ctrl;
				}
				return null;
			}
		}

		/// <summary>
		/// Null falls back to the info panel. Any other control has its errors cleared if it
		/// implements ISettingsControl. The chosen control is shown before the others are hidden.
		/// </summary>
		private void SwitchOnSelectedSettingsControl(Control selectedCtrl) {
			if (null == selectedCtrl) {
				selectedCtrl = this.infoControl;
			} else {
				if (selectedCtrl is ISettingsControl)
					(selectedCtrl as ISettingsControl).ClearErrors();
			}

			selectedCtrl.Visible = true;

			foreach (Control ctrl in settingsControls) {
				if (ctrl != selectedCtrl)
					ctrl.Visible = false;
			}
		}

		private void HostOrAppSelectionChanged(HostsAndAppsControl.HostAndAppsSelChangeArgs args) {
			object selectedItem = null;
			if (null != args) selectedItem = args.SelectedObject;

			// Both casts give null for anything else, including no selection.
			HostProcessNodeData selectedHost = selectedItem as HostProcessNodeData;
			ListenEndpoint selectedEndpoint = selectedItem as ListenEndpoint;
			
			// Assigned even when null, so the host panel drops any previously selected host.
			this.hostProcessControl.HostProcessInfo = selectedHost;
			
			Control selectedControl = null;
			// A non-null endpoint implies non-null args, so args.ParentHost is safe to read here.
			// It chooses between the Cassini panel and the regular application panel.
			if (selectedEndpoint is WebAppConfigEntry) {
				if (args.ParentHost.IsLegacyCassiniHost) {
					this.cassiniAppManagementControl.SetApplicationAndHost(selectedEndpoint, this.hostsAndAppsControl.SelectedHost);
					selectedControl = this.cassiniAppManagementControl;
				} else {
					this.applicationSettingsControl.SetApplicationAndHost(selectedEndpoint, this.hostsAndAppsControl.SelectedHost);
					selectedControl = this.applicationSettingsControl;
				}
			} else if (selectedEndpoint is RedirectionConfigEntry) {
				this.redirectionSettingsControl.SetApplicationAndHost(selectedEndpoint, this.hostsAndAppsControl.SelectedHost);
				selectedControl = this.redirectionSettingsControl;
			} else if (selectedHost != null) {
				selectedControl = this.hostProcessControl;
			}

			this.SwitchOnSelectedSettingsControl(selectedControl);
		}

		private void hostsAndAppsControl_SelectedHostStatusChanged(bool running) {
			this.hostProcessControl.SetRunningStatus(running);
		}

		/// <summary>
		/// Both panels receive the status whether or not they are visible.
		/// </summary>
		private void hostsAndAppsControl_SelectedApplicationStatusChanged(ApplicationStatus newStatus) {
			this.applicationSettingsControl.SetApplicationStatus(newStatus);
			this.redirectionSettingsControl.SetApplicationStatus(newStatus);
		}

		#endregion

		#region main buttons and pic boxes
		private void createAppButton_Click(object sender, EventArgs e) {
			ExecuteAppRegWizard();
		}

		public void ExecuteAppRegWizard() {
			using (AppRegWizard wizardRef = new AppRegWizard())
				wizardRef.ShowDialog(this);
		}

		private void HelpAbout_Click(object sender, EventArgs e) {
			AboutForm frmAbout = new AboutForm();
			frmAbout.ShowDialog(this);
		}

		private void Acks_Click(object sender, EventArgs e) {
			ThanksForm frmThanks = new ThanksForm();
			frmThanks.ShowDialog(this);
		}

		private void hostsAndAppsControl_PopupContextMenu(TreeNode node, Point screenMousePos) {
			ISettingsControl ctrl = RightPane as ISettingsControl;
			// Nothing happens when the visible panel does not implement ISettingsControl or when
			// no panel is visible.
			if (null == ctrl) return;

			ctrl.ShowPopupMenu(node, screenMousePos);
		}

		private void gpHpmePictureBox_Click(object sender, EventArgs e) {
			SwitchOnSelectedSettingsControl(infoControl);
			this.infoControl.Focus();
			this.hostsAndAppsControl.UnselectSelectedNode();
		}

		private void proggyPictureBox_Click(object sender, EventArgs e) {
			Utility.StartProcess("http://webserver-vendor.example/products/donate.aspx", null);
		}

		/// <summary>
		/// The tree selection is cleared before the certificate panel is shown and its grids are
		/// refreshed.
		/// </summary>
		private void certMgrPictureBox_Click(object sender, EventArgs e) {
			this.hostsAndAppsControl.UnselectSelectedNode();
			SwitchOnSelectedSettingsControl(certMgmtControl);
			this.certMgmtControl.Focus();
			this.certMgmtControl.RefreshGrids();
		}

		#endregion

		internal void SelectSite(Guid siteID) {
			this.hostsAndAppsControl.SelectedSiteID = siteID;
		}
	}
}
