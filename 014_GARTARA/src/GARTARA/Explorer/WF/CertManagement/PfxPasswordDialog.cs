using System.Drawing;
using System.Windows.Forms;
using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
    /// <summary>The password, typed twice, that protects a certificate exported with its private key.</summary>
    public class PfxPasswordDialog : ModalDialog
    {
        private TextBox passwordTextBox;
        private TextBox confirmTextBox;

        public PfxPasswordDialog()
        {
            InitializeComponent();
            ValidateForm += delegate
            {
                // The error goes on the confirm box. Two empty boxes pass.
                if (passwordTextBox.Text != confirmTextBox.Text)
                    SetError(confirmTextBox, Properties.Resources.PasswordAttemptsMismatch);
            };
        }

        public string Password
        {
            // Returned untrimmed, since spaces belong to the password.
            get { return passwordTextBox.Text; }
        }

        private void InitializeComponent()
        {
            this.passwordTextBox = new TextBox { Location = new Point(150, 12), Size = new Size(230, 20), PasswordChar = '*', TabIndex = 1 };
            this.confirmTextBox = new TextBox { Location = new Point(150, 38), Size = new Size(230, 20), PasswordChar = '*', TabIndex = 3 };
            this.SuspendLayout();
            this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15), Text = "&Password:", TabIndex = 0 });
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 41), Text = "&Confirm password:", TabIndex = 2 });
            this.Controls.Add(this.confirmTextBox);
            this.ClientSize = new Size(397, 110);
            // Mono leaves the anchored buttons where the base dialog's size put them.
            this.m_OKButton.Top = this.m_cancelButton.Top = this.m_helpButton.Top = this.ClientSize.Height - 36;
            this.Name = "PfxPasswordDialog";
            this.Text = "Private Key Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
