namespace GARTARA.Explorer.WF.Controls
{
    partial class RedirectionDestCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectionDestCtrl));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.label1 = new System.Windows.Forms.Label();
            this.redirToUrlTextBox = new System.Windows.Forms.TextBox();
            this.redirHttpCodeGroupBox = new System.Windows.Forms.GroupBox();
            this.redirTempCodeRadioButton = new System.Windows.Forms.RadioButton();
            this.redirFoundCodeRadioButton = new System.Windows.Forms.RadioButton();
            this.redirPermCodeRadioButton = new System.Windows.Forms.RadioButton();
            this.redirAllToOneCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.redirHttpCodeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Redirect to &URL:";
            // 
            // redirToUrlTextBox
            // 
            this.redirToUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.redirToUrlTextBox.Location = new System.Drawing.Point(17, 34);
            this.redirToUrlTextBox.Name = "redirToUrlTextBox";
            this.redirToUrlTextBox.Size = new System.Drawing.Size(359, 20);
            this.redirToUrlTextBox.TabIndex = 1;
            // 
            // redirHttpCodeGroupBox
            // 
            this.redirHttpCodeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.redirHttpCodeGroupBox.Controls.Add(this.redirTempCodeRadioButton);
            this.redirHttpCodeGroupBox.Controls.Add(this.redirFoundCodeRadioButton);
            this.redirHttpCodeGroupBox.Controls.Add(this.redirPermCodeRadioButton);
            this.redirHttpCodeGroupBox.Location = new System.Drawing.Point(17, 91);
            this.redirHttpCodeGroupBox.Name = "redirHttpCodeGroupBox";
            this.redirHttpCodeGroupBox.Size = new System.Drawing.Size(359, 99);
            this.redirHttpCodeGroupBox.TabIndex = 3;
            this.redirHttpCodeGroupBox.TabStop = false;
            this.redirHttpCodeGroupBox.Text = "Redirection HTTP Code";
            // 
            // redirTempCodeRadioButton
            // 
            this.redirTempCodeRadioButton.AutoSize = true;
            this.redirTempCodeRadioButton.Location = new System.Drawing.Point(27, 69);
            this.redirTempCodeRadioButton.Name = "redirTempCodeRadioButton";
            this.redirTempCodeRadioButton.Size = new System.Drawing.Size(102, 17);
            this.redirTempCodeRadioButton.TabIndex = 2;
            this.redirTempCodeRadioButton.Tag = "307";
            this.redirTempCodeRadioButton.Text = "&Temporary (307)";
            this.redirTempCodeRadioButton.UseVisualStyleBackColor = true;
            // 
            // redirFoundCodeRadioButton
            // 
            this.redirFoundCodeRadioButton.AutoSize = true;
            this.redirFoundCodeRadioButton.Location = new System.Drawing.Point(27, 46);
            this.redirFoundCodeRadioButton.Name = "redirFoundCodeRadioButton";
            this.redirFoundCodeRadioButton.Size = new System.Drawing.Size(82, 17);
            this.redirFoundCodeRadioButton.TabIndex = 1;
            this.redirFoundCodeRadioButton.Tag = "302";
            this.redirFoundCodeRadioButton.Text = "&Found (302)";
            this.redirFoundCodeRadioButton.UseVisualStyleBackColor = true;
            // 
            // redirPermCodeRadioButton
            // 
            this.redirPermCodeRadioButton.AutoSize = true;
            this.redirPermCodeRadioButton.Checked = true;
            this.redirPermCodeRadioButton.Location = new System.Drawing.Point(27, 23);
            this.redirPermCodeRadioButton.Name = "redirPermCodeRadioButton";
            this.redirPermCodeRadioButton.Size = new System.Drawing.Size(103, 17);
            this.redirPermCodeRadioButton.TabIndex = 0;
            this.redirPermCodeRadioButton.TabStop = true;
            this.redirPermCodeRadioButton.Tag = "301";
            this.redirPermCodeRadioButton.Text = "&Permanent (301)";
            this.redirPermCodeRadioButton.UseVisualStyleBackColor = true;
            // 
            // redirAllToOneCheckBox
            // 
            this.redirAllToOneCheckBox.AutoSize = true;
            this.redirAllToOneCheckBox.Location = new System.Drawing.Point(17, 61);
            this.redirAllToOneCheckBox.Name = "redirAllToOneCheckBox";
            this.redirAllToOneCheckBox.Size = new System.Drawing.Size(228, 17);
            this.redirAllToOneCheckBox.TabIndex = 2;
            this.redirAllToOneCheckBox.Text = "Redirect all source URLs to the &one above";
            this.redirAllToOneCheckBox.UseVisualStyleBackColor = true;
            // 
            // RedirectionDestCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.redirAllToOneCheckBox);
            this.Controls.Add(this.redirHttpCodeGroupBox);
            this.Controls.Add(this.redirToUrlTextBox);
            this.Controls.Add(this.label1);
            this.Name = "RedirectionDestCtrl";
            this.Size = new System.Drawing.Size(399, 205);
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.redirHttpCodeGroupBox.ResumeLayout(false);
            this.redirHttpCodeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox redirToUrlTextBox;
        private System.Windows.Forms.GroupBox redirHttpCodeGroupBox;
        private System.Windows.Forms.RadioButton redirPermCodeRadioButton;
        private System.Windows.Forms.RadioButton redirFoundCodeRadioButton;
        private System.Windows.Forms.RadioButton redirTempCodeRadioButton;
        private System.Windows.Forms.CheckBox redirAllToOneCheckBox;
    }
}
