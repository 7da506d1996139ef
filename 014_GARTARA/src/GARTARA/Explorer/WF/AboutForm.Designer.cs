namespace GARTARA.Explorer.WF
{
	using System;
	using System.Windows.Forms;


	public class AboutForm : Form
	{
		private Button closeButton;
		private Label copyrightLabel;
		private LinkLabel linkLabel1;
		private LinkLabel linkLabel2;
		private LinkLabel linkLabel3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AboutForm() { InitializeComponent(); }

		private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var link = (LinkLabel) sender;
			var url = link.Tag as string;
			if (string.IsNullOrEmpty(url)) url = link.Text;
			Utility.StartProcess(url, null);
		}


		private void AboutForm_Load(object sender, EventArgs e)
		{
			var version = GARTARA.Configuration.MsiHelper.GetProductVersion(GARTARA.Configuration.MsiHelper.GetGartaraProductCode());
			if (version == null) version = GARTARA.Explorer.WF.Properties.Resources.HelpAboutVersionNA;
			copyrightLabel.Text = string.Format(
				copyrightLabel.Text, version, DateTime.Now.Year);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			closeButton = new Button();
			copyrightLabel = new Label();
			linkLabel1 = new LinkLabel();
			linkLabel2 = new LinkLabel();
			linkLabel3 = new LinkLabel();
			SuspendLayout();
			//
			// closeButton
			//
			closeButton.Anchor = AnchorStyles.Bottom;
			closeButton.CausesValidation = false;
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new System.Drawing.Point(139, 163);
			closeButton.Name = "closeButton";
			closeButton.Size = new System.Drawing.Size(75, 23);
			closeButton.TabIndex = 4;
			closeButton.Text = "&Close";
			closeButton.UseVisualStyleBackColor = true;

			copyrightLabel.Anchor = AnchorStyles.Top;
			copyrightLabel.AutoSize = true;
			copyrightLabel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			copyrightLabel.Location = new System.Drawing.Point(69, 13);
			copyrightLabel.Name = "copyrightLabel";
			copyrightLabel.Size = new System.Drawing.Size(206, 39);
			copyrightLabel.TabIndex = 0;
			copyrightLabel.Text = "ObnoRel Web Server Pro\r\nversion {0}\r\nCopyright © ObnoRel LLC 2006-{1}\r\n";
			copyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// linkLabel1
			//
			linkLabel1.Anchor = AnchorStyles.Top;
			linkLabel1.AutoSize = true;
			linkLabel1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			linkLabel1.Location = new System.Drawing.Point(120, 67);
			linkLabel1.Name = "linkLabel1";
			linkLabel1.Size = new System.Drawing.Size(110, 13);
			linkLabel1.TabIndex = 1;
			linkLabel1.TabStop = true;
			linkLabel1.Tag = "http://vendor.example/";
			linkLabel1.Text = "About ObnoRel LLC";
			linkLabel1.LinkClicked += LinkClicked;
			//
			// linkLabel2
			//
			linkLabel2.Anchor = AnchorStyles.Top;
			linkLabel2.AutoSize = true;
			linkLabel2.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			linkLabel2.Location = new System.Drawing.Point(106, 90);
			linkLabel2.Name = "linkLabel2";
			linkLabel2.Size = new System.Drawing.Size(138, 13);
			linkLabel2.TabIndex = 2;
			linkLabel2.TabStop = true;
			linkLabel2.Tag = "http://vendor.example/Products/";
			linkLabel2.Text = "About ObnoRel Products";
			linkLabel2.LinkClicked += LinkClicked;
			//
			// linkLabel3
			//
			linkLabel3.Anchor = AnchorStyles.Top;
			linkLabel3.AutoSize = true;
			linkLabel3.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			linkLabel3.Location = new System.Drawing.Point(127, 113);
			linkLabel3.Name = "linkLabel3";
			linkLabel3.Size = new System.Drawing.Size(97, 13);
			linkLabel3.TabIndex = 3;
			linkLabel3.TabStop = true;
			linkLabel3.Tag = "http://vendor.example/Support/";
			linkLabel3.Text = "ObnoRel Support";
			linkLabel3.LinkClicked += LinkClicked;
			//
			// AboutForm
			//
			AcceptButton = closeButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeButton;
			ClientSize = new System.Drawing.Size(352, 198);
			Controls.Add(linkLabel3);
			Controls.Add(linkLabel2);
			Controls.Add(linkLabel1);
			Controls.Add(copyrightLabel);
			Controls.Add(closeButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = @"About ObnoRel Web Server Pro";
			Load += AboutForm_Load;
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
