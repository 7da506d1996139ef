using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Controls;
using GARTARA.Explorer.WF.Properties;
using GARTARA.Framework;
using ObnoRel.Framework.Windows;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The site and application registration wizard: the kind (ASP.NET application, static HTML
    /// site, redirection or legacy Cassini application), then the pages that kind needs, and
    /// last the host process, an existing one or a new one. Finish registers it in the
    /// configuration store. Opened for a given host, the kind and the host are fixed.
    /// </summary>
    public class AppRegWizard : TabWizard
    {
        public const string AspNetTag = "ASP.NET";
        public const string StaticHtmlTag = "Static HTML";
        public const string CassiniTag = "Cassini";

        private readonly HostProcessConfigEntry givenHost;
        private readonly List<HostProcessConfigEntry> hosts = new List<HostProcessConfigEntry>();
        private readonly Guid newHostID = Guid.NewGuid();

        protected TabPage siteTypeTabPage;
        protected TabPage physicalLocationPage;
        protected TabPage networkLocationTabPage;
        protected TabPage redirDestinationTabPage;
        protected TabPage authenticationPage;
        protected TabPage otherSettingsPage;
        protected TabPage hostProcessTabPage;
        private GroupBox siteTypeGroupBox;
        private RadioButton aspNetRadioButton;
        private RadioButton staticHtmlRadioButton;
        private RadioButton redirectionRadioButton;
        private RadioButton cassiniRadioButton;
        private Label aspNetVersionLabel;
        private ComboBox aspNetVersionComboBox;
        private AppPhysicalLocationControl appPhysicalLocationCtrl;
        private NetworkAddressControl networkAddressCtrl;
        private RedirectionDestCtrl redirectionDestCtrl;
        private AuthenticationControl authenticationCtrl;
        private MiscAppSettingsCtrl miscAppSettingsCtrl;
        private Label appIdLabel;
        private TextBox appIdTextBox;
        private Label targetHostLabel;
        private ComboBox targetHostComboBox;
        private GroupBox newHostGroupBox;
        private Label newHostNameLabel;
        private TextBox newHostNameTextBox;
        private Label hostClrLabel;
        private ComboBox hostClrComboBox;
        private CheckBox force32BitCheckBox;
        private Label identityLabel;
        private ComboBox identityComboBox;

        public AppRegWizard()
        {
            InitializeComponent();
            // Braced upper-case GUID; GetAppID trims and parses it, and the other settings page
            // checks that it still parses.
            appIdTextBox.Text = Guid.NewGuid().ToString("B").ToUpperInvariant();
            foreach (ProcessIdentity identity in Enum.GetValues(typeof(ProcessIdentity)))
                identityComboBox.Items.Add(identity);
            // GetHostProcessConfig casts SelectedItem to ProcessIdentity, so an item must always
            // be selected.
            identityComboBox.SelectedIndex = 0;
            authenticationCtrl.AuthenicationMode = System.Net.AuthenticationSchemes.Anonymous;
            // Private and legacy Cassini hosts are left out. Items 0 to hosts.Count - 1 then match
            // hosts by index, the private host item sits at hosts.Count and the new shared host
            // item at hosts.Count + 1. GetHostProcessConfig, OnLoad and the combo handler rely on
            // this layout.
            foreach (HostProcessConfigEntry h in Metabase.GetHostProcesses())
                if (!h.IsPrivateHost && !h.IsLegacyCassiniHost)
                {
                    hosts.Add(h);
                    targetHostComboBox.Items.Add(h.UIName);
                }
            targetHostComboBox.Items.Add(Resources.PrivateHostListItem);
            targetHostComboBox.Items.Add(Resources.CreateNewSharedHostListItem);
            // With no shared hosts, index 1 picks the new shared host item; the private host item
            // is never the default.
            targetHostComboBox.SelectedIndex = hosts.Count > 0 ? 0 : hosts.Count + 1;
            // Checking the button raises SiteTypeChanged, which fills the version list and shows
            // the pages.
            aspNetRadioButton.Checked = true;
        }

        /// <param name="appTypeTag">"ASP.NET", "Static HTML" or "Cassini".</param>
        /// <param name="host">The host the application goes to: an ASP.NET or static site goes in it,
        /// a legacy Cassini application gets the ASP.NET version of that legacy host.</param>
        public AppRegWizard(string appTypeTag, HostProcessConfigEntry host)
            : this()
        {
            // Set before the kind changes, because GetPagesOfKind reads givenHost to hide the kind
            // and host pages.
            givenHost = host;
            if (appTypeTag == CassiniTag)
                cassiniRadioButton.Checked = true;
            else if (appTypeTag == StaticHtmlTag)
                staticHtmlRadioButton.Checked = true;
            else
                aspNetRadioButton.Checked = true;
            // The version list depends on the kind. For Cassini, index 0 is ASP.NET 1.1. For
            // ASP.NET, index 0 is 2.0 / 3.5. RuntimeOf gives null for a CLR 1 host, so such a host
            // gets index 1.
            if (IsLegacyCassiniApp())
                aspNetVersionComboBox.SelectedIndex = host.HostID == AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID ? 0 : 1;
            else if (aspNetRadioButton.Checked)
                aspNetVersionComboBox.SelectedIndex = RuntimeOf(host.HostType) == RuntimeVersion.v2 ? 0 : 1;
            // Needed explicitly: when ASP.NET was already checked by this(), checking it again
            // raises no event, and the page set shown then ignored givenHost.
            ShowPages(GetPagesOfKind());
        }

        #region members derived wizards override

        protected virtual bool RequiresHostProcess()
        {
            // Redirections and legacy Cassini applications are registered outside any host
            // process.
            return !IsRedirector() && !IsLegacyCassiniApp();
        }

        /// <summary>
        /// The ID on the other settings page; a new one unless the user types another.
        /// </summary>
        protected virtual Guid GetAppID()
        {
            // Throws on text that is not a GUID. For kinds without the other settings page, the
            // text is still the generated ID.
            return new Guid(appIdTextBox.Text.Trim());
        }

        /// <summary>
        /// A static HTML site: its files, and any CGI programs, are served without ASP.NET.
        /// </summary>
        protected virtual bool IsCgiApplication()
        {
            return staticHtmlRadioButton.Checked;
        }

        protected virtual bool IsRedirector()
        {
            return redirectionRadioButton.Checked;
        }

        protected virtual bool IsLegacyCassiniApp()
        {
            return cassiniRadioButton.Checked;
        }

        /// <summary>
        /// The application as the pages describe it.
        /// </summary>
        protected virtual WebAppConfigEntry GetAppConfigEntry()
        {
            WebAppConfigEntry app = new WebAppConfigEntry { ID = GetAppID() };
            app.ApplicationName = appPhysicalLocationCtrl.ApplicationName;
            app.ApplicationDescription = appPhysicalLocationCtrl.ApplicationDescription;
            app.PhysicalDirectory = appPhysicalLocationCtrl.PhysicalDirectory;
            app.DefaultDocument = appPhysicalLocationCtrl.DefaultDocument;
            app.ListenAddresses.AddRange(networkAddressCtrl.ListenAddresses);
            app.AuthenicationMode = authenticationCtrl.AuthenicationMode;
            app.BasicAndDigestRealm = authenticationCtrl.BasicAndDigestRealm;
            app.BasicAuthAgainstWindows = authenticationCtrl.BasicAuthAgainstWindows;
            app.CompressResponseIfPossible = miscAppSettingsCtrl.CompressResponse;
            // A static site always bypasses the application server, whatever the checkbox says.
            app.BypassAppServerForStaticContent = IsCgiApplication() || miscAppSettingsCtrl.BypassAppServerForStaticContent;
            app.ImpersonateWindowsIdentityForStaticContent = miscAppSettingsCtrl.ImpersonateWindowsIdentityForStaticContent;
            app.AllowDirectoryListing = miscAppSettingsCtrl.AllowDirectoryListing;
            app.RelativePingPath = miscAppSettingsCtrl.KeepLoadedUrl;
            // Dynamic extensions only matter when ASP.NET serves the site.
            if (!IsCgiApplication())
                app.DynamicExtensions.AddRange(miscAppSettingsCtrl.DynamicFileExtensions);
            app.ProhibitedFolders.AddRange(miscAppSettingsCtrl.ProhibitedFolders);
            return app;
        }

        /// <summary>
        /// The host the application goes to: the given one, the chosen existing one, or a new
        /// private or shared host (the same new host on every call).
        /// </summary>
        protected virtual HostProcessConfigEntry GetHostProcessConfig()
        {
            if (givenHost != null)
                return givenHost;
            int index = targetHostComboBox.SelectedIndex;
            if (index >= 0 && index < hosts.Count)
                return hosts[index];
            // Any index above hosts.Count means a new shared host. The private host takes the
            // application's name instead of the typed one.
            bool isPrivate = index == hosts.Count;
            string name = newHostNameTextBox.Text.Trim();
            if (isPrivate)
            {
                WebAppConfigEntry app = GetAppConfigEntry();
                name = app == null ? Resources.PrivateHostListItem : app.UIApplicationName;
            }
            // Index 0 of the CLR list is CLR 2 and anything else is CLR 4. newHostID is fixed per
            // wizard, so validation and Finish describe the same new host.
            return Metabase.NewHostEntry(newHostID, name, hostClrComboBox.SelectedIndex == 0 ? RuntimeVersion.v2 : RuntimeVersion.v4,
                force32BitCheckBox.Checked, (ProcessIdentity)identityComboBox.SelectedItem, isPrivate);
        }

        protected override void OnFinishPressed()
        {
            DefaultOnFinishPressed();
        }

        /// <summary>
        /// Shows the first page whose input is wrong; else registers the application, legacy
        /// Cassini application or redirection and closes the wizard, or reports why it could not.
        /// </summary>
        protected void DefaultOnFinishPressed()
        {
            // Only the pages currently in the tab control are validated, in tab order; the first
            // failing one is shown and Finish stops.
            foreach (TabPage page in tabControl.TabPages)
                if (!ValidatePage(page))
                {
                    ActivatePage(page);
                    return;
                }
            try
            {
                using (new WaitCursor())
                {
                    // The host-process kinds are tested first; a kind that needs no host is either
                    // a redirection or a legacy Cassini application.
                    if (RequiresHostProcess())
                        Metabase.RegisterInHost(GetHostProcessConfig(), GetAppConfigEntry());
                    else if (IsRedirector())
                        Metabase.RegisterRedirector(GetRedirectionConfigEntry());
                    else
                    {
                        WebAppConfigEntry app = GetAppConfigEntry();
                        // In Cassini mode, version index 0 is ASP.NET 1.1.
                        Metabase.RegisterLegacyCassiniApp(app.ID, aspNetVersionComboBox.SelectedIndex == 0, app.ApplicationName,
                            networkAddressCtrl.GetCassinAppPort(), app.ApplicationDescription, app.PhysicalDirectory, app.DefaultDocument, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the wizard stays open with its input, because base.OnFinishPressed is
                // not reached.
                Utility.ShowErrorMsg("{0}\r\n\r\n{1}", Resources.AppRegistrationFailureMsg, ex.Message);
                return;
            }
            base.OnFinishPressed();
        }

        #endregion

        private RedirectionConfigEntry GetRedirectionConfigEntry()
        {
            RedirectionConfigEntry redirection = new RedirectionConfigEntry { ID = GetAppID() };
            redirection.ListenAddresses.AddRange(networkAddressCtrl.ListenAddresses);
            redirection.RedirectToUri = redirectionDestCtrl.RedirectionUrl;
            redirection.RedirectionCode = redirectionDestCtrl.RedirectionCode;
            redirection.RedirectAllToOne = redirectionDestCtrl.ReidrectAllToOne;
            return redirection;
        }

        /// <summary>
        /// The pages of the chosen kind; the kind and host pages only when the wizard chooses them.
        /// </summary>
        private TabPage[] GetPagesOfKind()
        {
            List<TabPage> pages = new List<TabPage>();
            if (givenHost == null)
                pages.Add(siteTypeTabPage);
            if (IsRedirector())
                pages.AddRange(new TabPage[] { networkLocationTabPage, redirDestinationTabPage });
            else
                pages.AddRange(new TabPage[] { physicalLocationPage, networkLocationTabPage });
            if (!IsRedirector() && !IsLegacyCassiniApp())
                pages.AddRange(new TabPage[] { authenticationPage, otherSettingsPage });
            // The host page appears only when the wizard itself must choose the host.
            if (RequiresHostProcess() && givenHost == null)
                pages.Add(hostProcessTabPage);
            return pages.ToArray();
        }

        protected override bool ValidatePage(TabPage page)
        {
            if (page == physicalLocationPage)
                return appPhysicalLocationCtrl.ValidateSettings();
            if (page == networkLocationTabPage)
                return networkAddressCtrl.ValidateSettings();
            if (page == redirDestinationTabPage)
                return redirectionDestCtrl.ValidateSettings();
            if (page == otherSettingsPage)
            {
                // Cleared first so a corrected ID drops the old message. The misc settings are
                // validated even when the ID fails, so both errors show at once.
                errorProvider.SetError(appIdTextBox, String.Empty);
                bool ok = miscAppSettingsCtrl.ValidateSettings();
                Guid id;
                if (!Guid.TryParse(appIdTextBox.Text.Trim(), out id))
                {
                    errorProvider.SetError(appIdTextBox, Resources.InvalidAppIdValidationMsg);
                    ok = false;
                }
                return ok;
            }
            if (page == hostProcessTabPage)
                return ValidateHostPage();
            return true;
        }

        private bool ValidateHostPage()
        {
            errorProvider.SetError(newHostNameTextBox, String.Empty);
            // The name box is enabled only for a new shared host; a private host is named after
            // the application.
            if (newHostNameTextBox.Enabled && newHostNameTextBox.Text.Trim().Length == 0)
            {
                errorProvider.SetError(newHostNameTextBox, Resources.NewHostNameBlankValidationMsg);
                return false;
            }
            HostProcessConfigEntry target = GetHostProcessConfig();
            // Compatibility is only checked when the user chose the kind; otherwise any host is
            // accepted. An incompatible host can still be confirmed.
            if (!tabControl.TabPages.Contains(siteTypeTabPage) || IsHostCompatible(target))
                return true;
            return MiscUIHelpers.Confirm(this, Resources.Hmm, Resources.TargetHostIncompatibleConfirmationQuestion,
                target.UIName, "is not", GetAppConfigEntry().UIApplicationName);
        }

        /// <summary>
        /// Whether the host can run the chosen kind: an ASP.NET application needs the CLR of its
        /// ASP.NET version; a static site the default identity, and no 32-bit host on a 64-bit OS.
        /// </summary>
        protected bool IsHostCompatible(HostProcessConfigEntry target)
        {
            if (IsCgiApplication())
                return target.Identity == ProcessIdentity.Default
                    && !(target.HostType.ToString().EndsWith("x86") && SystemUtilites.Is64BitOperatingSystem);
            return RuntimeOf(target.HostType) == (aspNetVersionComboBox.SelectedIndex == 0 ? RuntimeVersion.v2 : RuntimeVersion.v4);
        }

        private static RuntimeVersion? RuntimeOf(HostProcessClrAndBitness hostType)
        {
            // A CLR 1 host maps to null, which never equals v2 or v4, so no ASP.NET version is
            // compatible with it.
            if (hostType == HostProcessClrAndBitness.A_ClrV1_x86)
                return null;
            // Relies on enum order: members up to C_ClrV2_x86 run CLR 2 and all later ones CLR 4.
            return hostType <= HostProcessClrAndBitness.C_ClrV2_x86 ? RuntimeVersion.v2 : RuntimeVersion.v4;
        }

        /// <summary>
        /// Without a kind page (a derived wizard that only makes a host), a new host is the choice.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Index hosts.Count + 1 is the new shared host item.
            if (givenHost == null && !tabControl.TabPages.Contains(siteTypeTabPage))
                targetHostComboBox.SelectedIndex = hosts.Count + 1;
        }

        private void SiteTypeChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being checked;
            // only the checked one is handled, so the work runs once.
            if (!((RadioButton)sender).Checked)
                return;
            aspNetVersionComboBox.Items.Clear();
            if (IsLegacyCassiniApp())
                aspNetVersionComboBox.Items.AddRange(new object[] { "ASP.NET 1.1", "ASP.NET 2.0 / 3.5" });
            else if (aspNetRadioButton.Checked)
                aspNetVersionComboBox.Items.AddRange(new object[] { "ASP.NET 2.0 / 3.5", "ASP.NET 4" });
            // Static sites and redirections have no version list, so the combo stays empty and
            // disabled.
            aspNetVersionComboBox.Enabled = aspNetVersionComboBox.Items.Count > 0;
            if (aspNetVersionComboBox.Enabled)
                aspNetVersionComboBox.SelectedIndex = 1;
            networkAddressCtrl.SetLegacyCassiniMode(IsLegacyCassiniApp());
            miscAppSettingsCtrl.SetIsApplication(!IsCgiApplication());
            if (IsCgiApplication())
                miscAppSettingsCtrl.BypassAppServerForStaticContent = true;
            ShowPages(GetPagesOfKind());
        }

        private void aspNetVersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (aspNetRadioButton.Checked)
                hostClrComboBox.SelectedIndex = aspNetVersionComboBox.SelectedIndex;
        }

        private void targetHostComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The group applies to the private and new shared items; only a new shared host takes
            // a typed name.
            newHostGroupBox.Enabled = targetHostComboBox.SelectedIndex >= hosts.Count;
            newHostNameTextBox.Enabled = targetHostComboBox.SelectedIndex > hosts.Count;
            errorProvider.SetError(newHostNameTextBox, String.Empty);
        }

        private void appPhysicalLocationCtrl_FolderChanged(object sender, EventArgs e)
        {
            string folder = appPhysicalLocationCtrl.PhysicalDirectory;
            // An empty folder is passed on as null.
            miscAppSettingsCtrl.SetAppDirectory(folder.Length == 0 ? null : folder);
        }

        private void InitializeComponent()
        {
            this.siteTypeTabPage = new TabPage();
            this.physicalLocationPage = new TabPage();
            this.networkLocationTabPage = new TabPage();
            this.redirDestinationTabPage = new TabPage();
            this.authenticationPage = new TabPage();
            this.otherSettingsPage = new TabPage();
            this.hostProcessTabPage = new TabPage();
            this.siteTypeGroupBox = new GroupBox();
            this.aspNetRadioButton = new RadioButton();
            this.staticHtmlRadioButton = new RadioButton();
            this.redirectionRadioButton = new RadioButton();
            this.cassiniRadioButton = new RadioButton();
            this.aspNetVersionLabel = new Label();
            this.aspNetVersionComboBox = new ComboBox();
            this.appPhysicalLocationCtrl = new AppPhysicalLocationControl();
            this.networkAddressCtrl = new NetworkAddressControl();
            this.redirectionDestCtrl = new RedirectionDestCtrl();
            this.authenticationCtrl = new AuthenticationControl();
            this.miscAppSettingsCtrl = new MiscAppSettingsCtrl();
            this.appIdLabel = new Label();
            this.appIdTextBox = new TextBox();
            this.targetHostLabel = new Label();
            this.targetHostComboBox = new ComboBox();
            this.newHostGroupBox = new GroupBox();
            this.newHostNameLabel = new Label();
            this.newHostNameTextBox = new TextBox();
            this.hostClrLabel = new Label();
            this.hostClrComboBox = new ComboBox();
            this.force32BitCheckBox = new CheckBox();
            this.identityLabel = new Label();
            this.identityComboBox = new ComboBox();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pages
            // 
            TabPage[] pages = { siteTypeTabPage, physicalLocationPage, networkLocationTabPage, redirDestinationTabPage,
                authenticationPage, otherSettingsPage, hostProcessTabPage };
            string[] pageTexts = { "Site Type", "Physical Location", "Network Address", "Redirection Target",
                "Authentication", "Other Settings", "Host Process" };
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].Name = pageTexts[i];
                pages[i].Padding = new Padding(6);
                pages[i].Size = new Size(552, 274);
                pages[i].Text = pageTexts[i];
                pages[i].UseVisualStyleBackColor = true;
                this.tabControl.Controls.Add(pages[i]);
            }
            // 
            // siteTypeTabPage
            // 
            RadioButton[] radios = { aspNetRadioButton, staticHtmlRadioButton, redirectionRadioButton, cassiniRadioButton };
            string[] radioTexts = { "&ASP.NET web site or application", "&Static HTML web site (and CGI programs)",
                "&Redirection of requests to another URL", "&Legacy Cassini application" };
            for (int i = 0; i < radios.Length; i++)
            {
                radios[i].Location = new Point(16, 24 + i * 28);
                radios[i].Size = new Size(400, 22);
                radios[i].TabIndex = i;
                radios[i].Text = radioTexts[i];
                radios[i].CheckedChanged += new EventHandler(this.SiteTypeChanged);
                this.siteTypeGroupBox.Controls.Add(radios[i]);
            }
            this.siteTypeGroupBox.Location = new Point(9, 9);
            this.siteTypeGroupBox.Size = new Size(530, 140);
            this.siteTypeGroupBox.Text = "What do you want to register?";
            this.aspNetVersionLabel.AutoSize = true;
            this.aspNetVersionLabel.Location = new Point(9, 166);
            this.aspNetVersionLabel.Text = "ASP.NET &version:";
            this.aspNetVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.aspNetVersionComboBox.Location = new Point(130, 163);
            this.aspNetVersionComboBox.Size = new Size(200, 21);
            this.aspNetVersionComboBox.TabIndex = 5;
            this.aspNetVersionComboBox.SelectedIndexChanged += new EventHandler(this.aspNetVersionComboBox_SelectedIndexChanged);
            this.siteTypeTabPage.Controls.AddRange(new Control[] { siteTypeGroupBox, aspNetVersionLabel, aspNetVersionComboBox });
            // 
            // pages holding one control each
            // 
            this.physicalLocationPage.Controls.Add(this.appPhysicalLocationCtrl);
            this.networkLocationTabPage.Controls.Add(this.networkAddressCtrl);
            this.redirDestinationTabPage.Controls.Add(this.redirectionDestCtrl);
            this.authenticationPage.Controls.Add(this.authenticationCtrl);
            this.appPhysicalLocationCtrl.Location = new Point(6, 6);
            this.appPhysicalLocationCtrl.Size = new Size(530, 200);
            this.appPhysicalLocationCtrl.FolderChanged += new EventHandler(this.appPhysicalLocationCtrl_FolderChanged);
            this.networkAddressCtrl.Location = new Point(6, 6);
            this.networkAddressCtrl.Size = new Size(430, 200);
            this.redirectionDestCtrl.Location = new Point(6, 6);
            this.authenticationCtrl.Location = new Point(6, 6);
            // 
            // otherSettingsPage
            // 
            this.miscAppSettingsCtrl.Location = new Point(6, 6);
            this.appIdLabel.AutoSize = true;
            this.appIdLabel.Location = new Point(9, 228);
            this.appIdLabel.Text = "Application &ID:";
            this.appIdTextBox.Location = new Point(110, 225);
            this.appIdTextBox.Size = new Size(280, 20);
            this.appIdTextBox.TabIndex = 2;
            this.otherSettingsPage.Controls.AddRange(new Control[] { miscAppSettingsCtrl, appIdLabel, appIdTextBox });
            // 
            // hostProcessTabPage
            // 
            this.targetHostLabel.AutoSize = true;
            this.targetHostLabel.Location = new Point(9, 15);
            this.targetHostLabel.Text = "Run it in &host process:";
            this.targetHostComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.targetHostComboBox.Location = new Point(140, 12);
            this.targetHostComboBox.Size = new Size(300, 21);
            this.targetHostComboBox.TabIndex = 1;
            this.targetHostComboBox.SelectedIndexChanged += new EventHandler(this.targetHostComboBox_SelectedIndexChanged);
            Label[] labels = { newHostNameLabel, hostClrLabel, identityLabel };
            Control[] fields = { newHostNameTextBox, hostClrComboBox, identityComboBox };
            string[] labelTexts = { "&Name:", "&CLR version:", "&Identity:" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12, 27 + i * 30);
                labels[i].Text = labelTexts[i];
                fields[i].Location = new Point(110, 24 + i * 30);
                fields[i].Size = new Size(250, 21);
                fields[i].TabIndex = i;
                this.newHostGroupBox.Controls.Add(labels[i]);
                this.newHostGroupBox.Controls.Add(fields[i]);
            }
            this.hostClrComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.hostClrComboBox.Items.AddRange(new object[] { "CLR 2 (ASP.NET 2.0 / 3.5)", "CLR 4 (ASP.NET 4)" });
            this.hostClrComboBox.SelectedIndex = 1;
            this.identityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.force32BitCheckBox.Location = new Point(110, 112);
            this.force32BitCheckBox.Size = new Size(300, 22);
            this.force32BitCheckBox.TabIndex = 3;
            this.force32BitCheckBox.Text = "Run as a &32-bit process on a 64-bit OS";
            this.newHostGroupBox.Controls.Add(this.force32BitCheckBox);
            this.newHostGroupBox.Location = new Point(9, 48);
            this.newHostGroupBox.Size = new Size(460, 145);
            this.newHostGroupBox.TabIndex = 2;
            this.newHostGroupBox.Text = "New host process";
            this.hostProcessTabPage.Controls.AddRange(new Control[] { targetHostLabel, targetHostComboBox, newHostGroupBox });
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            // 
            // AppRegWizard
            // 
            this.ClientSize = new Size(570, 345);
            this.Padding = new Padding(5, 4, 5, 0);
            this.Name = "AppRegWizard";
            this.Text = "Register New Web Site or Application";
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
