namespace GARTARA.Explorer.WF.CertManagement
{
	partial class SslEndpoingDialog
	{
	    private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SslEndpoingDialog));
            this.certGroupBox = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.selectCertButton = new System.Windows.Forms.Button();
            this.viewCertButton = new System.Windows.Forms.Button();
            this.publicKeyHashTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.certHashTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.expiresOnTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.issuedByTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.issuedToTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.clientCertCheckBox = new System.Windows.Forms.CheckBox();
            this.endpointGroupBox = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.ipAddressComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.findFreePortButton = new System.Windows.Forms.Button();
            this.portNumberTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.certGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.endpointGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(127, 205);
            // 
            // cancelButton
            // 
            this.m_cancelButton.Location = new System.Drawing.Point(206, 205);
            // 
            // helpButton
            // 
            this.m_helpButton.Location = new System.Drawing.Point(284, 205);
            // 
            // certGroupBox
            // 
            this.certGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certGroupBox.Controls.Add(this.pictureBox1);
            this.certGroupBox.Controls.Add(this.selectCertButton);
            this.certGroupBox.Controls.Add(this.viewCertButton);
            this.certGroupBox.Controls.Add(this.publicKeyHashTextBox);
            this.certGroupBox.Controls.Add(this.label5);
            this.certGroupBox.Controls.Add(this.certHashTextBox);
            this.certGroupBox.Controls.Add(this.label4);
            this.certGroupBox.Controls.Add(this.expiresOnTextBox);
            this.certGroupBox.Controls.Add(this.label3);
            this.certGroupBox.Controls.Add(this.issuedByTextBox);
            this.certGroupBox.Controls.Add(this.label2);
            this.certGroupBox.Controls.Add(this.issuedToTextBox);
            this.certGroupBox.Controls.Add(this.label1);
            this.certGroupBox.Location = new System.Drawing.Point(13, 40);
            this.certGroupBox.Name = "certGroupBox";
            this.certGroupBox.Size = new System.Drawing.Size(346, 122);
            this.certGroupBox.TabIndex = 3;
            this.certGroupBox.TabStop = false;
            this.certGroupBox.Text = "Server Certificate";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // selectCertButton
            // 
            this.selectCertButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectCertButton.CausesValidation = false;
            this.selectCertButton.Location = new System.Drawing.Point(215, 90);
            this.selectCertButton.Name = "selectCertButton";
            this.selectCertButton.Size = new System.Drawing.Size(104, 23);
            this.selectCertButton.TabIndex = 11;
            this.selectCertButton.Text = "&Select Certificate...";
            this.toolTip.SetToolTip(this.selectCertButton, "Click to select another certificate");
            this.selectCertButton.UseVisualStyleBackColor = true;
            this.selectCertButton.Click += new System.EventHandler(this.selectCertButton_Click);
            // 
            // viewCertButton
            // 
            this.viewCertButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.viewCertButton.CausesValidation = false;
            this.viewCertButton.Location = new System.Drawing.Point(113, 90);
            this.viewCertButton.Name = "viewCertButton";
            this.viewCertButton.Size = new System.Drawing.Size(101, 23);
            this.viewCertButton.TabIndex = 10;
            this.viewCertButton.Text = "&View Certificate...";
            this.toolTip.SetToolTip(this.viewCertButton, "Click to show certificate details");
            this.viewCertButton.UseVisualStyleBackColor = true;
            this.viewCertButton.Click += new System.EventHandler(this.viewCertButton_Click);
            // 
            // publicKeyHashTextBox
            // 
            this.publicKeyHashTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.publicKeyHashTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.publicKeyHashTextBox.Location = new System.Drawing.Point(113, 111);
            this.publicKeyHashTextBox.Name = "publicKeyHashTextBox";
            this.publicKeyHashTextBox.ReadOnly = true;
            this.publicKeyHashTextBox.Size = new System.Drawing.Size(227, 13);
            this.publicKeyHashTextBox.TabIndex = 9;
            this.toolTip.SetToolTip(this.publicKeyHashTextBox, "Public key hash (does not change when cert is renewed)");
            this.publicKeyHashTextBox.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(51, 112);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "&Key Hash:";
            this.label5.Visible = false;
            // 
            // certHashTextBox
            // 
            this.certHashTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certHashTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.certHashTextBox.Location = new System.Drawing.Point(113, 89);
            this.certHashTextBox.Name = "certHashTextBox";
            this.certHashTextBox.ReadOnly = true;
            this.certHashTextBox.Size = new System.Drawing.Size(227, 13);
            this.certHashTextBox.TabIndex = 7;
            this.toolTip.SetToolTip(this.certHashTextBox, "Certificate hash (changes when cert is renewed)");
            this.certHashTextBox.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(43, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "&Thumbprint:";
            this.label4.Visible = false;
            // 
            // expiresOnTextBox
            // 
            this.expiresOnTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expiresOnTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.expiresOnTextBox.Location = new System.Drawing.Point(113, 67);
            this.expiresOnTextBox.Name = "expiresOnTextBox";
            this.expiresOnTextBox.ReadOnly = true;
            this.expiresOnTextBox.Size = new System.Drawing.Size(227, 13);
            this.expiresOnTextBox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(63, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "E&xpires:";
            // 
            // issuedByTextBox
            // 
            this.issuedByTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.issuedByTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.issuedByTextBox.Location = new System.Drawing.Point(113, 45);
            this.issuedByTextBox.Name = "issuedByTextBox";
            this.issuedByTextBox.ReadOnly = true;
            this.issuedByTextBox.Size = new System.Drawing.Size(227, 13);
            this.issuedByTextBox.TabIndex = 3;
            this.toolTip.SetToolTip(this.issuedByTextBox, "Name of the Certificate Authority that signed this certificate");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Issued &by:";
            // 
            // issuedToTextBox
            // 
            this.issuedToTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.issuedToTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.issuedToTextBox.Location = new System.Drawing.Point(113, 23);
            this.issuedToTextBox.Name = "issuedToTextBox";
            this.issuedToTextBox.ReadOnly = true;
            this.issuedToTextBox.Size = new System.Drawing.Size(227, 13);
            this.issuedToTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Issued &for:";
            // 
            // clientCertCheckBox
            // 
            this.clientCertCheckBox.AutoSize = true;
            this.clientCertCheckBox.Location = new System.Drawing.Point(26, 170);
            this.clientCertCheckBox.Name = "clientCertCheckBox";
            this.clientCertCheckBox.Size = new System.Drawing.Size(144, 17);
            this.clientCertCheckBox.TabIndex = 4;
            this.clientCertCheckBox.Text = "Accept &Client Certificates";
            this.toolTip.SetToolTip(this.clientCertCheckBox, "When checked, client browser\r\nwill prompt users to select \r\na certificate if there" +
                    " is one");
            this.clientCertCheckBox.UseVisualStyleBackColor = true;
            // 
            // endpointGroupBox
            // 
            this.endpointGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.endpointGroupBox.Controls.Add(this.pictureBox2);
            this.endpointGroupBox.Controls.Add(this.ipAddressComboBox);
            this.endpointGroupBox.Controls.Add(this.label6);
            this.endpointGroupBox.Location = new System.Drawing.Point(13, 183);
            this.endpointGroupBox.Name = "endpointGroupBox";
            this.endpointGroupBox.Size = new System.Drawing.Size(346, 90);
            this.endpointGroupBox.TabIndex = 5;
            this.endpointGroupBox.TabStop = false;
            this.endpointGroupBox.Text = "Server Certificate Address Settings";
            this.endpointGroupBox.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(13, 34);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            // 
            // ipAddressComboBox
            // 
            this.ipAddressComboBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ipAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ipAddressComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.ipAddressComboBox.FormattingEnabled = true;
            this.ipAddressComboBox.Items.AddRange(new object[] {
            "(All)",
            "127.0.0.1\tLoopback",
            "[::1]\tLoopback"});
            this.ipAddressComboBox.Location = new System.Drawing.Point(54, 45);
            this.ipAddressComboBox.Name = "ipAddressComboBox";
            this.ipAddressComboBox.Size = new System.Drawing.Size(286, 23);
            this.ipAddressComboBox.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(51, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(243, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "IP &Address Associated With the Certificate Above:";
            // 
            // findFreePortButton
            // 
            this.findFreePortButton.CausesValidation = false;
            this.findFreePortButton.Location = new System.Drawing.Point(208, 12);
            this.findFreePortButton.Name = "findFreePortButton";
            this.findFreePortButton.Size = new System.Drawing.Size(98, 23);
            this.findFreePortButton.TabIndex = 2;
            this.findFreePortButton.Text = "Find &Free Port";
            this.toolTip.SetToolTip(this.findFreePortButton, "Find unused TCP/IP port");
            this.findFreePortButton.UseVisualStyleBackColor = true;
            this.findFreePortButton.Click += new System.EventHandler(this.findFreePortButton_Click);
            // 
            // portNumberTextBox
            // 
            this.portNumberTextBox.Location = new System.Drawing.Point(126, 14);
            this.portNumberTextBox.MaxLength = 5;
            this.portNumberTextBox.Name = "portNumberTextBox";
            this.portNumberTextBox.Size = new System.Drawing.Size(65, 20);
            this.portNumberTextBox.TabIndex = 1;
            this.portNumberTextBox.Text = "443";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "TCP/IP &Port for SSL:";
            // 
            // SslEndpoingDialog
            // 
            this.ClientSize = new System.Drawing.Size(371, 234);
            this.Controls.Add(this.endpointGroupBox);
            this.Controls.Add(this.findFreePortButton);
            this.Controls.Add(this.certGroupBox);
            this.Controls.Add(this.portNumberTextBox);
            this.Controls.Add(this.clientCertCheckBox);
            this.Controls.Add(this.label7);
            this.m_helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Name = "SslEndpoingDialog";
            this.m_helpProvider.SetShowHelp(this, true);
            this.Text = "SSL/TLS Endpoint Settings";
            this.ValidateForm += new System.EventHandler(this.SslEndpoingDialog_ValidateForm);
            this.Load += new System.EventHandler(this.SslEndpoingDialog_Load);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.clientCertCheckBox, 0);
            this.Controls.SetChildIndex(this.portNumberTextBox, 0);
            this.Controls.SetChildIndex(this.certGroupBox, 0);
            this.Controls.SetChildIndex(this.findFreePortButton, 0);
            this.Controls.SetChildIndex(this.endpointGroupBox, 0);
            this.Controls.SetChildIndex(this.m_OKButton, 0);
            this.Controls.SetChildIndex(this.m_cancelButton, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.certGroupBox.ResumeLayout(false);
            this.certGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.endpointGroupBox.ResumeLayout(false);
            this.endpointGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }

		#endregion
	}
}
