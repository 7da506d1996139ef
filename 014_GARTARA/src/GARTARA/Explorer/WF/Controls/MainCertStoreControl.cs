/*
 * Shows the "MY" certificate store in a list view built on CertStoreControl. It relabels the add
 * and refresh commands and hides both merge commands. Each row's cells get days to expiry, issuer
 * CN and expiration date, plus a usage column built from the SSL bindings whose hash matches the
 * certificate.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Properties;
using System.Security.Principal;

namespace GARTARA.Explorer.WF.Controls
{
    public class MainCertStoreControl : CertStoreControl
    {
        private System.ComponentModel.IContainer components = null;
        public MainCertStoreControl()
        {
            InitializeComponent();

            StoreName = "MY";

            addCertMenuItem.Text = addCertTbButton.Text = Resources.certStoreTbMainCreateNewCertTbText;
            refreshTbButton.Text = Resources.certStoreTbMainStoreNameLabelText;
        }

        protected override void PopulateUnapplicableCommands(List<ToolStripItem> list) {
            // Both merge commands are reported as not applicable to this store.
            list.Add(this.mergeSignedCertTsButton);
            list.Add(this.mergeCertMenuItem);
        }

        protected override List<string> CreateCellTextItems(ListViewItem item, X509Certificate2 cert, out int? daysToExpire, ICollection<HttpConfig.SslConfigItem> sslItems, List<GARTARA.Configuration.HostProcessConfigEntry> metabaseData) {
            List<string> cellTextList = base.CreateCellTextItems(item, cert, out daysToExpire, sslItems, metabaseData);
            // The out value set by the base call is overwritten with the expiry count computed
            // here.
            daysToExpire = ObnoRel.Framework.X509CertHelper.DaysToExpiration(cert);
            string formattedDaysToExpire = Utility.FormatCertDaysToExpire(daysToExpire);
            // Inserting at index 1 keeps the base's first cell first and shifts its remaining
            // cells right by three.
            cellTextList.InsertRange(1, new string[] { formattedDaysToExpire, ObnoRel.Framework.X509CertHelper.GetCNValue(cert.Issuer), cert.GetExpirationDateString() });

            CertStoreControl.CertItemData dataItem = CertStoreControl.GetItemData(item);

            StringBuilder sb = new StringBuilder();
            foreach (HttpConfig.SslConfigItem sslItem in sslItems) {
                // Each matching binding is also recorded on the row's item data, not only shown as
                // text.
                if (sslItem.HashString == cert.GetCertHashString()) {
                    string certSubject = ObnoRel.Framework.X509CertHelper.GetCNValue(cert.Subject);
                    CertUsageItem certUsageItem = new CertUsageItem(sslItem.AppId, sslItem.Address, sslItem.Port, certSubject, metabaseData);
                    dataItem.AddUsageItem(certUsageItem);
                    if (sb.Length > 0) sb.Append(", ");
                    // Two matches give text such as "443:A, 8443:B"; with no match the usage cell
                    // is an empty string.
                    sb.AppendFormat("{0}:{1}", sslItem.Port, certUsageItem.appUiName);
                }
            }
            string usageString = sb.ToString();
            cellTextList.Add(usageString);

            return cellTextList;
        }

        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here; the base handles the rest.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainCertStoreControl));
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "MainCertStoreControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
