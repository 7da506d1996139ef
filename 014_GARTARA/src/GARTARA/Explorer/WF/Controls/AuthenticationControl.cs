using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// How clients authenticate to an application: the schemes allowed, the realm of Basic and
    /// Digest, and whether Basic is checked against Windows accounts.
    /// </summary>
    public class AuthenticationControl : UserControl
    {
        private GroupBox schemesGroupBox;
        private CheckBox anonymousCheckBox;
        private CheckBox basicCheckBox;
        private CheckBox digestCheckBox;
        private CheckBox ntlmCheckBox;
        private CheckBox negotiateCheckBox;
        private Label realmLabel;
        private TextBox realmTextBox;
        private CheckBox basicAgainstWindowsCheckBox;

        public AuthenticationControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public AuthenticationSchemes AuthenicationMode
        {
            get
            {
                AuthenticationSchemes mode = AuthenticationSchemes.None;
                if (anonymousCheckBox.Checked) mode |= AuthenticationSchemes.Anonymous;
                if (basicCheckBox.Checked) mode |= AuthenticationSchemes.Basic;
                if (digestCheckBox.Checked) mode |= AuthenticationSchemes.Digest;
                if (ntlmCheckBox.Checked) mode |= AuthenticationSchemes.Ntlm;
                if (negotiateCheckBox.Checked) mode |= AuthenticationSchemes.Negotiate;
                return mode;
            }
            set
            {
                anonymousCheckBox.Checked = (value & AuthenticationSchemes.Anonymous) != 0;
                basicCheckBox.Checked = (value & AuthenticationSchemes.Basic) != 0;
                digestCheckBox.Checked = (value & AuthenticationSchemes.Digest) != 0;
                ntlmCheckBox.Checked = (value & AuthenticationSchemes.Ntlm) != 0;
                negotiateCheckBox.Checked = (value & AuthenticationSchemes.Negotiate) != 0;
                // A set that leaves every box as it was raises no CheckedChanged, so the enabled
                // states are brought in line here as well.
                UpdateControls();
            }
        }

        [Browsable(false)]
        public string BasicAndDigestRealm
        {
            // A blank or whitespace-only realm reads as null, and any other text is trimmed, so "
            // corp " gives "corp".
            get { return realmTextBox.Text.Trim().Length == 0 ? null : realmTextBox.Text.Trim(); }
            set { realmTextBox.Text = value ?? String.Empty; }
        }

        [Browsable(false)]
        public bool BasicAuthAgainstWindows
        {
            get { return basicAgainstWindowsCheckBox.Checked; }
            set { basicAgainstWindowsCheckBox.Checked = value; }
        }

        private void UpdateControls()
        {
            // The realm applies only to Basic and Digest, and the Windows check only to Basic. A
            // disabled box still keeps its value, which the getters keep returning.
            realmTextBox.Enabled = basicCheckBox.Checked || digestCheckBox.Checked;
            basicAgainstWindowsCheckBox.Enabled = basicCheckBox.Checked;
        }

        private void InitializeComponent()
        {
            this.schemesGroupBox = new GroupBox();
            this.anonymousCheckBox = new CheckBox();
            this.basicCheckBox = new CheckBox();
            this.digestCheckBox = new CheckBox();
            this.ntlmCheckBox = new CheckBox();
            this.negotiateCheckBox = new CheckBox();
            this.realmLabel = new Label();
            this.realmTextBox = new TextBox();
            this.basicAgainstWindowsCheckBox = new CheckBox();
            this.SuspendLayout();
            CheckBox[] schemes = { anonymousCheckBox, basicCheckBox, digestCheckBox, ntlmCheckBox, negotiateCheckBox };
            string[] texts = { "&Anonymous", "&Basic", "&Digest", "&NTLM", "N&egotiate (Kerberos or NTLM)" };
            for (int i = 0; i < schemes.Length; i++)
            {
                schemes[i].Location = new Point(10, 18 + i * 22);
                schemes[i].Size = new Size(200, 20);
                schemes[i].TabIndex = i;
                schemes[i].Text = texts[i];
                schemes[i].CheckedChanged += delegate { UpdateControls(); };
                this.schemesGroupBox.Controls.Add(schemes[i]);
            }
            this.schemesGroupBox.Location = new Point(3, 3);
            this.schemesGroupBox.Size = new Size(220, 135);
            this.schemesGroupBox.Text = "Authentication schemes";
            this.realmLabel.AutoSize = true;
            this.realmLabel.Location = new Point(235, 21);
            this.realmLabel.Text = "Basic and Digest &realm:";
            this.realmTextBox.Location = new Point(238, 40);
            this.realmTextBox.Size = new Size(200, 20);
            this.realmTextBox.TabIndex = 6;
            this.basicAgainstWindowsCheckBox.Location = new Point(238, 70);
            this.basicAgainstWindowsCheckBox.Size = new Size(220, 34);
            this.basicAgainstWindowsCheckBox.TabIndex = 7;
            this.basicAgainstWindowsCheckBox.Text = "Check Basic credentials against\r\n&Windows user accounts";
            this.Controls.Add(this.schemesGroupBox);
            this.Controls.Add(this.realmLabel);
            this.Controls.Add(this.realmTextBox);
            this.Controls.Add(this.basicAgainstWindowsCheckBox);
            this.Name = "AuthenticationControl";
            this.Size = new Size(520, 190);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
