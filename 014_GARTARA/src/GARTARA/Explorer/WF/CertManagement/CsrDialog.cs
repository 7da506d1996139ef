using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
    /// <summary>
    /// The subject (distinguished name) of a certificate request, its key size and whether its
    /// private key may be exported.
    /// </summary>
    public class CsrDialog : ModalDialog
    {
        private static readonly string[] attributeNames = { "CN", "OU", "O", "L", "S", "C" };
        private static readonly string[] attributeLabels = { "&Common name (host):", "Organizational &unit:", "&Organization:", "&Locality (city):", "&State or province:", "Co&untry (2 letters):" };
        /// <summary>
        /// Units of 1024 bits. The default, index 1, is 2048 bits.
        /// </summary>
        private static readonly ushort[] keySizesKB = { 1, 2, 4, 8, 16 };
        /// <summary>
        /// Parallel to attributeNames and attributeLabels, so index 0 is always the common name.
        /// </summary>
        private readonly TextBox[] attributeTextBoxes = new TextBox[attributeNames.Length];
        private ComboBox keySizeComboBox;
        private CheckBox exportableCheckBox;

        public CsrDialog()
        {
            InitializeComponent();
            ValidateForm += delegate
            {
                // Only the common name is required; the other attributes may stay blank.
                if (attributeTextBoxes[0].Text.Trim().Length == 0)
                    SetError(attributeTextBoxes[0], Properties.Resources.CNMissingValidationMsg);
            };
        }

        /// <summary>"CN=host, OU=…, O=…" of the attributes filled in.</summary>
        public string DN
        {
            get
            {
                var dn = new StringBuilder();
                for (int i = 0; i < attributeNames.Length; i++)
                {
                    string value = attributeTextBoxes[i].Text.Trim();
                    if (value.Length == 0)
                        continue;
                    // Blank attributes are skipped, so no empty "OU=" parts appear.
                    if (dn.Length > 0)
                        dn.Append(", ");
                    // A value containing a comma, equals sign or quote is quoted, with its quotes
                    // doubled: a"b,c becomes "a""b,c".
                    dn.AppendFormat("{0}={1}", attributeNames[i], value.IndexOfAny(new[] { ',', '=', '"' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value);
                }
                return dn.ToString();
            }
        }

        public TextBox CommonNameTextBox
        {
            get { return attributeTextBoxes[0]; }
        }

        public ushort KeySizeKB
        {
            get { return keySizesKB[keySizeComboBox.SelectedIndex]; }
            // value must be one of keySizesKB. Any other value clears the selection, and the
            // getter then indexes with -1.
            set { keySizeComboBox.SelectedIndex = Array.IndexOf(keySizesKB, value); }
        }

        public bool ExportablePrivateKey
        {
            get { return exportableCheckBox.Checked; }
            set { exportableCheckBox.Checked = value; }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < attributeNames.Length; i++)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + i * 26), Text = attributeLabels[i], TabIndex = 2 * i });
                attributeTextBoxes[i] = new TextBox { Location = new Point(150, 12 + i * 26), Size = new Size(230, 20), TabIndex = 2 * i + 1, Name = attributeNames[i] };
                this.Controls.Add(attributeTextBoxes[i]);
            }
            int y = 12 + attributeNames.Length * 26;
            this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, y + 3), Text = "&Key size:", TabIndex = 20 });
            this.keySizeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, y), Size = new Size(100, 21), TabIndex = 21 };
            foreach (ushort kb in keySizesKB)
                this.keySizeComboBox.Items.Add(string.Format("{0} bits", kb * 1024));
            this.keySizeComboBox.SelectedIndex = 1;
            this.exportableCheckBox = new CheckBox { AutoSize = true, Location = new Point(150, y + 28), Text = "Make private key &exportable (less secure)", TabIndex = 22 };
            this.Controls.Add(this.keySizeComboBox);
            this.Controls.Add(this.exportableCheckBox);
            this.m_OKButton.TabIndex = 23;
            this.m_cancelButton.TabIndex = 24;
            this.m_helpButton.TabIndex = 25;
            this.ClientSize = new Size(397, y + 95);
            // Mono leaves the anchored buttons where the base dialog's size put them.
            this.m_OKButton.Top = this.m_cancelButton.Top = this.m_helpButton.Top = this.ClientSize.Height - 36;
            this.Name = "CsrDialog";
            this.Text = "Certificate Signing Request (CSR)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
