/*
 * Shows a certificate signing request read-only and lets the user copy it to the clipboard or
 * write it to a chosen file; either success sets Saved. Closing returns OK when Saved is true;
 * otherwise it asks for confirmation and returns Cancel. The close button is enabled only while
 * the request text is non-empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;

using GARTARA.WinUICommons;

namespace GARTARA.Explorer.WF.Controls
{
	/// <summary>
	/// Lets the user save or copy a certificate signing request.
	/// </summary>
	public class PersistCsrDialog : ObnoRel.Framework.WinForms.ModalDialog
	{
		private Label label1;
		public TextBox csrTextBox;
		private Button copToClipboardButton;
		private Button saveCsrToFaileButton;
		private SaveFileDialog saveCsrFileDialog;
		private Button closeButton;
		private LinkLabel freeCertLinkLabel;
		/// <summary>
		/// Set true by a successful copy or file write; the close handler reads it to pick the
		/// dialog result.
		/// </summary>
		private bool saved;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PersistCsrDialog(string csr)
		{
			Saved = false;

			InitializeComponent();
			// Must come after InitializeComponent, because the setter writes to csrTextBox, which
			// is created there.
			CSR = csr;
			UpdateCloseButton();
		}

		public string CSR
		{
			get { return csrTextBox.Text; }
			set { 
				csrTextBox.Text = value; 
				UpdateCloseButton();
			}
		}

		private void UpdateCloseButton()
		{
			// An empty request leaves Close disabled, since there is nothing to keep.
			closeButton.Enabled = (CSR.Length > 0);
		}

		private void copToClipboardButton_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(CSR);
			Saved = true;
			MessageBox.Show(this, Properties.Resources.CopiedCsrToClipboardMsg, Properties.Resources.DoneMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
		}

		public bool Saved { get => saved; set => saved = value; }

		private void saveCsrToFaileButton_Click(object sender, System.EventArgs e)
		{
			// Cancelling writes nothing and leaves Saved unchanged.
			if (saveCsrFileDialog.ShowDialog(this) == DialogResult.Cancel)
				return;
			try {
				using (StreamWriter sw = new StreamWriter(saveCsrFileDialog.FileName)) { 
					sw.Write(CSR);
				}
				// Reached only after the writer is disposed, so an exception while writing or
				// flushing goes to the catch and leaves Saved unchanged.
				Saved = true;
				string msg = String.Format(Properties.Resources.SavedCsrToFileMsg, saveCsrFileDialog.FileName);
				MessageBox.Show(this, msg, Properties.Resources.DoneMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
			}
			catch (Exception ex) { 
				string msg = String.Format(Properties.Resources.FiledToSaveCsrErrorMsg, saveCsrFileDialog.FileName, ex.Message);
				MessageBox.Show(this, msg, Properties.Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}

		protected bool AreYouSure(string format, params object[] args) {
			return MiscUIHelpers.AreYouSure(this, format, args);
		}

		protected bool Confirm(string title, string format, params object[] args) {
			return MiscUIHelpers.Confirm(this, title, format, args);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			if (Saved)
				DialogResult = DialogResult.OK;
			else {
				// Declining the warning returns before DialogResult is set, so the dialog stays
				// open.
				if (!AreYouSure(Properties.Resources.UnsavedCsrWarning))
					return;
				DialogResult = DialogResult.Cancel;
			}
			Close();
		}

		private void NavigateToHyperlinkTag(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel ll = (LinkLabel) sender;
			// The link target comes from the label's Tag, which InitializeComponent sets.
			string link = (string)ll.Tag;
			Utility.StartProcess(link, null);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersistCsrDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.csrTextBox = new System.Windows.Forms.TextBox();
            this.copToClipboardButton = new System.Windows.Forms.Button();
            this.saveCsrToFaileButton = new System.Windows.Forms.Button();
            this.saveCsrFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.closeButton = new System.Windows.Forms.Button();
            this.freeCertLinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(279, 306);
            this.m_OKButton.TabIndex = 5;
            this.m_OKButton.Visible = false;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Location = new System.Drawing.Point(279, 317);
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Visible = false;
            // 
            // m_helpButton
            // 
            this.m_helpButton.Location = new System.Drawing.Point(360, 316);
            this.m_helpButton.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(291, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Certificate &request to be sent to a Certification Authority (CA):";
            // 
            // csrTextBox
            // 
            this.csrTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csrTextBox.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csrTextBox.Location = new System.Drawing.Point(13, 30);
            this.csrTextBox.Multiline = true;
            this.csrTextBox.Name = "csrTextBox";
            this.csrTextBox.ReadOnly = true;
            this.csrTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.csrTextBox.Size = new System.Drawing.Size(498, 270);
            this.csrTextBox.TabIndex = 1;
            this.csrTextBox.WordWrap = false;
            // 
            // copToClipboardButton
            // 
            this.copToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.copToClipboardButton.Image = ((System.Drawing.Image)(resources.GetObject("copToClipboardButton.Image")));
            this.copToClipboardButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.copToClipboardButton.Location = new System.Drawing.Point(13, 305);
            this.copToClipboardButton.Name = "copToClipboardButton";
            this.copToClipboardButton.Size = new System.Drawing.Size(86, 42);
            this.copToClipboardButton.TabIndex = 2;
            this.copToClipboardButton.Text = "&Copy to\r\nClipboard";
            this.copToClipboardButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.copToClipboardButton.UseVisualStyleBackColor = true;
            this.copToClipboardButton.Click += new System.EventHandler(this.copToClipboardButton_Click);
            // 
            // saveCsrToFaileButton
            // 
            this.saveCsrToFaileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveCsrToFaileButton.Image = global::GARTARA.Explorer.WF.Properties.Resources.Save;
            this.saveCsrToFaileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveCsrToFaileButton.Location = new System.Drawing.Point(99, 305);
            this.saveCsrToFaileButton.Name = "saveCsrToFaileButton";
            this.saveCsrToFaileButton.Size = new System.Drawing.Size(71, 42);
            this.saveCsrToFaileButton.TabIndex = 3;
            this.saveCsrToFaileButton.Text = "&Save\r\nto File";
            this.saveCsrToFaileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.saveCsrToFaileButton.UseVisualStyleBackColor = true;
            this.saveCsrToFaileButton.Click += new System.EventHandler(this.saveCsrToFaileButton_Click);
            // 
            // saveCsrFileDialog
            // 
            this.saveCsrFileDialog.DefaultExt = "*.csr.txt";
            this.saveCsrFileDialog.Filter = "CSR Text File (*.csr.txt)|*.csr.txt|All Files (*.*)|*.*";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(436, 316);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 8;
            this.closeButton.Text = "C&lose";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // freeCertLinkLabel
            // 
            this.freeCertLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.freeCertLinkLabel.AutoSize = true;
            this.freeCertLinkLabel.Location = new System.Drawing.Point(176, 313);
            this.freeCertLinkLabel.Name = "freeCertLinkLabel";
            this.freeCertLinkLabel.Size = new System.Drawing.Size(108, 26);
            this.freeCertLinkLabel.TabIndex = 4;
            this.freeCertLinkLabel.TabStop = true;
            this.freeCertLinkLabel.Tag = "http://vendor.example/link.aspx?629D7B2E-33F0-4294-B580-EB9E4D5E528F";
            this.freeCertLinkLabel.Text = "Get truly free, real\r\nSSL server certificate";
            this.toolTip.SetToolTip(this.freeCertLinkLabel, "Click to get info on where and how\r\nto get non-trial, real, free SSL certificate");
            this.freeCertLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NavigateToHyperlinkTag);
            // 
            // PersistCsrDialog
            // 
            this.ClientSize = new System.Drawing.Size(523, 352);
            this.Controls.Add(this.freeCertLinkLabel);
            this.Controls.Add(this.copToClipboardButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.csrTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.saveCsrToFaileButton);
            this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Name = "PersistCsrDialog";
            this.m_helpProvider.SetShowHelp(this, true);
            this.Text = "Save Certificate Signing Request (CSR)";
            this.Controls.SetChildIndex(this.saveCsrToFaileButton, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_cancelButton, 0);
            this.Controls.SetChildIndex(this.csrTextBox, 0);
            this.Controls.SetChildIndex(this.closeButton, 0);
            this.Controls.SetChildIndex(this.m_OKButton, 0);
            this.Controls.SetChildIndex(this.copToClipboardButton, 0);
            this.Controls.SetChildIndex(this.freeCertLinkLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
