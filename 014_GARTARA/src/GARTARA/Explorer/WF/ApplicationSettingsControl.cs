using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Controls;
using GARTARA.Explorer.WF.Properties;
using ObnoRel.Framework.Windows;
using ObnoRel.WebServer.Core;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The application pane: the tabs of an application's settings, with Save, Revert, Browse,
    /// Move and Unregister. CassiniAppManagementControl and RedirectionSettingsControl build on it
    /// through the protected template members.
    /// </summary>
    public class ApplicationSettingsControl : UserControl, ISettingsControl
    {
        private IContainer components;
        protected HostProcessNodeData host;
        protected ListenEndpoint listener;

        private GroupBox titleGroupBox;
        protected Label titleLabel;
        private Label statusLabel;
        protected Button saveButton;
        protected Button revertButton;
        protected Button browseAppButton;
        protected Button moveToHostButton;
        protected Button unregAppButton;
        protected TabControl appSettingsTabControl;
        protected TabPage appPhysicalLocationTabPage;
        protected TabPage networkAddressTabPage;
        protected TabPage miscSettingsTabPage;
        protected TabPage authTabPage;
        protected AppPhysicalLocationControl appPhysicalLocationCtrl;
        protected NetworkAddressControl networkAddressCtrl;
        protected MiscAppSettingsCtrl miscAppSettingsCtrl;
        protected AuthenticationControl authenticationCtrl;
        protected FileExplorerControl fileExplorerControl;
        protected ToolTip toolTip;
        private ContextMenuStrip hostsContextMenuStrip;
        private ApplicationStatus appStatus = ApplicationStatus.Unknown;

        public ApplicationSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The selected application; null for a redirection.
        /// </summary>
        protected WebAppConfigEntry Application
        {
            // A redirection is a ListenEndpoint but not a WebAppConfigEntry, so this is null for
            // it.
            get { return listener as WebAppConfigEntry; }
        }

        public virtual void SetApplicationAndHost(ListenEndpoint selectedApp, HostProcessNodeData selectedHost)
        {
            listener = selectedApp;
            host = selectedHost;
            // Both fields must be set before the form is filled, since derived classes read both.
            InitFormFields();
        }

        public void SetApplicationStatus(ApplicationStatus status)
        {
            appStatus = status;
            statusLabel.Text = "Status: " + status;
        }

        public virtual void ClearErrors()
        {
            appPhysicalLocationCtrl.ClearErrors();
            networkAddressCtrl.ClearErrors();
            miscAppSettingsCtrl.ClearErrors();
        }

        #region template members

        protected virtual void InitFormFields()
        {
            ClearErrors();
            // For a redirection, the fields of this base form are left as they were.
            if (Application == null)
                return;
            InitPhysicalLocationFormFields();
            InitNetworkAddressFormFields();
            miscAppSettingsCtrl.CompressResponse = Application.CompressResponseIfPossible;
            miscAppSettingsCtrl.BypassAppServerForStaticContent = Application.BypassAppServerForStaticContent;
            miscAppSettingsCtrl.ImpersonateWindowsIdentityForStaticContent = Application.ImpersonateWindowsIdentityForStaticContent;
            miscAppSettingsCtrl.AllowDirectoryListing = Application.AllowDirectoryListing;
            miscAppSettingsCtrl.KeepLoadedUrl = Application.RelativePingPath;
            // Copied to an array, so edits in the control do not reach the entry before Save.
            miscAppSettingsCtrl.DynamicFileExtensions = Application.DynamicExtensions.ToArray();
            miscAppSettingsCtrl.ProhibitedFolders = Application.ProhibitedFolders;
            authenticationCtrl.AuthenicationMode = Application.AuthenicationMode;
            authenticationCtrl.BasicAndDigestRealm = Application.BasicAndDigestRealm;
            authenticationCtrl.BasicAuthAgainstWindows = Application.BasicAuthAgainstWindows;
        }

        protected void InitPhysicalLocationFormFields()
        {
            appPhysicalLocationCtrl.ApplicationName = Application.ApplicationName;
            appPhysicalLocationCtrl.ApplicationDescription = Application.ApplicationDescription;
            appPhysicalLocationCtrl.PhysicalDirectory = Application.PhysicalDirectory;
            appPhysicalLocationCtrl.DefaultDocument = Application.DefaultDocument;
        }

        protected void InitNetworkAddressFormFields()
        {
            // A null listener clears the address list.
            networkAddressCtrl.ListenAddresses = listener == null ? null : listener.ListenAddresses.ToArray();
        }

        /// <summary>
        /// Validates every tab, showing the first that fails, and collects the settings into the
        /// entry only when all pass.
        /// </summary>
        protected virtual bool GetConfigFromForm()
        {
            // Tabs are checked in display order and the first failing one is selected. The
            // authentication tab has no check here.
            if (!appPhysicalLocationCtrl.ValidateSettings())
            {
                appSettingsTabControl.SelectedTab = appPhysicalLocationTabPage;
                return false;
            }
            if (!networkAddressCtrl.ValidateSettings())
            {
                appSettingsTabControl.SelectedTab = networkAddressTabPage;
                return false;
            }
            if (!miscAppSettingsCtrl.ValidateSettings())
            {
                appSettingsTabControl.SelectedTab = miscSettingsTabPage;
                return false;
            }
            // The entry is modified only after every check passes, and it is modified in place.
            CollectPhysicalLocationSettings();
            CollectNetworkSettings();
            Application.CompressResponseIfPossible = miscAppSettingsCtrl.CompressResponse;
            Application.BypassAppServerForStaticContent = miscAppSettingsCtrl.BypassAppServerForStaticContent;
            Application.ImpersonateWindowsIdentityForStaticContent = miscAppSettingsCtrl.ImpersonateWindowsIdentityForStaticContent;
            Application.AllowDirectoryListing = miscAppSettingsCtrl.AllowDirectoryListing;
            Application.RelativePingPath = miscAppSettingsCtrl.KeepLoadedUrl;
            // New lists, so the entry does not share collections with the controls.
            Application.DynamicExtensions = new List<string>(miscAppSettingsCtrl.DynamicFileExtensions);
            Application.ProhibitedFolders = new List<string>(miscAppSettingsCtrl.ProhibitedFolders);
            Application.AuthenicationMode = authenticationCtrl.AuthenicationMode;
            Application.BasicAndDigestRealm = authenticationCtrl.BasicAndDigestRealm;
            Application.BasicAuthAgainstWindows = authenticationCtrl.BasicAuthAgainstWindows;
            return true;
        }

        protected void CollectPhysicalLocationSettings()
        {
            Application.ApplicationName = appPhysicalLocationCtrl.ApplicationName;
            Application.ApplicationDescription = appPhysicalLocationCtrl.ApplicationDescription;
            Application.PhysicalDirectory = appPhysicalLocationCtrl.PhysicalDirectory;
            Application.DefaultDocument = appPhysicalLocationCtrl.DefaultDocument;
        }

        protected void CollectNetworkSettings()
        {
            // A fresh collection replaces the old one, so removed addresses do not remain.
            listener.ListenAddresses = new ListenAddressCollection();
            listener.ListenAddresses.AddRange(networkAddressCtrl.ListenAddresses);
        }

        protected virtual void RegisterTheApp(HostProcessConfigEntry hostEntry)
        {
            using (new WaitCursor())
            {
                Metabase.SaveApplication(hostEntry.HostID, Application);
            }
        }

        protected virtual void UnregTheApp()
        {
            using (new WaitCursor())
            {
                Metabase.UnregisterApplication(listener.ID);
            }
        }

        /// <summary>
        /// Offers the other hosts that can take the application; the chosen one gets it with the
        /// settings on the form.
        /// </summary>
        protected virtual void MoveToAnotherHost()
        {
            hostsContextMenuStrip.Items.Clear();
            foreach (HostProcessConfigEntry h in Metabase.GetHostProcesses())
            {
                // The current host, private hosts and legacy Cassini hosts cannot receive the
                // application.
                if (h.HostID == host.hostConfigEntry.HostID || h.IsPrivateHost || h.IsLegacyCassiniHost)
                    continue;
                // Copied to a local per iteration, so each menu item's delegate captures its own
                // host.
                HostProcessConfigEntry target = h;
                hostsContextMenuStrip.Items.Add(h.UIName, null, delegate { MoveTo(target); });
            }
            if (Application != null)
                hostsContextMenuStrip.Items.Add(Resources.MoveAppToNewHostMenuItemText, null, delegate { if (GetConfigFromForm()) new NewHostWizard { Application = Application }.ShowDialog(this); });
            // A disabled placeholder, so the menu never shows empty.
            if (hostsContextMenuStrip.Items.Count == 0)
                hostsContextMenuStrip.Items.Add(Resources.NotApplicable).Enabled = false;
            hostsContextMenuStrip.Show(moveToHostButton, new Point(0, moveToHostButton.Height));
        }

        private void MoveTo(HostProcessConfigEntry target)
        {
            if (!GetConfigFromForm())
                return;
            RegisterTheApp(target);
        }

        #endregion

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The host may have been removed since the pane was loaded. This is checked before the
            // form is validated or the entry is changed.
            if (host == null || !Metabase.GetHostProcesses().Exists(h => h.HostID == host.hostConfigEntry.HostID))
            {
                MessageBox.Show(this, Resources.CantSaveAppAsHostIsGoneErrMsg, Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!GetConfigFromForm())
                return;
            RegisterTheApp(host.hostConfigEntry);
        }

        private void revertButton_Click(object sender, EventArgs e)
        {
            InitFormFields();
        }

        private void unregAppButton_Click(object sender, EventArgs e)
        {
            string hostName = host == null ? String.Empty : host.hostConfigEntry.UIName;
            // A redirection is named by its first URL, or by its braced ID when it has none.
            string question = Application != null
                ? String.Format(Resources.UnregApplicationConfirmationQ, Application.UIApplicationName, hostName)
                : String.Format(Resources.UnregRedirectionConfirmationQ, listener.ListenAddresses.Count > 0 ? listener.ListenAddresses[0].Url : listener.ID.ToString("B"), hostName);
            if (!MiscUIHelpers.AreYouSure(this, "{0}", question))
                return;
            UnregTheApp();
        }

        private void moveToHostButton_Click(object sender, EventArgs e)
        {
            MoveToAnotherHost();
        }

        /// <summary>
        /// Opens the first listen address in the browser; with several, a menu of them unless
        /// SHIFT is held.
        /// </summary>
        private void browseAppButton_Click(object sender, EventArgs e)
        {
            if (listener == null || listener.ListenAddresses.Count == 0)
                return;
            // Browsing a stopped service needs confirmation.
            if (appStatus != ApplicationStatus.Running &&
                !MiscUIHelpers.Confirm(this, Resources.Hmm, Resources.BrowserConfirmationQuestionWhenServiceStopped))
                return;
            // SHIFT skips the menu and opens the first address.
            if (listener.ListenAddresses.Count == 1 || (ModifierKeys & Keys.Shift) != 0)
            {
                Browse(listener.ListenAddresses[0]);
                return;
            }
            // The host menu strip is reused for the address list; MoveToAnotherHost clears it
            // again before use.
            hostsContextMenuStrip.Items.Clear();
            foreach (ListenAddress address in listener.ListenAddresses)
            {
                ListenAddress target = address;
                hostsContextMenuStrip.Items.Add(address.Url, null, delegate { Browse(target); });
            }
            hostsContextMenuStrip.Show(browseAppButton, new Point(0, browseAppButton.Height));
        }

        private static void Browse(ListenAddress address)
        {
            string hostNameSlash;
            Utility.StartProcess(address.GetUri(out hostNameSlash).ToString(), null);
        }

        public void ShowPopupMenu(TreeNode node, Point screenMousePos)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // Only visible buttons are offered. Each item clicks its button, so the same handler
            // and checks run.
            foreach (Button button in new Button[] { saveButton, revertButton, browseAppButton, moveToHostButton, unregAppButton })
            {
                if (!button.Visible)
                    continue;
                Button target = button;
                // Line breaks and mnemonic ampersands are stripped from the menu text, e.g. "&Save
                // config\r\nchanges" becomes "Save config changes".
                menu.Items.Add(button.Text.Replace("\r\n", " ").Replace("&", String.Empty), null, delegate { target.PerformClick(); });
            }
            menu.Show(screenMousePos);
        }

        private void appPhysicalLocationCtrl_FolderChanged(object sender, EventArgs e)
        {
            // An empty folder is passed on as null; the file explorer still gets the text as is.
            miscAppSettingsCtrl.SetAppDirectory(appPhysicalLocationCtrl.PhysicalDirectory.Length == 0 ? null : appPhysicalLocationCtrl.PhysicalDirectory);
            fileExplorerControl.Folder = appPhysicalLocationCtrl.PhysicalDirectory;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and the context menu strip.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.titleGroupBox = new GroupBox();
            this.titleLabel = new Label();
            this.statusLabel = new Label();
            this.saveButton = new Button();
            this.revertButton = new Button();
            this.browseAppButton = new Button();
            this.moveToHostButton = new Button();
            this.unregAppButton = new Button();
            this.appSettingsTabControl = new TabControl();
            this.appPhysicalLocationTabPage = new TabPage();
            this.networkAddressTabPage = new TabPage();
            this.miscSettingsTabPage = new TabPage();
            this.authTabPage = new TabPage();
            this.appPhysicalLocationCtrl = new AppPhysicalLocationControl();
            this.networkAddressCtrl = new NetworkAddressControl();
            this.miscAppSettingsCtrl = new MiscAppSettingsCtrl();
            this.authenticationCtrl = new AuthenticationControl();
            this.fileExplorerControl = new FileExplorerControl();
            this.toolTip = new ToolTip(this.components);
            this.hostsContextMenuStrip = new ContextMenuStrip(this.components);
            this.titleGroupBox.SuspendLayout();
            this.appSettingsTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Controls.Add(this.titleLabel);
            this.titleGroupBox.Controls.Add(this.statusLabel);
            this.titleGroupBox.Dock = DockStyle.Top;
            this.titleGroupBox.Size = new Size(751, 32);
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 10F);
            this.titleLabel.Location = new Point(7, 10);
            this.titleLabel.Size = new Size(170, 17);
            this.titleLabel.Text = "Web Application Settings";
            this.statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.statusLabel.Location = new Point(560, 12);
            this.statusLabel.Size = new Size(185, 15);
            this.statusLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttons
            // 
            Button[] buttons = { saveButton, revertButton, browseAppButton, moveToHostButton, unregAppButton };
            string[] texts = { "&Save config\r\nchanges", "&Revert to\r\nsaved config", "&Browse\r\nApplication", "&Move to\r\nanother host", "&Unregister\r\napplication" };
            EventHandler[] handlers = { saveButton_Click, revertButton_Click, browseAppButton_Click, moveToHostButton_Click, unregAppButton_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(10 + i * 103, 38);
                buttons[i].Size = new Size(102, 39);
                buttons[i].TabIndex = 1 + i;
                buttons[i].Text = texts[i];
                buttons[i].UseVisualStyleBackColor = true;
                buttons[i].Click += handlers[i];
            }
            this.saveButton.Image = Resources.Save;
            this.revertButton.Image = Resources.Back;
            this.unregAppButton.Image = Resources.Trash3;
            this.toolTip.SetToolTip(this.moveToHostButton, "Move this application to another host process");
            // 
            // tabs
            // 
            this.appSettingsTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.appSettingsTabControl.Location = new Point(0, 83);
            this.appSettingsTabControl.Size = new Size(560, 243);
            this.appSettingsTabControl.TabIndex = 10;
            TabPage[] pages = { appPhysicalLocationTabPage, networkAddressTabPage, miscSettingsTabPage, authTabPage };
            Control[] pageCtrls = { appPhysicalLocationCtrl, networkAddressCtrl, miscAppSettingsCtrl, authenticationCtrl };
            string[] pageTexts = { "Physical Location", "Network Address", "Misc. Settings", "Authentication" };
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].SuspendLayout();
                pages[i].Controls.Add(pageCtrls[i]);
                pages[i].Padding = new Padding(3);
                pages[i].Size = new Size(552, 217);
                pages[i].Text = pageTexts[i];
                pages[i].UseVisualStyleBackColor = true;
                pageCtrls[i].Location = new Point(3, 3);
                pageCtrls[i].Size = new Size(546, 211);
                this.appSettingsTabControl.Controls.Add(pages[i]);
                pages[i].ResumeLayout(false);
            }
            this.appPhysicalLocationCtrl.FolderChanged += new EventHandler(this.appPhysicalLocationCtrl_FolderChanged);
            // 
            // fileExplorerControl
            // 
            this.fileExplorerControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.fileExplorerControl.Location = new Point(0, 332);
            this.fileExplorerControl.Size = new Size(559, 196);
            // 
            // ApplicationSettingsControl
            // 
            this.Controls.Add(this.fileExplorerControl);
            this.Controls.Add(this.appSettingsTabControl);
            foreach (Button b in buttons)
                this.Controls.Add(b);
            this.Controls.Add(this.titleGroupBox);
            this.Name = "ApplicationSettingsControl";
            this.Size = new Size(751, 540);
            this.titleGroupBox.ResumeLayout(false);
            this.titleGroupBox.PerformLayout();
            this.appSettingsTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
