/*
 * Edits a redirection entry, reusing the general application settings control. It drops the
 * physical-location, miscellaneous and authentication tabs, leaving the network-address tab and an
 * added redirection tab. Loading fills the network fields, then copies the target URI, status code
 * and all-to-one flag into the destination control. Saving validates the network settings first
 * and then the redirection settings, switching to the first tab that fails. Values are written
 * back only after both pass. Registration and removal go through Metabase.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObnoRel.Framework;
using ObnoRel.Framework.Windows;
using GARTARA.Configuration;
using GARTARA.Explorer;
using GARTARA.Explorer.WF.Controls;
using System.Security.Permissions;

namespace GARTARA.Explorer.WF
{
    public class RedirectionSettingsControl : ApplicationSettingsControl
    {
        System.Windows.Forms.TabPage redirSettingsTabPage;
        private RedirectionDestCtrl redirectionDestCtrl;
        private System.ComponentModel.IContainer components = null;

        public RedirectionSettingsControl()
        {
            InitializeComponent();

            appSettingsTabControl.TabPages.Remove(appPhysicalLocationTabPage);
            appSettingsTabControl.TabPages.Remove(miscSettingsTabPage);
            appSettingsTabControl.TabPages.Remove(authTabPage);
        }

        /// <summary>
        /// This is null when the listener is not a RedirectionConfigEntry; InitFormFields then
        /// loads only the network fields.
        /// </summary>
        protected RedirectionConfigEntry Redirector
        {
            get { return this.listener as RedirectionConfigEntry; }
        }

        protected override void InitFormFields()
        {
            // Clears old validation marks before the fields are reloaded, so stale errors do not
            // linger.
            ClearErrors();
            InitNetworkAddressFormFields();
            if (Redirector == null)
                return;

            // Redirection Settings
            InitRedirectionSettings();
        }

        private void InitRedirectionSettings()
        {
            if (Redirector == null)
                return;

            redirectionDestCtrl.RedirectionUrl = Redirector.RedirectToUri;
            redirectionDestCtrl.RedirectionCode = Redirector.RedirectionCode;
            redirectionDestCtrl.ReidrectAllToOne = Redirector.RedirectAllToOne;
        }

        protected override bool GetConfigFromForm()
        {
            // Both validations run before any value is collected, so a form that fails leaves the
            // config entry unchanged.
            if (!networkAddressCtrl.ValidateSettings())
            {
                this.appSettingsTabControl.SelectedTab = networkAddressTabPage;
                return false;
            }

            if (!redirectionDestCtrl.ValidateSettings())
            {
                this.appSettingsTabControl.SelectedTab = redirSettingsTabPage;
                return false;
            }

            CollectNetworkSettings();
            CollectRedirectionSettings();

            return true;
        }

        /// <summary>
        /// Writes the control's values straight into the listener entry that Redirector returns.
        /// </summary>
        private void CollectRedirectionSettings()
        {
            Redirector.RedirectToUri = redirectionDestCtrl.RedirectionUrl;
            Redirector.RedirectionCode = redirectionDestCtrl.RedirectionCode;
            Redirector.RedirectAllToOne = redirectionDestCtrl.ReidrectAllToOne;
        }

        protected override void RegisterTheApp(HostProcessConfigEntry hostEntry)
        {
            // The using block disposes the WaitCursor even if registration throws.
            using (new WaitCursor())
            {
                Metabase.RegisterRedirector(Redirector);
            }
        }

        protected override void UnregTheApp()
        {
            using (new WaitCursor())
            {
                // Unregistration needs only the listener's ID.
                Metabase.UnregisterRedirector(this.listener.ID);
            }
        }

        public override void ClearErrors()
        {
            base.ClearErrors();

            // The redirection control keeps its own error marks, which the base class does not
            // clear.
            redirectionDestCtrl.ClearErrors();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectionSettingsControl));
            this.redirSettingsTabPage = new System.Windows.Forms.TabPage();
            this.redirectionDestCtrl = new GARTARA.Explorer.WF.Controls.RedirectionDestCtrl();
            this.authTabPage.SuspendLayout();
            this.miscSettingsTabPage.SuspendLayout();
            this.appSettingsTabControl.SuspendLayout();
            this.networkAddressTabPage.SuspendLayout();
            this.appPhysicalLocationTabPage.SuspendLayout();
            this.redirSettingsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // authTabPage
            // 
            this.authTabPage.Size = new System.Drawing.Size(489, 217);
            // 
            // miscSettingsTabPage
            // 
            this.miscSettingsTabPage.Size = new System.Drawing.Size(489, 217);
            // 
            // moveToHostButton
            // 
            this.moveToHostButton.Location = new System.Drawing.Point(369, 38);
            this.toolTip.SetToolTip(this.moveToHostButton, "Move this application to another host process");
            this.moveToHostButton.Visible = false;
            // 
            // appSettingsTabControl
            // 
            this.appSettingsTabControl.Controls.Add(this.redirSettingsTabPage);
            this.appSettingsTabControl.Size = new System.Drawing.Size(576, 243);
            this.appSettingsTabControl.Controls.SetChildIndex(this.redirSettingsTabPage, 0);
            this.appSettingsTabControl.Controls.SetChildIndex(this.miscSettingsTabPage, 0);
            this.appSettingsTabControl.Controls.SetChildIndex(this.authTabPage, 0);
            this.appSettingsTabControl.Controls.SetChildIndex(this.networkAddressTabPage, 0);
            this.appSettingsTabControl.Controls.SetChildIndex(this.appPhysicalLocationTabPage, 0);
            // 
            // networkAddressTabPage
            // 
            this.networkAddressTabPage.Size = new System.Drawing.Size(489, 217);
            // 
            // appPhysicalLocationTabPage
            // 
            this.appPhysicalLocationTabPage.Size = new System.Drawing.Size(568, 217);
            // 
            // appPhysicalLocationCtrl
            // 
            this.appPhysicalLocationCtrl.Size = new System.Drawing.Size(562, 211);
            // 
            // networkAddressCtrl
            // 
            this.networkAddressCtrl.ListenAddresses = new GARTARA.Configuration.ListenAddress[0];
            this.networkAddressCtrl.Size = new System.Drawing.Size(483, 211);
            // 
            // miscAppSettingsCtrl
            // 
            this.miscAppSettingsCtrl.DynamicFileExtensions = new string[0];
            this.miscAppSettingsCtrl.ProhibitedFolders = ((System.Collections.Generic.ICollection<string>)(resources.GetObject("miscAppSettingsCtrl.ProhibitedFolders")));
            this.miscAppSettingsCtrl.Size = new System.Drawing.Size(489, 217);
            // 
            // unregAppButton
            // 
            this.unregAppButton.Location = new System.Drawing.Point(487, 38);
            this.unregAppButton.Text = "Delete\r\nredirection";
            this.toolTip.SetToolTip(this.unregAppButton, "Unregister this redirection");
            // 
            // saveButton
            // 
            this.toolTip.SetToolTip(this.saveButton, "Save changes in redirection configuration");
            // 
            // revertButton
            // 
            this.toolTip.SetToolTip(this.revertButton, "Reset form fields to currently saved redirection configuration data");
            // 
            // browseAppButton
            // 
            this.browseAppButton.Text = "&Browse\r\nRedirection";
            this.toolTip.SetToolTip(this.browseAppButton, "Run the redirection in default browser.\r\n(Hold SHIFT key to avoid showing menu\r\nan" +
                    "d browse to the first item in the URL list)");
            // 
            // titleLabel
            // 
            this.titleLabel.Size = new System.Drawing.Size(135, 17);
            this.titleLabel.Text = "Redirection Settings";
            // 
            // fileExplorerControl
            // 
            this.fileExplorerControl.Location = new System.Drawing.Point(0, 343);
            this.fileExplorerControl.Size = new System.Drawing.Size(576, 156);
            this.fileExplorerControl.Visible = false;
            // 
            // redirSettingsTabPage
            // 
            this.redirSettingsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.redirSettingsTabPage.Controls.Add(this.redirectionDestCtrl);
            this.redirSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.redirSettingsTabPage.Name = "redirSettingsTabPage";
            this.redirSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.redirSettingsTabPage.Size = new System.Drawing.Size(489, 217);
            this.redirSettingsTabPage.TabIndex = 4;
            this.redirSettingsTabPage.Text = "Redirection Settings";
            // 
            // redirectionDestCtrl
            // 
            this.redirectionDestCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redirectionDestCtrl.Location = new System.Drawing.Point(3, 3);
            this.redirectionDestCtrl.Name = "redirectionDestCtrl";
            this.redirectionDestCtrl.RedirectionCode = GARTARA.Configuration.RedirectCode.MovedPermanently301;
            this.redirectionDestCtrl.RedirectionUrl = null;
            this.redirectionDestCtrl.ReidrectAllToOne = false;
            this.redirectionDestCtrl.Size = new System.Drawing.Size(483, 211);
            this.redirectionDestCtrl.TabIndex = 0;
            // 
            // RedirectionSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RedirectionSettingsControl";
            this.Size = new System.Drawing.Size(579, 502);
            this.authTabPage.ResumeLayout(false);
            this.miscSettingsTabPage.ResumeLayout(false);
            this.appSettingsTabControl.ResumeLayout(false);
            this.networkAddressTabPage.ResumeLayout(false);
            this.appPhysicalLocationTabPage.ResumeLayout(false);
            this.redirSettingsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
