/*
 * Shows the certificate request store in a list and drives the creation and completion of
 * requests, reusing the inherited store control but hiding columns and commands that only make
 * sense for issued certificates. Adding goes through a type selector into one of two paths. One
 * generates a request, reselects it in the list and persists it. The other finds or creates a
 * self-signed test certificate. Merging takes a signed certificate, refreshes both the request
 * view and the main view, optionally offers a backup export, and then displays the result from the
 * "MY" store.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using ObnoRel.Framework.Windows;
using ObnoRel.Framework;
using GARTARA.Explorer.WF.CertManagement;

namespace GARTARA.Explorer.WF.Controls
{
    public class CsrCertStoreControl : CertStoreControl
    {
        private System.ComponentModel.IContainer components = null;

        public CsrCertStoreControl()
        {
            InitializeComponent();

            StoreName = "REQUEST";
            addCertMenuItem.Text = this.addCertTbButton.Text = GARTARA.Explorer.WF.Properties.Resources.certStoreTbCsrCreateNewCertTbText;
            refreshTbButton.Text = GARTARA.Explorer.WF.Properties.Resources.certStoreTbCsrStoreNameLabelText;

            // Drops the expiry, usage and signer columns from the inherited list view; this runs
            // after InitializeComponent, so the designer's column settings are applied first.
            this.certStoreListView.Columns.Remove(this.daysToExpireColumnHeader);
            this.certStoreListView.Columns.Remove(this.usedByColumnHeader);
            this.certStoreListView.Columns.Remove(this.expirationDateColumnHeader);
            this.certStoreListView.Columns.Remove(this.signerByColumnHeader);
        }

        public override void Populate(string forceSelectionCertHash = null)
        {
            base.Populate(forceSelectionCertHash);
            // The list stays enabled only when Populate left at least one item, so an empty
            // request store shows a disabled list.
            this.certStoreListView.Enabled = certStoreListView.Items.Count > 0;

        }

        protected override void PopulateUnapplicableCommands(List<ToolStripItem> list)
        {
            // Export and renew are reported as not applicable here, covering both the toolbar
            // buttons and the context menu items.
            list.AddRange(new ToolStripItem[] { this.exportCertTsButton, this.renewCsrTsButton, exportCertMenuItem, renewCertMenuItem });
        }

        protected override void OnAddCertClicked()
        {
            StartNewCertCreationFlow();
        }

        public void StartNewCertCreationFlow()
        {
            var dlg = new NewCertTypeSelectorDialog();
            // Cancelling the selector ends the flow with nothing created.
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;

            if(dlg.createSelfSignedCert)
                CreateSelfSignedCert();
            else // dlg.createCsr
                CreateCsr();
        }

        private void CreateCsr()
        {
            var csrDlg = new CsrDialog();

            bool keyGenCancelled;
            // The same dialog instance is reshown whenever the user cancels the long
            // key-generation warning, so its entered values survive. Only cancelling the CSR
            // dialog itself leaves without generating.
            do
            {
                if (DialogResult.OK != csrDlg.ShowDialog(this))
                    return;

                keyGenCancelled = DialogResult.Cancel == MessageBox.Show(this, GARTARA.Explorer.WF.Properties.Resources.LongKeyGenWarning, GARTARA.Explorer.WF.Properties.Resources.LongProcessMsgBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            } while (keyGenCancelled);

            using (ObnoRel.Framework.Windows.WaitCursor wc = new ObnoRel.Framework.Windows.WaitCursor())
            {
                // The header is reassigned before each step, so the error box names the step that
                // threw and then shows the full exception text.
                string errorMessageHeader = string.Empty;

                try
                {
                    errorMessageHeader = "Generating CSR: ";
                    X509Certificate2 csrX509Cert;
                    string csrBlob = ObnoRel.Framework.CSR.GenerateCSR(null, csrDlg.ExportablePrivateKey, csrDlg.DN, csrDlg.KeySizeKB, true, out csrX509Cert);

                    errorMessageHeader = "Populating cert list: ";
                    // The new request's hash is passed to Populate so that entry is selected after
                    // the reload.
                    Populate(csrX509Cert.GetCertHashString());

                    errorMessageHeader = "Starting CSR persisting flow: ";
                    PersistCsr(csrBlob, csrX509Cert);
                }
                catch (Exception x)
                {
                    MessageBox.Show(this, errorMessageHeader + x, GARTARA.Explorer.WF.Properties.Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        protected override void OnMergeCsrClicked()
        {
            // Repopulating first makes the emptiness check reflect the store's current contents.
            Populate();

            if (certStoreListView.Items.Count == 0)
                MessageBox.Show(this, GARTARA.Explorer.WF.Properties.Resources.NoCsrsMsg, GARTARA.Explorer.WF.Properties.Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                MergeSignedCertDialog mergeCertDlg = new MergeSignedCertDialog();
                if (mergeCertDlg.ShowDialog(this) != DialogResult.OK)
                    return;

                try
                {
                    X509Certificate2 mergedCert = ObnoRel.Framework.CSR.MergeX509(mergeCertDlg.SignedCert);
                    string mergedCertHash = mergedCert.GetCertHashString();

                    // The request view reloads with no selection, and the main view reloads with
                    // the merged certificate selected.
                    TriggerRequestStoreViewRefresh(null);
                    TriggerMainStoreViewRefresh(mergedCertHash);
                        
                    // A backup is offered only when the merged certificate's private key in "MY"
                    // is exportable. If the export reports success, the certificate is read again
                    // by thumbprint before it is displayed.
                    if (ObnoRel.Framework.X509CertHelper.IsKeyExportable("MY", StoreScope, mergedCertHash))
                    {
                        if(Confirm(GARTARA.Explorer.WF.Properties.Resources.BackupCertMsgBoxTitle, GARTARA.Explorer.WF.Properties.Resources.BackupCertQuestion))
                        {
                            if (OnExportCertClicked(mergedCertHash))
                                mergedCert = ObnoRel.Framework.X509CertHelper.FindCert("MY", StoreScope, X509FindType.FindByThumbprint, mergedCertHash);
                        }

                    }
                    DisplayCert("MY", StoreScope, mergedCert.GetCertHashString());
                }
                catch (Exception x)
                {
                    // Only the exception message is shown here, whereas CreateCsr shows the whole
                    // exception.
                    string msg = string.Format(GARTARA.Explorer.WF.Properties.Resources.FailedToMergeSignedCertErrorMsg, x.Message);
                    MessageBox.Show(this, msg, GARTARA.Explorer.WF.Properties.Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        protected override bool ColorMarkExpiration()
        {
            return false;
        }

        protected void CreateSelfSignedCert()
        {
            var selectHostDlg = new GARTARA.Explorer.WF.CertManagement.TestCertHostDialog();
            if (selectHostDlg.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                // A certificate already found for the chosen name is reused. A new one, described
                // as a test certificate, is created only when the search returns null.
                X509Certificate2 selfSignedTestSslCert = ObnoRel.Framework.X509CertHelper.FindSelfSignedCertByCN(selectHostDlg.hostComboBox.CommonNameSlashHost);
                if (selfSignedTestSslCert == null)
                {
                    selfSignedTestSslCert = ObnoRel.Framework.X509CertHelper.CreateSelfSignedSslCert(selectHostDlg.hostComboBox.CommonNameSlashHost, "Description=Test SSL certificate. Not for production. Don't trust.");
                }
                TriggerMainStoreViewRefresh(selfSignedTestSslCert.GetCertHashString());
                DisplayCert("MY", StoreScope, selfSignedTestSslCert.GetCertHashString());
            }
            catch (Exception x)
            {
                // Any failure is shown as the full exception text in a message box without a
                // caption.
                MessageBox.Show(this, x.ToString());
            }
        }

        protected override bool CanAddCertUsageContextMenuItems()
        {
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal and when it was
            // created; base disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads both image lists from the resource stream and sets the public key hash column's
        /// display index to 6.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CsrCertStoreControl));
            this.SuspendLayout();
            // 
            // smallIconsImageList
            // 
            this.smallIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallIconsImageList.ImageStream")));
            this.smallIconsImageList.Images.SetKeyName(0, "CertIcon16.png");
            // 
            // largeIconsImageList
            // 
            this.largeIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeIconsImageList.ImageStream")));
            this.largeIconsImageList.Images.SetKeyName(0, "CertIcon32.png");
            // 
            // pubKeyHashColumnHeader
            // 
            this.pubKeyHashColumnHeader.DisplayIndex = 6;
            // 
            // CsrCertStoreControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CsrCertStoreControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
