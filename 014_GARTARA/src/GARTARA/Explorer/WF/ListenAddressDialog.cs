using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GARTARA.Configuration;
using GARTARA.Framework;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// This dialog is used to specify listen address: host address and port number.
    /// </summary>
    public class ListenAddressDialog : Form
    {
        private Label portLabel;
        private TextBox portTextBox;
        private Button findFreePortButton;
        private GroupBox hostGroupBox;
        private Button okButton;
        private RadioButton hostOrIpAddressRadioButton;
        private RadioButton anyPlusRadioButton;
        private RadioButton anyStartRadioButton;
        private Button cancelButton;
        private ErrorProvider errorProvider;
        private ToolTip toolTip;
        internal HostComboBox hostComboBox;

        /// <summary>
        /// Set only from the constructor; when true, the getter ignores the host controls.
        /// </summary>
        private bool isLegacyCassini = false;
        /// <summary>
        /// Constructor
        /// </summary>
        public ListenAddressDialog(bool legacyCassiniMode)
        {
            InitializeComponent();

            this.isLegacyCassini = legacyCassiniMode;

            if (legacyCassiniMode)
                SetLegacyCassiniMode();
        }
        private void SetLegacyCassiniMode()
        {
            this.isLegacyCassini = true;
            // Both the group box and each control inside it are disabled, so none of the host
            // choices can be changed.
            this.hostGroupBox.Enabled = !this.isLegacyCassini;
            if (this.isLegacyCassini)
                foreach (Control control in hostGroupBox.Controls)
                    control.Enabled = false;
        }

        /// <summary>
        /// Gets/sets ListenAddress
        /// </summary>
        public ListenAddress ListenAddress
        {
            get
            {
                if (this.isLegacyCassini)
                    return new ListenAddress(String.Format("http://*:{0}/", this.Port ));

                return new ListenAddress(String.Format("http://{0}:{1}/", this.hostComboBox.CommonNameSlashHost ,this.Port ));
            }
            set
            {
                string hostNameSlash ;
                // GetUri returns the parsed URI and passes the host part out separately; that host
                // part chooses the radio button below.
                Uri uri =  value.GetUri(out hostNameSlash);
                this.hostComboBox.CommonNameSlashHost = hostNameSlash;
                this.portTextBox.Text = uri.Port.ToString();
                // Setting Checked runs UpdateControls through CheckedChanged only when the
                // button's state changes; OnLoad runs it again for the case where the right button
                // was already checked.
                switch(hostNameSlash)
                {
                    case "+":
                        this.anyPlusRadioButton.Checked = true;
                        return;

                    case "*":
                        this.anyStartRadioButton.Checked = true;
                        break;

                    default:
                        this.hostOrIpAddressRadioButton.Checked = true;
                        break;
                }
            }
        }
        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // A blank port, as when ListenAddress was never set, is filled with a free TCP port
            // before the controls are synced.
            if (this.portTextBox.Text.Trim().Length == 0)
                SetFreePort();

            UpdateControls();

            base.OnLoad (e);
        }

        /// <summary>
        /// Gets port number specified by user
        /// </summary>
        public int Port
        {
            get
            {
                // Int32.Parse throws on non-numeric text, so this is read only after
                // ValidateSettings has accepted the port.
                return Int32.Parse(portTextBox.Text.Trim());
            }
        }
        private void SetFreePort()
        {
            int nextFreePort = SystemUtilites.FindFreeTcpPort();
            portTextBox.Text = nextFreePort.ToString();
        }
       
        /// <summary>
        /// Wildcard choices write "+" or "*" into the combo and lock it. The specific-host choice
        /// unlocks it and clears a leftover wildcard so it is not submitted as a host name, which
        /// makes validation require a typed host.
        /// </summary>
        private void UpdateControls()
        {
            if (anyPlusRadioButton.Checked)
            {
                hostComboBox.CommonNameSlashHost = "+";
                hostComboBox.Enabled = false;
            }
            else if (anyStartRadioButton.Checked)
            {
                hostComboBox.CommonNameSlashHost = "*";
                hostComboBox.Enabled = false;
            }
            else
            {
                hostComboBox.Enabled = true;
                hostComboBox.Focus();
                if (hostComboBox.CommonNameSlashHost == "*" || hostComboBox.CommonNameSlashHost == "+")
                {
                    hostComboBox.CommonNameSlashHost = string.Empty;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!ValidateSettings())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Cancel();
        }
        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Losing activation, for example when another window is clicked, closes the dialog as
        /// cancelled and discards the edits.
        /// </summary>
        private void ListenAddressDialog_Deactivate(object sender, EventArgs e)
        {
            Cancel();
        }

        private void findFreePortButton_Click(object sender, EventArgs e)
        {
            SetFreePort();
        }

        /// <summary>
        /// hasError is true when an error was found; the method returns its
        /// negation. Checks run port, then empty host, then full address parse, and only the first
        /// failure is flagged. Clearing both errors first stops stale marks from remaining.
        /// </summary>
        private bool ValidateSettings()
        {
            this.errorProvider.SetError(this.portTextBox, null);
            this.errorProvider.SetError(this.hostComboBox, null);

            bool hasError = false;
            UInt32 value;
            // The port must be a whole number from 1 to 65535.
            if (!UInt32.TryParse(this.portTextBox.Text.Trim(), out value) || value == 0 || value > UInt16.MaxValue)
            {
                // For example "0", "65536" and "80a" are rejected while "65535" passes; the box's
                // MaxLength of 5 caps the typed length.
                hasError = true;
                this.errorProvider.SetError(this.portTextBox, GARTARA.Explorer.WF.Properties.Resources.InvalidPortValidationMsg);
            }
            else if (this.hostComboBox.CommonNameSlashHost.Trim().Length == 0)
            {
                hasError = true;
                this.errorProvider.SetError(this.hostComboBox, GARTARA.Explorer.WF.Properties.Resources.MissingHostOrIpValidationMsg);
            }
            else
            {
                try
                {
                    // Reads the same property the caller gets after OK, so validation covers
                    // exactly the string that will be returned.
                    ListenAddress la = ListenAddress;
                    // will throw if it deems invalid
                    string hostNameSlash;
                    la.GetUri(out hostNameSlash);
                }
                catch
                {
                    hasError = true;
                    this.errorProvider.SetError(this.hostComboBox, GARTARA.Explorer.WF.Properties.Resources.InvalidHostOrIpValidationMsg);
                }
            }

            return !hasError;
        }

        private void anyStartRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void anyPlusRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        private void hostOrIpAddressRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        #region Windows Form Designer generated code

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListenAddressDialog));
            this.portLabel = new System.Windows.Forms.Label();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.findFreePortButton = new System.Windows.Forms.Button();
            this.hostGroupBox = new System.Windows.Forms.GroupBox();
            this.hostOrIpAddressRadioButton = new System.Windows.Forms.RadioButton();
            this.anyPlusRadioButton = new System.Windows.Forms.RadioButton();
            this.anyStartRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.hostComboBox = new GARTARA.Explorer.WF.HostComboBox();
            this.hostGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(9, 9);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(29, 13);
            this.portLabel.TabIndex = 0;
            this.portLabel.Text = "&Port:";
            // 
            // portTextBox
            // 
            this.portTextBox.Location = new System.Drawing.Point(39, 6);
            this.portTextBox.MaxLength = 5;
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.Size = new System.Drawing.Size(58, 20);
            this.portTextBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.portTextBox, "TCP port number");
            // 
            // findFreePortButton
            // 
            this.findFreePortButton.Location = new System.Drawing.Point(113, 4);
            this.findFreePortButton.Name = "findFreePortButton";
            this.findFreePortButton.Size = new System.Drawing.Size(87, 23);
            this.findFreePortButton.TabIndex = 2;
            this.findFreePortButton.Text = "Find &Free Port";
            this.toolTip.SetToolTip(this.findFreePortButton, "Click to find and assign free TCP port");
            this.findFreePortButton.UseVisualStyleBackColor = true;
            this.findFreePortButton.Click += new System.EventHandler(this.findFreePortButton_Click);
            // 
            // hostGroupBox
            // 
            this.hostGroupBox.Controls.Add(this.hostComboBox);
            this.hostGroupBox.Controls.Add(this.hostOrIpAddressRadioButton);
            this.hostGroupBox.Controls.Add(this.anyPlusRadioButton);
            this.hostGroupBox.Controls.Add(this.anyStartRadioButton);
            this.hostGroupBox.Location = new System.Drawing.Point(4, 33);
            this.hostGroupBox.Name = "hostGroupBox";
            this.hostGroupBox.Size = new System.Drawing.Size(207, 107);
            this.hostGroupBox.TabIndex = 3;
            this.hostGroupBox.TabStop = false;
            this.hostGroupBox.Text = "Host name or IP address";
            // 
            // hostOrIpAddressRadioButton
            // 
            this.hostOrIpAddressRadioButton.AutoSize = true;
            this.hostOrIpAddressRadioButton.Location = new System.Drawing.Point(17, 59);
            this.hostOrIpAddressRadioButton.Name = "hostOrIpAddressRadioButton";
            this.hostOrIpAddressRadioButton.Size = new System.Drawing.Size(180, 17);
            this.hostOrIpAddressRadioButton.TabIndex = 2;
            this.hostOrIpAddressRadioButton.Text = "&Specify host name or IP address:";
            this.hostOrIpAddressRadioButton.UseVisualStyleBackColor = true;
            this.hostOrIpAddressRadioButton.CheckedChanged += new System.EventHandler(this.hostOrIpAddressRadioButton_CheckedChanged);
            // 
            // anyPlusRadioButton
            // 
            this.anyPlusRadioButton.AutoSize = true;
            this.anyPlusRadioButton.Location = new System.Drawing.Point(17, 40);
            this.anyPlusRadioButton.Name = "anyPlusRadioButton";
            this.anyPlusRadioButton.Size = new System.Drawing.Size(165, 17);
            this.anyPlusRadioButton.TabIndex = 1;
            this.anyPlusRadioButton.Text = "A&ny (prohibit sub-applications)";
            this.toolTip.SetToolTip(this.anyPlusRadioButton, resources.GetString("anyPlusRadioButton.ToolTip"));
            this.anyPlusRadioButton.UseVisualStyleBackColor = true;
            this.anyPlusRadioButton.CheckedChanged += new System.EventHandler(this.anyPlusRadioButton_CheckedChanged);
            // 
            // anyStartRadioButton
            // 
            this.anyStartRadioButton.AutoSize = true;
            this.anyStartRadioButton.Checked = true;
            this.anyStartRadioButton.Location = new System.Drawing.Point(17, 21);
            this.anyStartRadioButton.Name = "anyStartRadioButton";
            this.anyStartRadioButton.Size = new System.Drawing.Size(155, 17);
            this.anyStartRadioButton.TabIndex = 0;
            this.anyStartRadioButton.TabStop = true;
            this.anyStartRadioButton.Text = "&Any (allow sub-applications)";
            this.toolTip.SetToolTip(this.anyStartRadioButton, resources.GetString("anyStartRadioButton.ToolTip"));
            this.anyStartRadioButton.UseVisualStyleBackColor = true;
            this.anyStartRadioButton.CheckedChanged += new System.EventHandler(this.anyStartRadioButton_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.okButton.Location = new System.Drawing.Point(42, 143);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(67, 24);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cancelButton.Location = new System.Drawing.Point(110, 143);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(67, 24);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // hostComboBox
            // 
            this.hostComboBox.CommonNameSlashHost = "";
            this.hostComboBox.FormattingEnabled = true;
            this.hostComboBox.Location = new System.Drawing.Point(17, 78);
            this.hostComboBox.Name = "hostComboBox";
            this.hostComboBox.Size = new System.Drawing.Size(173, 21);
            this.hostComboBox.TabIndex = 3;
            this.toolTip.SetToolTip(this.hostComboBox, "Enter site host name or IP address (IPv4 or IPv6)");
            // 
            // ListenAddressDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(218, 172);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.hostGroupBox);
            this.Controls.Add(this.findFreePortButton);
            this.Controls.Add(this.portTextBox);
            this.Controls.Add(this.portLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ListenAddressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.ListenAddressDialog_Deactivate);
            this.hostGroupBox.ResumeLayout(false);
            this.hostGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
