using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.CertManagement;
using GARTARA.Explorer.WF.Properties;
using GARTARA.WinUICommons;
using ObnoRel.Framework;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// Lists the certificates of one store (StoreName in StoreScope) with a toolbar and a context
    /// menu of commands: create or import, refresh, export, renew and merge. The derived views
    /// choose their store, hide the commands that do not apply and fill their own columns.
    /// </summary>
    public class CertStoreControl : UserControl
    {
        /// <summary>What a row of the list stands for: its certificate and the bindings that use it.</summary>
        public class CertItemData
        {
            public readonly X509Certificate2 Cert;
            public readonly List<CertUsageItem> UsageItems = new List<CertUsageItem>();

            public CertItemData(X509Certificate2 cert)
            {
                Cert = cert;
            }

            public string Hash
            {
                // Compared case-insensitively in Populate, so the case of the hex digits does not
                // matter.
                get { return Cert.GetCertHashString(); }
            }

            public void AddUsageItem(CertUsageItem usageItem)
            {
                UsageItems.Add(usageItem);
            }
        }

        private IContainer components;
        protected ToolStrip toolStrip;
        protected ToolStripButton addCertTbButton;
        protected ToolStripButton refreshTbButton;
        protected ToolStripButton exportCertTsButton;
        protected ToolStripButton renewCsrTsButton;
        protected ToolStripButton mergeSignedCertTsButton;
        protected ContextMenuStrip certContextMenu;
        protected ToolStripMenuItem addCertMenuItem;
        protected ToolStripMenuItem exportCertMenuItem;
        protected ToolStripMenuItem renewCertMenuItem;
        protected ToolStripMenuItem mergeCertMenuItem;
        protected ToolStripMenuItem usageMenuItem;
        protected ListView certStoreListView;
        protected ColumnHeader subjectColumnHeader;
        protected ColumnHeader daysToExpireColumnHeader;
        protected ColumnHeader signerByColumnHeader;
        protected ColumnHeader expirationDateColumnHeader;
        protected ColumnHeader thumbprintColumnHeader;
        protected ColumnHeader pubKeyHashColumnHeader;
        protected ColumnHeader usedByColumnHeader;
        protected ImageList smallIconsImageList;
        protected ImageList largeIconsImageList;

        /// <summary>The views of the personal and the request store, which the commands of either refresh.</summary>
        internal CertStoreControl mainStoreView, requestStoreView;

        public CertStoreControl()
        {
            StoreScope = StoreLocation.LocalMachine;
            InitializeComponent();
        }

        public string StoreName { get; set; }

        public StoreLocation StoreScope { get; set; }

        public static CertItemData GetItemData(ListViewItem item)
        {
            return item.Tag as CertItemData;
        }

        /// <summary>The certificate of the selected row, or null.</summary>
        protected CertItemData SelectedItemData
        {
            // MultiSelect is off, so the first selected item is the only one. A row whose Tag is
            // not a CertItemData counts as no selection.
            get { return certStoreListView.SelectedItems.Count == 0 ? null : GetItemData(certStoreListView.SelectedItems[0]); }
        }

        /// <summary>
        /// Lists the store's certificates, one row each, and selects the one with the given hash,
        /// else the one selected before.
        /// </summary>
        public virtual void Populate(string forceSelectionCertHash = null)
        {
            // These commands are only ever hidden here, never shown again.
            var unapplicable = new List<ToolStripItem>();
            PopulateUnapplicableCommands(unapplicable);
            foreach (ToolStripItem command in unapplicable)
                command.Visible = false;

            // Read the selection before Items.Clear below wipes it, so a plain refresh keeps the
            // same row selected.
            if (forceSelectionCertHash == null && SelectedItemData != null)
                forceSelectionCertHash = SelectedItemData.Hash;

            ICollection<HttpConfig.SslConfigItem> sslItems;
            try
            {
                // If the http.sys bindings cannot be read, a warning is logged and the rows are
                // listed without usage. Only a Win32Exception is caught this way.
                sslItems = HttpConfig.GetSslConfigItems();
            }
            catch (Win32Exception ex)
            {
                Trace.TraceWarning("Cannot read the SSL bindings: {0}", ex.Message);
                sslItems = new List<HttpConfig.SslConfigItem>();
            }
            List<HostProcessConfigEntry> metabaseData = Metabase.GetHostProcesses();

            certStoreListView.BeginUpdate();
            try
            {
                certStoreListView.Items.Clear();
                // A missing store leaves the list empty. The finally below still ends the update
                // and disables the selection commands.
                X509Store store = X509CertHelper.GetStore(StoreName, StoreScope, true);
                if (store == null)
                    return;
                try
                {
                    foreach (X509Certificate2 cert in store.Certificates)
                    {
                        var item = new ListViewItem { Tag = new CertItemData(cert), ImageIndex = 0 };
                        int? daysToExpire;
                        // cells[0] becomes the row text and the rest become sub-items in column
                        // order, so an override must return them in the order of its columns.
                        List<string> cells = CreateCellTextItems(item, cert, out daysToExpire, sslItems, metabaseData);
                        item.Text = cells[0];
                        for (int i = 1; i < cells.Count; i++)
                            item.SubItems.Add(cells[i]);
                        if (ColorMarkExpiration())
                            item.ForeColor = ExpirationColor(daysToExpire);
                        certStoreListView.Items.Add(item);
                        // If no hash was forced and nothing was selected before, no row is
                        // selected.
                        if (forceSelectionCertHash != null && string.Equals(cert.GetCertHashString(), forceSelectionCertHash, StringComparison.OrdinalIgnoreCase))
                        {
                            item.Selected = item.Focused = true;
                            item.EnsureVisible();
                        }
                    }
                }
                finally
                {
                    // The store is closed even if filling a row throws.
                    store.Close();
                }
            }
            finally
            {
                certStoreListView.EndUpdate();
                UpdateCommands();
            }
        }

        /// <summary>Grey for a certificate not valid yet, red for an expired one, orange for one that expires within 30 days.</summary>
        public static Color ExpirationColor(int? daysToExpire)
        {
            if (!daysToExpire.HasValue)
                return Color.Gray;
            // For example, -1 days gives red, 0 and 30 give orange, and 31 gives the normal text
            // colour. A null value means no expiry was computed.
            if (daysToExpire.Value < 0)
                return Color.Red;
            return daysToExpire.Value <= 30 ? Color.DarkOrange : SystemColors.WindowText;
        }

        /// <summary>Adds the commands that do not apply to this store; they are hidden.</summary>
        protected virtual void PopulateUnapplicableCommands(List<ToolStripItem> list)
        {
        }

        /// <summary>Imports a certificate with its private key from a PFX file into the store.</summary>
        protected virtual void OnAddCertClicked()
        {
            using (var wizard = new ImportCertWizard(StoreScope == StoreLocation.LocalMachine, true))
            {
                // After a successful import the list is reloaded with the new certificate
                // selected.
                if (wizard.ShowDialog(this) == DialogResult.OK)
                    Populate(wizard.importedCert.GetCertHashString());
            }
        }

        protected virtual void OnMergeCsrClicked()
        {
        }

        protected virtual bool ColorMarkExpiration()
        {
            return true;
        }

        protected virtual bool CanAddCertUsageContextMenuItems()
        {
            return true;
        }

        /// <summary>The row's cells: the subject's common name, the thumbprint and the public key's hash.</summary>
        protected virtual List<string> CreateCellTextItems(ListViewItem item, X509Certificate2 cert, out int? daysToExpire,
            ICollection<HttpConfig.SslConfigItem> sslItems, List<HostProcessConfigEntry> metabaseData)
        {
            daysToExpire = null;
            return new List<string> { X509CertHelper.GetCNValue(cert.Subject) ?? cert.Subject, cert.GetCertHashString(), X509CertHelper.GetCertPublicKeyHash(cert) };
        }

        /// <summary>Shows the request's text to be saved or copied for the certification authority.</summary>
        public void PersistCsr(string csr, X509Certificate2 req)
        {
            using (var dlg = new PersistCsrDialog(csr))
                dlg.ShowDialog(this);
        }

        public void TriggerRequestStoreViewRefresh(string hash)
        {
            // These stay null until CertMgmtControl wires them, so a view used alone refreshes
            // nothing.
            if (requestStoreView != null)
                requestStoreView.Populate(hash);
        }

        public void TriggerMainStoreViewRefresh(string hash)
        {
            if (mainStoreView != null)
                mainStoreView.Populate(hash);
        }

        public bool Confirm(string title, string text)
        {
            return MiscUIHelpers.Confirm(this, title, text);
        }

        /// <summary>Exports the certificate with its private key to a PFX file that the user names and protects.</summary>
        public bool OnExportCertClicked(string hash)
        {
            using (var fileDialog = new SaveFileDialog { DefaultExt = "pfx", Filter = "Certs with private keys (*.pfx)|*.pfx|All files (*.*)|*.*" })
            using (var passwordDialog = new PfxPasswordDialog())
            {
                // The password is asked for only after a file is chosen. Cancelling either dialog
                // exports nothing and returns false.
                if (fileDialog.ShowDialog(this) != DialogResult.OK || passwordDialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                try
                {
                    X509CertHelper.ExportCertToFile(StoreName, StoreScope, hash, fileDialog.FileName, X509ContentType.Pfx, passwordDialog.Password);
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure is shown to the user and reported as false, never rethrown.
                    MessageBox.Show(this, Resources.CertExportFailureErrorMsg + "\r\n" + ex.Message, Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }

        /// <summary>Shows the certificate's details.</summary>
        public void DisplayCert(string storeName, StoreLocation storeScope, string hash)
        {
            // The certificate is looked up in the store again by hash, because it may have been
            // removed since the list was filled.
            X509Certificate2 cert = X509CertHelper.FindCert(storeName, hash, storeScope);
            if (cert == null)
                MessageBox.Show(this, string.Format(Resources.CertNotFoundMsg, hash), Resources.CertNotFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(this, cert.ToString(true), X509CertHelper.GetCNValue(cert.Subject) ?? cert.Subject, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Creates a request for a new certificate with the selected one's subject and key.</summary>
        protected void RenewSelectedCert()
        {
            CertItemData data = SelectedItemData;
            if (data == null)
                return;
            try
            {
                X509Certificate2 csrX509;
                string csr = CSR.IssueRenewalCSR(StoreName, data.Hash, out csrX509);
                // The request store is refreshed with the new request selected before its text is
                // shown.
                TriggerRequestStoreViewRefresh(csrX509.GetCertHashString());
                PersistCsr(csr, csrX509);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Resources.FailedCreatingRenewalCsrMsg + "\r\n" + ex.Message, Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Edits an SSL binding of the certificate and stores it in http.sys.</summary>
        protected void EditSslBinding(CertUsageItem usage)
        {
            // The binding is read afresh by address and port. If it no longer exists, the dialog
            // starts from null.
            HttpConfig.SslConfigItem original = HttpConfig.GetSslConfigItems().Find(i => i.Address.Equals(usage.address) && i.Port == usage.port);
            using (var dlg = new SslEndpoingDialog(usage.appId) { SslConfig = original })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                HttpConfig.SslConfigItem edited = dlg.SslConfig;
                // If nothing changed, nothing is written and nothing is refreshed.
                if (!edited.NeedUpdate)
                    return;
                // When the IP and port changed, the old binding is deleted first so the old
                // endpoint stops using the certificate. With the same IP and port the update
                // replaces the binding in place.
                if (original != null && original.IpPort != edited.IpPort)
                    HttpConfig.DeleteSslConfigItem(original);
                HttpConfig.UpdateSslConfigItem(edited);
            }
            // This always refreshes the personal store view, whose Used By column shows the
            // bindings, and keeps its current selection.
            TriggerMainStoreViewRefresh(null);
        }

        private void UpdateCommands()
        {
            bool selected = SelectedItemData != null;
            // Only export and renew need a selected row. Add, refresh and merge stay enabled.
            exportCertTsButton.Enabled = exportCertMenuItem.Enabled = renewCsrTsButton.Enabled = renewCertMenuItem.Enabled = selected;
        }

        private void certContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The submenu is rebuilt each time it opens, so it lists the bindings of the row
            // selected at that moment.
            usageMenuItem.DropDownItems.Clear();
            CertItemData data = SelectedItemData;
            bool used = CanAddCertUsageContextMenuItems() && data != null && data.UsageItems.Count > 0;
            usageMenuItem.Visible = used;
            if (!used)
                return;
            foreach (CertUsageItem usage in data.UsageItems)
            {
                // Each entry's handler captures its own copy, so it edits its own binding and not
                // the last one in the loop.
                CertUsageItem item = usage;
                usageMenuItem.DropDownItems.Add(usage.ToString(), null, delegate { EditSslBinding(item); });
            }
        }

        private void certStoreListView_DoubleClick(object sender, EventArgs e)
        {
            if (SelectedItemData != null)
                DisplayCert(StoreName, StoreScope, SelectedItemData.Hash);
        }

        private void exportCert_Click(object sender, EventArgs e)
        {
            if (SelectedItemData != null)
                OnExportCertClicked(SelectedItemData.Hash);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip = new ToolStrip();
            this.addCertTbButton = new ToolStripButton();
            this.refreshTbButton = new ToolStripButton();
            this.exportCertTsButton = new ToolStripButton("Export...");
            this.renewCsrTsButton = new ToolStripButton("Renew...");
            this.mergeSignedCertTsButton = new ToolStripButton("Merge Signed Certificate...");
            this.certContextMenu = new ContextMenuStrip(this.components);
            this.addCertMenuItem = new ToolStripMenuItem();
            this.exportCertMenuItem = new ToolStripMenuItem("Export with Private Key...");
            this.renewCertMenuItem = new ToolStripMenuItem("Renew...");
            this.mergeCertMenuItem = new ToolStripMenuItem("Merge Signed Certificate...");
            this.usageMenuItem = new ToolStripMenuItem("Used By");
            this.certStoreListView = new ListView();
            this.subjectColumnHeader = new ColumnHeader { Text = "Issued To", Width = 160 };
            this.daysToExpireColumnHeader = new ColumnHeader { Text = "Expires", Width = 90 };
            this.signerByColumnHeader = new ColumnHeader { Text = "Issued By", Width = 140 };
            this.expirationDateColumnHeader = new ColumnHeader { Text = "Expiration Date", Width = 90 };
            this.thumbprintColumnHeader = new ColumnHeader { Text = "Thumbprint", Width = 120 };
            this.pubKeyHashColumnHeader = new ColumnHeader { Text = "Public Key Hash", Width = 120 };
            this.usedByColumnHeader = new ColumnHeader { Text = "Used By", Width = 160 };
            this.smallIconsImageList = new ImageList(this.components);
            this.largeIconsImageList = new ImageList(this.components);
            this.toolStrip.SuspendLayout();
            this.certContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.refreshTbButton.Image = Resources.Refresh;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.refreshTbButton, this.addCertTbButton, this.exportCertTsButton, this.renewCsrTsButton, this.mergeSignedCertTsButton });
            this.toolStrip.Name = "toolStrip";
            this.addCertTbButton.Click += delegate { OnAddCertClicked(); };
            this.refreshTbButton.Click += delegate { Populate(); };
            this.exportCertTsButton.Click += new EventHandler(this.exportCert_Click);
            this.renewCsrTsButton.Click += delegate { RenewSelectedCert(); };
            this.mergeSignedCertTsButton.Click += delegate { OnMergeCsrClicked(); };
            // 
            // certContextMenu
            // 
            this.usageMenuItem.ToolTipText = Resources.CertUsageMenuItem;
            this.certContextMenu.Items.AddRange(new ToolStripItem[] { this.addCertMenuItem, this.exportCertMenuItem, this.renewCertMenuItem, this.mergeCertMenuItem, this.usageMenuItem });
            this.certContextMenu.Opening += new CancelEventHandler(this.certContextMenu_Opening);
            this.addCertMenuItem.Click += delegate { OnAddCertClicked(); };
            this.exportCertMenuItem.Click += new EventHandler(this.exportCert_Click);
            this.renewCertMenuItem.Click += delegate { RenewSelectedCert(); };
            this.mergeCertMenuItem.Click += delegate { OnMergeCsrClicked(); };
            // 
            // image lists
            // 
            this.smallIconsImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.smallIconsImageList.ImageSize = new Size(16, 16);
            this.largeIconsImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.largeIconsImageList.ImageSize = new Size(32, 32);
            // 
            // certStoreListView
            // 
            this.certStoreListView.Columns.AddRange(new ColumnHeader[] { this.subjectColumnHeader, this.daysToExpireColumnHeader, this.signerByColumnHeader,
                this.expirationDateColumnHeader, this.thumbprintColumnHeader, this.pubKeyHashColumnHeader, this.usedByColumnHeader });
            this.certStoreListView.ContextMenuStrip = this.certContextMenu;
            this.certStoreListView.Dock = DockStyle.Fill;
            this.certStoreListView.FullRowSelect = true;
            this.certStoreListView.HideSelection = false;
            this.certStoreListView.LargeImageList = this.largeIconsImageList;
            this.certStoreListView.MultiSelect = false;
            this.certStoreListView.Name = "certStoreListView";
            this.certStoreListView.SmallImageList = this.smallIconsImageList;
            this.certStoreListView.View = View.Details;
            this.certStoreListView.DoubleClick += new EventHandler(this.certStoreListView_DoubleClick);
            this.certStoreListView.SelectedIndexChanged += delegate { UpdateCommands(); };
            // 
            // CertStoreControl
            // 
            this.Controls.Add(this.certStoreListView);
            this.Controls.Add(this.toolStrip);
            this.Name = "CertStoreControl";
            this.Size = new Size(600, 200);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.certContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
