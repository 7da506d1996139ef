using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ObnoRel.Framework;
using ObnoRel.Framework.WinForms;

namespace GARTARA.Explorer.WF.CertManagement
{
    /// <summary>Picks one of the certificates with private keys in the local machine's personal store.</summary>
    public class CertSelectionDialog : ModalDialog
    {
        private ListView certListView;

        public CertSelectionDialog()
        {
            InitializeComponent();
            // A null store leaves the list empty; the dialog still opens, with nothing to choose.
            X509Store store = X509CertHelper.GetStore("MY", StoreLocation.LocalMachine, true);
            if (store == null)
                return;
            try
            {
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    if (!cert.HasPrivateKey)
                        continue;
                    // The tag holds the thumbprint that SelectedCertificateHash returns. Subjects
                    // without a CN show in full.
                    var item = new ListViewItem(X509CertHelper.GetCNValue(cert.Subject) ?? cert.Subject) { Tag = cert.GetCertHashString() };
                    item.SubItems.Add(X509CertHelper.GetCNValue(cert.Issuer) ?? cert.Issuer);
                    item.SubItems.Add(Utility.FormatCertDaysToExpire(X509CertHelper.DaysToExpiration(cert)));
                    certListView.Items.Add(item);
                }
            }
            finally
            {
                // Closed even when reading the certificates throws.
                store.Close();
            }
        }

        /// <summary>The thumbprint of the chosen certificate; null when none is chosen.</summary>
        public string SelectedCertificateHash
        {
            get { return certListView.SelectedItems.Count == 0 ? null : (string)certListView.SelectedItems[0].Tag; }
            set
            {
                // Only an item whose thumbprint equals value stays selected. A null or unknown
                // value clears the selection.
                foreach (ListViewItem item in certListView.Items)
                    item.Selected = (string)item.Tag == value;
            }
        }

        private void InitializeComponent()
        {
            this.certListView = new ListView();
            this.SuspendLayout();
            this.certListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.certListView.Columns.Add("Issued To", 150);
            this.certListView.Columns.Add("Issued By", 120);
            this.certListView.Columns.Add("Expires", 90);
            this.certListView.FullRowSelect = true;
            this.certListView.HideSelection = false;
            this.certListView.Location = new Point(12, 12);
            this.certListView.MultiSelect = false;
            this.certListView.Size = new Size(373, 200);
            this.certListView.TabIndex = 0;
            this.certListView.View = View.Details;
            this.certListView.DoubleClick += delegate { if (SelectedCertificateHash != null) m_OKButton.PerformClick(); };
            this.Controls.Add(this.certListView);
            this.ClientSize = new Size(397, 256);
            // Mono leaves the anchored buttons where the base dialog's size put them.
            this.m_OKButton.Top = this.m_cancelButton.Top = this.m_helpButton.Top = this.ClientSize.Height - 36;
            this.Name = "CertSelectionDialog";
            this.Text = "Select Certificate";
            this.ResumeLayout(false);
        }
    }
}
