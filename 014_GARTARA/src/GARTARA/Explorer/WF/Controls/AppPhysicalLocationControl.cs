using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// Where an application lives: its name and description, its folder and default document.
    /// </summary>
    public class AppPhysicalLocationControl : UserControl
    {
        private IContainer components;
        private Label appNameLabel;
        private TextBox appNameTextBox;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private Label folderLabel;
        private TextBox folderTextBox;
        private Button browseButton;
        private Label defaultDocLabel;
        private TextBox defaultDocTextBox;
        private FolderBrowserDialog folderBrowserDialog;
        private ErrorProvider errorProvider;

        /// <summary>
        /// Raised when the folder text changes.
        /// </summary>
        public event EventHandler FolderChanged;

        public AppPhysicalLocationControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public string ApplicationName
        {
            get { return appNameTextBox.Text.Trim(); }
            // Null is stored as an empty string, so the getter never returns null.
            set { appNameTextBox.Text = value ?? String.Empty; }
        }

        [Browsable(false)]
        public string ApplicationDescription
        {
            get { return descriptionTextBox.Text.Trim(); }
            set { descriptionTextBox.Text = value ?? String.Empty; }
        }

        [Browsable(false)]
        public string PhysicalDirectory
        {
            get { return folderTextBox.Text.Trim(); }
            set { folderTextBox.Text = value ?? String.Empty; }
        }

        [Browsable(false)]
        public string DefaultDocument
        {
            // A blank default document yields null, unlike the other properties, which yield an
            // empty string.
            get { return defaultDocTextBox.Text.Trim().Length == 0 ? null : defaultDocTextBox.Text.Trim(); }
            set { defaultDocTextBox.Text = value ?? String.Empty; }
        }

        public void ClearErrors()
        {
            Utility.ClearErrors(this, errorProvider);
        }

        /// <summary>
        /// A name, and a folder that exists.
        /// </summary>
        public bool ValidateSettings()
        {
            // Clears errors from an earlier check, so a field that is now valid shows none.
            ClearErrors();
            bool ok = true;
            // Both checks always run, so a missing name and a bad folder are flagged together.
            if (ApplicationName.Length == 0)
            {
                ok = false;
                errorProvider.SetError(appNameTextBox, Resources.AppNameRequiredValidationMsg);
            }
            // An empty folder fails here too, since Directory.Exists is false for it.
            if (!Directory.Exists(PhysicalDirectory))
            {
                ok = false;
                errorProvider.SetError(folderTextBox, String.Format(Resources.AppDirDoesntExistValidationmsg, PhysicalDirectory));
            }
            return ok;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // The browser opens at the folder already typed.
            folderBrowserDialog.SelectedPath = PhysicalDirectory;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                PhysicalDirectory = folderBrowserDialog.SelectedPath;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns errorProvider, so disposing it frees the provider.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.appNameLabel = new Label();
            this.appNameTextBox = new TextBox();
            this.descriptionLabel = new Label();
            this.descriptionTextBox = new TextBox();
            this.folderLabel = new Label();
            this.folderTextBox = new TextBox();
            this.browseButton = new Button();
            this.defaultDocLabel = new Label();
            this.defaultDocTextBox = new TextBox();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.errorProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            AnchorStyles leftRight = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.appNameLabel.AutoSize = true;
            this.appNameLabel.Location = new Point(3, 9);
            this.appNameLabel.Text = "Application &name:";
            this.appNameTextBox.Anchor = leftRight;
            this.appNameTextBox.Location = new Point(120, 6);
            this.appNameTextBox.Size = new Size(290, 20);
            this.appNameTextBox.TabIndex = 1;
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new Point(3, 35);
            this.descriptionLabel.Text = "D&escription:";
            this.descriptionTextBox.Anchor = leftRight;
            this.descriptionTextBox.Location = new Point(120, 32);
            this.descriptionTextBox.Size = new Size(290, 20);
            this.descriptionTextBox.TabIndex = 3;
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new Point(3, 61);
            this.folderLabel.Text = "Application &folder:";
            this.folderTextBox.Anchor = leftRight;
            this.folderTextBox.Location = new Point(120, 58);
            this.folderTextBox.Size = new Size(290, 20);
            this.folderTextBox.TabIndex = 5;
            this.folderTextBox.TextChanged += delegate { if (FolderChanged != null) FolderChanged(this, EventArgs.Empty); };
            this.browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.browseButton.Location = new Point(420, 56);
            this.browseButton.Size = new Size(75, 23);
            this.browseButton.TabIndex = 6;
            this.browseButton.Text = "&Browse...";
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            this.defaultDocLabel.AutoSize = true;
            this.defaultDocLabel.Location = new Point(3, 87);
            this.defaultDocLabel.Text = "&Default document:";
            this.defaultDocTextBox.Location = new Point(120, 84);
            this.defaultDocTextBox.Size = new Size(180, 20);
            this.defaultDocTextBox.TabIndex = 8;
            this.folderBrowserDialog.Description = "Select the folder with the application's files";
            this.errorProvider.ContainerControl = this;
            this.Controls.AddRange(new Control[] { appNameLabel, appNameTextBox, descriptionLabel, descriptionTextBox,
                folderLabel, folderTextBox, browseButton, defaultDocLabel, defaultDocTextBox });
            this.Name = "AppPhysicalLocationControl";
            this.Size = new Size(520, 190);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
