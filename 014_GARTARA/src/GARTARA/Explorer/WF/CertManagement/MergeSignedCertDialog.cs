/*
 * Collects a signed certificate as text, typed or pasted from the clipboard, and exposes it
 * through SignedCert. The inherited OK handling raises ValidateForm, and this dialog's handler
 * marks the text box when the text is blank or lacks the certificate header line, which keeps the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
	public class MergeSignedCertDialog : ModalDialog
	{
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.TextBox csrTextBox;
		private Label label1;
		private Button pasteFromClipboardButton;

		public MergeSignedCertDialog()
		{
			InitializeComponent();
		}

		public String SignedCert
		{
			get
			{
				return this.csrTextBox.Text;
			}
		}

		private void pasteFromClipboardButton_Click(object sender, EventArgs e)
		{
			string strPasteText = System.Windows.Forms.Clipboard.GetText();
			// Empty clipboard text leaves the box unchanged, and old error marks are cleared in
			// both cases.
			if (!String.IsNullOrEmpty(strPasteText))
				this.csrTextBox.Text = strPasteText;
			ClearAllErrors();
		}

		private void MergeSignedCertDialog_ValidateForm(object sender, EventArgs e)
		{
			const string CERT_PREFIX = "-----BEGIN CERTIFICATE-----\r\n";

			// Trimming the CR/LF leaves only the header marker, so the line ending after it does
			// not matter. The check runs on untrimmed text, so leading spaces make it fail.
			string strPrefix = CERT_PREFIX.Trim(new char[] { '\r', '\n' });
			if (SignedCert.Trim().Length == 0)
				SetError(csrTextBox, Properties.Resources.SignedCertMissingVaildationMsg);
			else if (!SignedCert.StartsWith(strPrefix))
			{
				string strMessage = String.Format(Properties.Resources.InvalidSignedCertPrefixValidationMsg, strPrefix);
				SetError(csrTextBox, strMessage);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeSignedCertDialog));
			this.csrTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
            this.pasteFromClipboardButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// m_OKButton
			// 
			this.m_OKButton.Location = new System.Drawing.Point(289, 317);
			this.m_OKButton.TabIndex = 3;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Location = new System.Drawing.Point(368, 317);
			this.m_cancelButton.TabIndex = 4;
			// 
			// m_helpButton
			// 
			this.m_helpButton.Location = new System.Drawing.Point(446, 317);
			this.m_helpButton.TabIndex = 5;
			// 
			// csrTextBox
			// 
			this.csrTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.csrTextBox.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.csrTextBox.Location = new System.Drawing.Point(12, 26);
			this.csrTextBox.Multiline = true;
			this.csrTextBox.Name = "csrTextBox";
			this.csrTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.csrTextBox.Size = new System.Drawing.Size(497, 270);
			this.csrTextBox.TabIndex = 1;
			this.csrTextBox.WordWrap = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(291, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Certificate &request to be sent to a Certification Authority (CA):";
            // 
            // pasteFromClipboardButton
            // 
            this.pasteFromClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pasteFromClipboardButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteFromClipboardButton.Image")));
            this.pasteFromClipboardButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pasteFromClipboardButton.Location = new System.Drawing.Point(12, 305);
            this.pasteFromClipboardButton.Name = "pasteFromClipboardButton";
            this.pasteFromClipboardButton.Size = new System.Drawing.Size(92, 42);
            this.pasteFromClipboardButton.TabIndex = 2;
            this.pasteFromClipboardButton.Text = "&Paste from\r\nClipboard";
            this.pasteFromClipboardButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pasteFromClipboardButton.UseVisualStyleBackColor = true;
            this.pasteFromClipboardButton.Click += new System.EventHandler(this.pasteFromClipboardButton_Click);
			// 
			// MergeSignedCertDialog
			// 
			this.ClientSize = new System.Drawing.Size(533, 353);
            this.Controls.Add(this.pasteFromClipboardButton);
			this.Controls.Add(this.csrTextBox);
			this.Controls.Add(this.label1);
			this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.Name = "MergeSignedCertDialog";
			this.m_helpProvider.SetShowHelp(this, true);
			this.Text = "Merge Signed Certificate";
			this.ValidateForm += new System.EventHandler(this.MergeSignedCertDialog_ValidateForm);
			this.Controls.SetChildIndex(this.m_OKButton, 0);
			this.Controls.SetChildIndex(this.m_cancelButton, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.csrTextBox, 0);
            this.Controls.SetChildIndex(this.pasteFromClipboardButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
