/*
 * Asks which kind of certificate to create. The inherited OK, Cancel and Help buttons are hidden,
 * and each of the two choice buttons closes the dialog with OK through Finish, recording the
 * choice in createSelfSignedCert.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
	public class NewCertTypeSelectorDialog : ModalDialog
	{
		/// <summary>
		/// Stays false unless the self-signed button closed the dialog.
		/// </summary>
		public bool createSelfSignedCert = false;
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private Button selfSignedButton;
		private Button realCertButton;

		public NewCertTypeSelectorDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The flag is set before DialogResult becomes OK, so it already holds the choice when the
		/// modal call returns.
		/// </summary>
		private void Finish(bool createSelfSigned)
		{
			createSelfSignedCert = createSelfSigned;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void selfSignedButton_Click(object sender, EventArgs e)
		{
			Finish(true);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewCertTypeSelectorDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.realCertButton = new System.Windows.Forms.Button();
			this.selfSignedButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_OKButton
			// 
			this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_OKButton.Location = new System.Drawing.Point(61, 147);
			this.m_OKButton.TabIndex = 1;
			this.m_OKButton.Visible = false;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_cancelButton.Location = new System.Drawing.Point(140, 147);
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Visible = false;
			// 
			// m_helpButton
			// 
			this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_helpButton.Location = new System.Drawing.Point(218, 147);
			this.m_helpButton.TabIndex = 3;
			this.m_helpButton.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.realCertButton);
			this.groupBox1.Controls.Add(this.selfSignedButton);
			this.groupBox1.Location = new System.Drawing.Point(13, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(275, 146);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Please select type of digital certificate to create";
			// 
			// realCertButton
			// 
			this.realCertButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.m_helpProvider.SetHelpString(this.realCertButton, "Create production-quality certificate using multi-step process involving generati" +
					"ng certificate request and having it signed by a public Certification Authority");
			this.realCertButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.realCertButton.Location = new System.Drawing.Point(13, 80);
			this.realCertButton.Name = "realCertButton";
			this.m_helpProvider.SetShowHelp(this.realCertButton, true);
			this.realCertButton.Size = new System.Drawing.Size(250, 49);
			this.realCertButton.TabIndex = 3;
			this.realCertButton.Text = "&Start the process of obtaining\r\nreal production-grade certificate";
			this.toolTip.SetToolTip(this.realCertButton, "Create production-quality certificate\r\nusing multi-step process involving\r\ngenera" +
					"ting certificate request\r\nand having it signed by\r\na public Certification Autho" +
					"rity");
			this.realCertButton.UseVisualStyleBackColor = true;
			this.realCertButton.Click += new System.EventHandler(this.realCertButton_Click);
			// 
			// selfSignedButton
			// 
			this.selfSignedButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.m_helpProvider.SetHelpString(this.selfSignedButton, resources.GetString("selfSignedButton.HelpString"));
			this.selfSignedButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.selfSignedButton.Location = new System.Drawing.Point(13, 25);
			this.selfSignedButton.Name = "selfSignedButton";
			this.m_helpProvider.SetShowHelp(this.selfSignedButton, true);
			this.selfSignedButton.Size = new System.Drawing.Size(250, 49);
			this.selfSignedButton.TabIndex = 2;
			this.selfSignedButton.Text = "Create self-signed &test certificate";
			this.toolTip.SetToolTip(this.selfSignedButton, "Quick-create untrusted\r\nself-signed certificate for testing SSL");
			this.selfSignedButton.UseVisualStyleBackColor = true;
			this.selfSignedButton.Click += new System.EventHandler(this.selfSignedButton_Click);
			// 
			// NewCertTypeSelectorDialog
			// 
			this.ClientSize = new System.Drawing.Size(300, 171);
			this.Controls.Add(this.groupBox1);
			this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.Name = "NewCertTypeSelectorDialog";
			this.m_helpProvider.SetShowHelp(this, true);
			this.Text = "New Certificate Type";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.m_OKButton, 0);
			this.Controls.SetChildIndex(this.m_cancelButton, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void realCertButton_Click(object sender, EventArgs e)
		{
            Finish(false);
		}

	}
}
