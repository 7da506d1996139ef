using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// The check boxes of an application's misc settings; MiscAppSettingsCtrl adds the ping URL,
    /// dynamic extensions and prohibited folders.
    /// </summary>
    public class MiscAppSettingsControl : UserControl
    {
        private IContainer components;
        protected ErrorProvider errorProvider;
        protected ToolTip toolTip;
        protected HelpProvider helpProvider;
        protected GroupBox miscSettingsGroupBox;
        protected CheckBox compressionCheckBox;
        protected CheckBox staticContentNoAspNetcheckBox;
        protected CheckBox impersonateWinUserForStaticContentCheckBox;
        protected CheckBox directoryBrowsingCheckBox;

        public MiscAppSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether compression may be offered at all; when not, its box is off and disabled.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowResponseCompression
        {
            // This reads the box's Enabled state, which is true for a new box, matching the
            // default value of true.
            get { return compressionCheckBox.Enabled; }
            set
            {
                compressionCheckBox.Enabled = value;
                // Disallowing compression also clears the box, so CompressResponse reads false.
                // Setting CompressResponse to true afterwards still checks the disabled box, so
                // set this property after CompressResponse.
                if (!value)
                    compressionCheckBox.Checked = false;
            }
        }

        [Browsable(false)]
        public bool CompressResponse
        {
            get { return compressionCheckBox.Checked; }
            set { compressionCheckBox.Checked = value; }
        }

        [Browsable(false)]
        public bool BypassAppServerForStaticContent
        {
            get { return staticContentNoAspNetcheckBox.Checked; }
            set { staticContentNoAspNetcheckBox.Checked = value; }
        }

        [Browsable(false)]
        public bool ImpersonateWindowsIdentityForStaticContent
        {
            get { return impersonateWinUserForStaticContentCheckBox.Checked; }
            set { impersonateWinUserForStaticContentCheckBox.Checked = value; }
        }

        [Browsable(false)]
        public bool AllowDirectoryListing
        {
            get { return directoryBrowsingCheckBox.Checked; }
            set { directoryBrowsingCheckBox.Checked = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.errorProvider = new ErrorProvider(this.components);
            this.toolTip = new ToolTip(this.components);
            this.helpProvider = new HelpProvider();
            this.miscSettingsGroupBox = new GroupBox();
            this.compressionCheckBox = new CheckBox();
            this.staticContentNoAspNetcheckBox = new CheckBox();
            this.impersonateWinUserForStaticContentCheckBox = new CheckBox();
            this.directoryBrowsingCheckBox = new CheckBox();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.miscSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.errorProvider.ContainerControl = this;
            this.compressionCheckBox.Location = new Point(8, 16);
            this.compressionCheckBox.Size = new Size(168, 20);
            this.compressionCheckBox.TabIndex = 0;
            this.compressionCheckBox.Text = "Allow response &compression";
            this.staticContentNoAspNetcheckBox.Location = new Point(8, 38);
            this.staticContentNoAspNetcheckBox.Size = new Size(168, 30);
            this.staticContentNoAspNetcheckBox.TabIndex = 1;
            this.staticContentNoAspNetcheckBox.Text = "S&tatic content bypasses\r\nthe application server";
            this.impersonateWinUserForStaticContentCheckBox.Location = new Point(8, 70);
            this.impersonateWinUserForStaticContentCheckBox.Size = new Size(168, 30);
            this.impersonateWinUserForStaticContentCheckBox.TabIndex = 2;
            this.impersonateWinUserForStaticContentCheckBox.Text = "Impersonate client user\r\nfor static content";
            this.directoryBrowsingCheckBox.Location = new Point(8, 104);
            this.directoryBrowsingCheckBox.Size = new Size(168, 20);
            this.directoryBrowsingCheckBox.TabIndex = 3;
            this.directoryBrowsingCheckBox.Text = "Allow &directory browsing";
            this.miscSettingsGroupBox.Controls.Add(this.compressionCheckBox);
            this.miscSettingsGroupBox.Controls.Add(this.staticContentNoAspNetcheckBox);
            this.miscSettingsGroupBox.Controls.Add(this.impersonateWinUserForStaticContentCheckBox);
            this.miscSettingsGroupBox.Controls.Add(this.directoryBrowsingCheckBox);
            this.miscSettingsGroupBox.Location = new Point(0, 0);
            this.miscSettingsGroupBox.Size = new Size(181, 133);
            this.miscSettingsGroupBox.TabIndex = 0;
            this.miscSettingsGroupBox.TabStop = false;
            this.miscSettingsGroupBox.Text = "Misc. settings";
            this.Controls.Add(this.miscSettingsGroupBox);
            this.Name = "MiscAppSettingsControl";
            this.Size = new Size(434, 211);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.miscSettingsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
