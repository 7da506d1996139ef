/*
 * Imports a PFX/P12 certificate with its private key into the MY store, either the local machine's
 * or the current user's. The first page takes the file path and whether the key is exportable. A
 * second page for the key password stays hidden until an import attempt rejects the password.
 * Pressing Finish runs ImportCert, which validates the path and tries the import with the current
 * password. It then lets the wizard close, switches to the password page with an error mark, or
 * shows a message box, and the result is left in importedCert.
 */
using System;
using System.Text;
using GARTARA.WinUICommons;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    public class ImportCertWizard : TabWizard
    {
        private System.Windows.Forms.TabPage certFilePathAndPKeyPersistenceTabPage;
        protected System.Windows.Forms.OpenFileDialog importCertFileDialog;
        private System.Windows.Forms.Button pfxBrowsePathButton;
        private System.Windows.Forms.TextBox certPathTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox privateKetSecurityGroupBox;
        private System.Windows.Forms.RadioButton nonExportablePKeyRadioButton;
        private System.Windows.Forms.RadioButton exportablePKeyRadioButton;
        private System.Windows.Forms.TabPage pkeyPasswordTabPage;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label label2;
        private bool autoStart = true;

        /// <summary>
        /// The store that AttemptCertImport imports into: the local machine's or the current user's.
        /// </summary>
        bool location_TrueLocalMachine_FalseCurrentUser = true;

        /// <summary>
        /// Assigned by AttemptCertImport before its private-key check, so it can be non-null even
        /// when that check then fails the import.
        /// </summary>
        public X509Certificate2 importedCert = null;

        public ImportCertWizard(bool location_TrueLocalMachine_FalseCurrentUser, bool autoStart)
        {
            this.autoStart = autoStart;
            this.location_TrueLocalMachine_FalseCurrentUser = location_TrueLocalMachine_FalseCurrentUser;
            InitializeComponent();
            // The password page starts hidden at run time; ImportCert reveals it only after an
            // attempt rejects the password.
            if (!DesignMode)
                this.pkeyPasswordTabPage.Hide();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.autoStart)
            {
                // Cleared before the dialog opens, so the automatic browse happens on the first
                // show only.
                this.autoStart = false;
                ShowImportFileDialog();
                this.certPathTextBox.Focus();
            }
        }

        private void ShowImportFileDialog(Object sender, EventArgs e)
        {
            ShowImportFileDialog();
        }

        public void ShowImportFileDialog()
        {
            // Seeds the dialog with the typed path; if the user cancels, the text box keeps its
            // old value.
            if (this.certPathTextBox.Text.Length > 0)
                this.importCertFileDialog.FileName = this.certPathTextBox.Text;
            if (DialogResult.OK != this.importCertFileDialog.ShowDialog(this))
                return;
            this.certPathTextBox.Text = this.importCertFileDialog.FileName;
        }

        protected override void OnFinishPressed()
        {
            // Only a successful import lets the base class finish; otherwise the wizard stays open
            // for correction.
            if (ImportCert())
                base.OnFinishPressed();
        }

        private bool ValidateInput()
        {
            // Checks run in order: empty, invalid path characters, file exists; only the first
            // failure marks the path box.
            if (String.IsNullOrEmpty(this.certPathTextBox.Text))
            {
                this.errorProvider.SetError(this.certPathTextBox, GARTARA.Explorer.WF.Properties.Resources.CertPathNotSpecified);
                return false;
            }
            if (this.certPathTextBox.Text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
            {
                string message = String.Format(GARTARA.Explorer.WF.Properties.Resources.CertPathInvalid, this.certPathTextBox.Text);
                this.errorProvider.SetError(this.certPathTextBox, message);
                return false;
            }
            if (!System.IO.File.Exists(this.certPathTextBox.Text))
            {
                string message = String.Format(GARTARA.Explorer.WF.Properties.Resources.CertFileNotFound, this.certPathTextBox.Text);
                this.errorProvider.SetError(this.certPathTextBox, message);
                return false;
            }

            return true;
        }

        public bool ImportCert()
        {
            if (!ValidateInput())
                return false;

            bool importOk = false;
            try
            {
                // Reached only after the path passed validation, so marks left by earlier path or
                // password failures are removed here.
                this.errorProvider.Clear();
                importOk = AttemptCertImport();
                if (importOk)
                    return true;
                // False means the password was rejected: show and switch to the password page,
                // marking the box as required when empty or invalid when a password was tried. The
                // next Finish press reads the new text.
                this.pkeyPasswordTabPage.Show();
                ActivatePage(this.pkeyPasswordTabPage);
                if (String.IsNullOrEmpty(passwordTextBox.Text))
                    this.errorProvider.SetError(passwordTextBox, GARTARA.Explorer.WF.Properties.Resources.PasswordRequiredValidationMsg);
                else
                    this.errorProvider.SetError(passwordTextBox, GARTARA.Explorer.WF.Properties.Resources.InvalidPasswordVlidationMsg);

            }
            catch (Exception ex)
            {
                // Any other failure, including a certificate without a private key, ends here and
                // the method still returns false.
                string message = String.Format(GARTARA.Explorer.WF.Properties.Resources.FailedToImportCertMsg, ex.Message);
                MessageBox.Show(this, message, GARTARA.Explorer.WF.Properties.Resources.ErrorMsgBoxHeader,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        private bool AttemptCertImport()
        {
            // Read at call time, so the first attempt uses an empty password and later attempts
            // use whatever the password page holds.
            string password = this.passwordTextBox.Text;
            bool exportable = this.exportablePKeyRadioButton.Checked;
            try
            {
                if (this.location_TrueLocalMachine_FalseCurrentUser)
                    importedCert = ObnoRel.Framework.CapiCert.ImportPfxIntoLocalMachineStore(this.certPathTextBox.Text, password,
                        exportable, "MY");
                else
                    importedCert = ImportPfxIntoCurrentUserStore(this.certPathTextBox.Text, password, exportable);
                if (!importedCert.HasPrivateKey)
                    throw new Exception(GARTARA.Explorer.WF.Properties.Resources.CertHasNoPrivateKeyMsg);

                return true;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only this COM error code becomes a false result, which ImportCert answers by
                // asking for a password; every other COM error propagates to its catch block.
                if (ex.ErrorCode == unchecked((int)0x80070056))
                    return false;
                throw;
            }
        }

        /// <summary>
        /// The current user's counterpart of CapiCert.ImportPfxIntoLocalMachineStore: loads the PFX into
        /// the user's MY store and returns the store's copy.
        /// </summary>
        private static X509Certificate2 ImportPfxIntoCurrentUserStore(string certFilePath, string password, bool exportable)
        {
            var store = new CAPICOM.StoreClass();
            store.Open(CAPICOM.CAPICOM_STORE_LOCATION.CAPICOM_CURRENT_USER_STORE, "MY", CAPICOM.CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED);
            try
            {
                // Exportable storage when the radio button was checked, default storage otherwise.
                store.Load(certFilePath, password, exportable ?
                    CAPICOM.CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_EXPORTABLE : CAPICOM.CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_DEFAULT);
            }
            finally
            {
                // The store handle is closed even when Load throws, for example on a wrong
                // password.
                store.CloseHandle(store.StoreHandle);
            }
            // The thumbprint comes from a second, in-memory read of the same file with the same
            // password, and is then used to fetch the copy now held in the user's MY store.
            string thumbprint = new X509Certificate2(certFilePath, password).Thumbprint;
            return ObnoRel.Framework.X509CertHelper.FindCert("MY", thumbprint, StoreLocation.CurrentUser);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportCertWizard));
            this.certFilePathAndPKeyPersistenceTabPage = new System.Windows.Forms.TabPage();
            this.privateKetSecurityGroupBox = new System.Windows.Forms.GroupBox();
            this.exportablePKeyRadioButton = new System.Windows.Forms.RadioButton();
            this.nonExportablePKeyRadioButton = new System.Windows.Forms.RadioButton();
            this.pfxBrowsePathButton = new System.Windows.Forms.Button();
            this.certPathTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.importCertFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.pkeyPasswordTabPage = new System.Windows.Forms.TabPage();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.certFilePathAndPKeyPersistenceTabPage.SuspendLayout();
            this.privateKetSecurityGroupBox.SuspendLayout();
            this.pkeyPasswordTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.certFilePathAndPKeyPersistenceTabPage);
            this.tabControl.Controls.Add(this.pkeyPasswordTabPage);
            this.tabControl.Location = new System.Drawing.Point(5, 4);
            this.tabControl.Size = new System.Drawing.Size(484, 251);
            // 
            // certFilePathAndPKeyPersistenceTabPage
            // 
            this.certFilePathAndPKeyPersistenceTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.certFilePathAndPKeyPersistenceTabPage.Controls.Add(this.privateKetSecurityGroupBox);
            this.certFilePathAndPKeyPersistenceTabPage.Controls.Add(this.pfxBrowsePathButton);
            this.certFilePathAndPKeyPersistenceTabPage.Controls.Add(this.certPathTextBox);
            this.certFilePathAndPKeyPersistenceTabPage.Controls.Add(this.label1);
            this.certFilePathAndPKeyPersistenceTabPage.Location = new System.Drawing.Point(4, 22);
            this.certFilePathAndPKeyPersistenceTabPage.Name = "certFilePathAndPKeyPersistenceTabPage";
            this.certFilePathAndPKeyPersistenceTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.certFilePathAndPKeyPersistenceTabPage.Size = new System.Drawing.Size(476, 225);
            this.certFilePathAndPKeyPersistenceTabPage.TabIndex = 0;
            this.certFilePathAndPKeyPersistenceTabPage.Text = "Certificate Basics";
            // 
            // privateKetSecurityGroupBox
            // 
            this.privateKetSecurityGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.privateKetSecurityGroupBox.Controls.Add(this.exportablePKeyRadioButton);
            this.privateKetSecurityGroupBox.Controls.Add(this.nonExportablePKeyRadioButton);
            this.privateKetSecurityGroupBox.Location = new System.Drawing.Point(10, 50);
            this.privateKetSecurityGroupBox.Name = "privateKetSecurityGroupBox";
            this.privateKetSecurityGroupBox.Size = new System.Drawing.Size(460, 169);
            this.privateKetSecurityGroupBox.TabIndex = 3;
            this.privateKetSecurityGroupBox.TabStop = false;
            this.privateKetSecurityGroupBox.Text = "Private Key Security Options";
            // 
            // exportablePKeyRadioButton
            // 
            this.exportablePKeyRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exportablePKeyRadioButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.exportablePKeyRadioButton.Location = new System.Drawing.Point(13, 123);
            this.exportablePKeyRadioButton.Name = "exportablePKeyRadioButton";
            this.exportablePKeyRadioButton.Size = new System.Drawing.Size(437, 18);
            this.exportablePKeyRadioButton.TabIndex = 1;
            this.exportablePKeyRadioButton.Text = "Make private key &exportable (Less Secure)\r\n";
            this.exportablePKeyRadioButton.UseVisualStyleBackColor = true;
            // 
            // nonExportablePKeyRadioButton
            // 
            this.nonExportablePKeyRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nonExportablePKeyRadioButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.nonExportablePKeyRadioButton.Checked = true;
            this.nonExportablePKeyRadioButton.Location = new System.Drawing.Point(13, 30);
            this.nonExportablePKeyRadioButton.Name = "nonExportablePKeyRadioButton";
            this.nonExportablePKeyRadioButton.Size = new System.Drawing.Size(437, 82);
            this.nonExportablePKeyRadioButton.TabIndex = 0;
            this.nonExportablePKeyRadioButton.TabStop = true;
            this.nonExportablePKeyRadioButton.Text = resources.GetString("nonExportablePKeyRadioButton.Text");
            this.nonExportablePKeyRadioButton.UseVisualStyleBackColor = true;
            // 
            // pfxBrowsePathButton
            // 
            this.pfxBrowsePathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pfxBrowsePathButton.Location = new System.Drawing.Point(396, 21);
            this.pfxBrowsePathButton.Name = "pfxBrowsePathButton";
            this.pfxBrowsePathButton.Size = new System.Drawing.Size(75, 23);
            this.pfxBrowsePathButton.TabIndex = 2;
            this.pfxBrowsePathButton.Text = "&Browse...";
            this.pfxBrowsePathButton.UseVisualStyleBackColor = true;
            this.pfxBrowsePathButton.Click += new System.EventHandler(this.ShowImportFileDialog);
            // 
            // certPathTextBox
            // 
            this.certPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certPathTextBox.Location = new System.Drawing.Point(10, 24);
            this.certPathTextBox.Name = "certPathTextBox";
            this.certPathTextBox.Size = new System.Drawing.Size(368, 20);
            this.certPathTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Path to a certificate file with private key:";
            // 
            // importCertFileDialog
            // 
            this.importCertFileDialog.DefaultExt = "*.pfx";
            this.importCertFileDialog.Filter = "Certs with private keys (*.pfx, *.p12)|*.pfx;*.p12|All files (*.*)|*.*";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(193, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "&Password to import private key from file:";
            // 
            // pkeyPasswordTabPage
            // 
            this.pkeyPasswordTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.pkeyPasswordTabPage.Controls.Add(this.passwordTextBox);
            this.pkeyPasswordTabPage.Controls.Add(this.label2);
            this.pkeyPasswordTabPage.Location = new System.Drawing.Point(4, 22);
            this.pkeyPasswordTabPage.Name = "pkeyPasswordTabPage";
            this.pkeyPasswordTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.pkeyPasswordTabPage.Size = new System.Drawing.Size(476, 225);
            this.pkeyPasswordTabPage.TabIndex = 1;
            this.pkeyPasswordTabPage.Text = "Private Key Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordTextBox.Location = new System.Drawing.Point(24, 41);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(422, 20);
            this.passwordTextBox.TabIndex = 1;
            // 
            // ImportCertWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(492, 308);
            this.Name = "ImportCertWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.certFilePathAndPKeyPersistenceTabPage.ResumeLayout(false);
            this.certFilePathAndPKeyPersistenceTabPage.PerformLayout();
            this.privateKetSecurityGroupBox.ResumeLayout(false);
            this.pkeyPasswordTabPage.ResumeLayout(false);
            this.pkeyPasswordTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
