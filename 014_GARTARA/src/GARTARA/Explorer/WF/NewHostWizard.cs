/*
 * Builds a wizard that creates a host process for a web application chosen beforehand. The
 * constructor removes the site-type, location, redirection, authentication and other-settings
 * pages, so only the host-process steps are left. The overrides give the base wizard fixed
 * answers: a host process is required, and the application is treated as neither CGI, redirector
 * nor legacy. Callers must set Application before the wizard is shown. When Finish is pressed, the
 * host process configuration is captured into HostEntry before the default finish handling runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARTARA.Configuration;

namespace GARTARA.Explorer.WF
{
    public class NewHostWizard : AppRegWizard
    {
        private WebAppConfigEntry application = null;
        private System.ComponentModel.IContainer components = null;
        private HostProcessConfigEntry hostEntry = null;

        public NewHostWizard()
        {
            InitializeComponent();

            // GetNaPages is virtual, so a derived wizard can change which pages are dropped. The
            // removal must come after InitializeComponent so the pages are already in the tab
            // control.
            TabPage[] pages = GetNaPages();

            for (int i = 0; i < pages.Length; i++)
                tabControl.TabPages.Remove(pages[i]);
        }

        [System.ComponentModel.Browsable(false)]
        public WebAppConfigEntry Application
        {
            get
            {
                return application;
            }
            set
            {
                application = value;
            }
        }

        protected virtual TabPage[] GetNaPages()
        {
            return new TabPage[] {
                siteTypeTabPage,
                physicalLocationPage,
                networkLocationTabPage,
                redirDestinationTabPage,
                authenticationPage,
                otherSettingsPage,
            };
        }

        protected override bool RequiresHostProcess()
        {
            return true;
        }

        protected override Guid GetAppID()
        {
            // Throwing here, rather than returning Guid.Empty, makes a wizard shown without an
            // Application fail at once instead of working with an empty ID.
            if (this.Application == null)
                throw new Exception("Application needs to be set before showing the wizard.");

            return Application.ID;
        }

        protected override bool IsCgiApplication()
        {
            return false;
        }

        protected override WebAppConfigEntry GetAppConfigEntry()
        {
            return Application;
        }

        protected override bool IsRedirector()
        {
            return false;
        }

        protected override bool IsLegacyCassiniApp()
        {
            return false;
        }

        protected override void OnFinishPressed()
        {
            // HostEntry is filled before the default finish handling, so it holds the result
            // afterwards. It stays null if Finish is never pressed.
            this.hostEntry = GetHostProcessConfig();
            DefaultOnFinishPressed();
        }

        [System.ComponentModel.Browsable(false)]
        public HostProcessConfigEntry HostEntry
        {
            get
            {
                return hostEntry;
            }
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
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // NewHostWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 333);
            this.Name = "NewHostWizard";
            this.Text = "Create New Host Process";
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
