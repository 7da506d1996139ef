/*
 * Edits one SSL/TLS endpoint binding: a certificate chosen by hash from a machine certificate
 * store, an IP address, a port and a client-certificate flag. A caller either assigns an existing
 * item through SslConfig, which turns on edit mode, or leaves it unset to create a new binding,
 * then reads SslConfig back to get a copy with the edited values. The port text box, the IP
 * drop-down and the certificate text boxes hold the live values; the properties read and write
 * those controls. Changing CertificateHash looks the certificate up again, refreshes the read-only
 * fields and turns the OK and View buttons on or off. On Load, a new binding whose port is taken
 * is moved to a free port.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using ObnoRel.Framework;
using ObnoRel.Framework.WinForms;
using GARTARA.Framework;

namespace GARTARA.Explorer.WF.CertManagement
{
    public partial class SslEndpoingDialog : ModalDialog
    {
        private GroupBox certGroupBox;
        private TextBox issuedToTextBox;
        private Label label1;
        private TextBox issuedByTextBox;
        private Label label2;
        private TextBox expiresOnTextBox;
        private Label label3;
        private TextBox certHashTextBox;
        private Label label4;
        private TextBox publicKeyHashTextBox;
        private Label label5;
        private Button viewCertButton;
        private Button selectCertButton;
        private CheckBox clientCertCheckBox;
        private GroupBox endpointGroupBox;
        private Label label6;
        private TextBox portNumberTextBox;
        private Label label7;
        private ComboBox ipAddressComboBox;
        private Button findFreePortButton;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;

        /// <summary>
        /// Store name used for every certificate lookup; the constructor sets it to "MY", and the
        /// SslConfig setter replaces it.
        /// </summary>
        private String certificateStore;
        private Guid appID;
        /// <summary>
        /// The item passed to the SslConfig setter. The getter copies it and compares the result
        /// against it. It is null when creating a new binding.
        /// </summary>
        private HttpConfig.SslConfigItem originalSslItem = null;
        /// <summary>
        /// True only when SslConfig was given a non-null item; it stops Load from replacing the
        /// port.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Last port that parsed, returned by the Port getter when the text box holds something
        /// that does not parse.
        /// </summary>
        private ushort port = 443;

        public SslEndpoingDialog(Guid appID)
        {
            this.AppID = appID;
            this.CertificateStore = "MY";
            this.InitializeComponent();
            // Runs after InitializeComponent and clears the designer's placeholder string items,
            // so the drop-down then holds only IpDropDownItem objects, which the IpAddress
            // setter's cast relies on.
            this.PopulateIpAddressList();
        }

        private void SslEndpoingDialog_Load(object sender, EventArgs e)
        {
            // 
            // If we at edit mode, assume that the user knows what they are doing and leave the port as is
            // otherwise update the port to something that is known to be unused
            //
            if (this.editMode || 
                (SystemUtilites.IsPortFree(this.Port, this.IpAddress) &&
                 Configuration.ListenAddress.IsListenUrlFree(String.Format("https://*:{0}/", this.Port))))
                return;
            this.Port = SystemUtilites.FindFreeTcpPort();
            this.editMode = false;
        }

        protected ushort Port
        {
            get
            {
                // Parse failures, including overflow such as "70000", are swallowed. With text
                // "abc" the getter returns the previous value, for example 443.
                try { this.port = UInt16.Parse(this.portNumberTextBox.Text); }
                catch { }
                return port;
            }
            set
            {
                this.portNumberTextBox.Text = value.ToString();
                this.port = value;
            }
        }

        public IPAddress IpAddress
        {
            get
            {
                IpDropDownItem item = this.ipAddressComboBox.SelectedItem as IpDropDownItem;
                // No selection is treated as all addresses.
                if (item == null) return IPAddress.Any;
                else return item.IpAddress;
            }
            set
            {
                if (value == null)
                  value = IPAddress.Any;
                IpDropDownItem item;
                foreach (Object obj in this.ipAddressComboBox.Items)
                {
                    item = (IpDropDownItem) obj;
                    // Comparison uses IPAddress.Equals on the item's parsed address. If no item
                    // matches, the loop falls through and the address is added below.
                    if (item.IpAddress.Equals(value))
                    {
                        this.ipAddressComboBox.SelectedItem = item;
                        return;
                    }
                }
                // Adds an "Unknown" entry for an address not on this machine and forces it
                // selected with setSelection = true, so editing such a binding keeps its address.
                this.AddDropDownItem(Properties.Resources.Unknown, SystemUtilites.IpAddressToString(value), null, true);
            }

        }

        public String CertificateStore
        {
            get { return this.certificateStore; }
            set { this.certificateStore = value; }
        }

        public String CertificateHash
        {
            get
            {
                return this.certHashTextBox.Text;
            }
            set
            {
                this.certHashTextBox.Text = value;
                this.UpdateCertInfo();
            }
        }

        public bool AcceptClientCert
        {
            get
            {
                return this.clientCertCheckBox.Checked;
            }
            set
            {
                this.clientCertCheckBox.Checked = value;
            }
        }

        public Guid AppID
        {
            get { return this.appID; }
            set { this.appID = value; }
        }

        public HttpConfig.SslConfigItem SslConfig
        {
            get
            {
                // Starts from a copy of the original item when there is one, so fields this dialog
                // does not edit are carried over.
                HttpConfig.SslConfigItem editedConfig = this.originalSslItem == null ? 
                    new HttpConfig.SslConfigItem() : new HttpConfig.SslConfigItem(this.originalSslItem, true);
                editedConfig.Address = this.IpAddress;
                editedConfig.AppId = this.AppID;
                editedConfig.HashString = this.CertificateHash;
                editedConfig.Port = this.Port;
                editedConfig.CertStoreName = this.CertificateStore;
                editedConfig.ClientCertificate = this.clientCertCheckBox.Checked;
                // NeedUpdate is only ever set here, never cleared, and only when the edited copy
                // differs from the item originally passed in.
                if (!editedConfig.Equals(this.originalSslItem))
                    editedConfig.NeedUpdate = true;
                return editedConfig;
            }
            set
            {
                this.originalSslItem = value;
                if (value == null)
                {
                    this.editMode = false;
                    // A new blank item supplies the default field values for a new binding.
                    value = new HttpConfig.SslConfigItem();
                }
                else
                {
                    this.editMode = true;
                }
                this.AppID = value.AppId;
                this.Port = value.Port;
                // The store is set before the hash because the hash setter looks the certificate
                // up in CertificateStore.
                this.CertificateStore = value.CertStoreName;
                // Setting the hash refreshes the certificate fields from that store and turns the
                // OK button on or off.
                this.CertificateHash = value.HashString;
                this.IpAddress = value.Address;
                this.clientCertCheckBox.Checked = value.ClientCertificate;
            }
        }

        private void AddDropDownItem(String nic, String address, IpDropDownItem prevSelection, bool setSelection = false)
        {
            IpDropDownItem item = new IpDropDownItem(nic, address);
            int index = this.ipAddressComboBox.Items.Add(item);
            // An added item is selected if setSelection is true, if it equals the previous
            // selection, or if it is the first item in the list. So "any address" ends up selected
            // unless a later match replaces it.
            if (!setSelection && !item.Equals(prevSelection) && (this.ipAddressComboBox.Items.Count != 1))
            {
                return; // no need to set 
            }
            this.ipAddressComboBox.SelectedIndex = index;
        }

        private void PopulateIpAddressList()
        {
            // Captured before Clear so the same address can be selected again after the list is
            // rebuilt.
            IpDropDownItem lastItem = this.ipAddressComboBox.SelectedItem as IpDropDownItem;
            this.ipAddressComboBox.Items.Clear();
            this.AddDropDownItem(Properties.Resources.AnyHttpsIP, null, lastItem);
            Dictionary<String, List<String>> ipList = SystemUtilites.GetMachineIPs();
            foreach (String nic in ipList.Keys)
            {
                List<String> ipAddress = ipList[nic];
                foreach (String ip in ipAddress)
                {
                    this.AddDropDownItem(nic, ip, lastItem);
                }
            }
            this.AddDropDownItem(Properties.Resources.Loopback, "127.0.0.1", lastItem);
            this.AddDropDownItem(Properties.Resources.Loopback, "[::1]", lastItem);
        }

        private void UpdateCertInfo()
        {
            X509Certificate2 cert = this.GetCert();
            if (cert == null)
            {
                this.issuedToTextBox.Text = String.Empty;
                this.issuedByTextBox.Text = String.Empty;
                this.expiresOnTextBox.Text = String.Empty;
                this.publicKeyHashTextBox.Text = String.Empty;
                // OK stays disabled until the hash resolves to a certificate in the current store.
                // The thumbprint box is not cleared because it holds the hash itself.
                this.m_OKButton.Enabled = this.viewCertButton.Enabled = false;
                return;
            }
            this.issuedToTextBox.Text = X509CertHelper.GetCNValue(cert.Subject);
            this.issuedByTextBox.Text = X509CertHelper.GetCNValue(cert.Issuer);
            Int32? daysWarn = X509CertHelper.DaysToExpiration(cert);
            // A day count of zero or more uses the "in N days" text, for example 30 gives the
            // resource formatted with 30. A null or negative count is handed to
            // Utility.FormatCertDaysToExpire.
            String timewarn = (daysWarn.HasValue && daysWarn.Value >= 0) ? String.Format(Properties.Resources.InNdays, daysWarn.Value) : Utility.FormatCertDaysToExpire(daysWarn);
            this.expiresOnTextBox.Text = String.Format(Properties.Resources.CertExpirationInfo, timewarn, cert.NotAfter.ToShortDateString());
            this.publicKeyHashTextBox.Text = X509CertHelper.GetCertPublicKeyHash(cert);
            this.m_OKButton.Enabled = this.viewCertButton.Enabled = true;
        }

        public X509Certificate2 GetCert()
        {
            // Always searches the local-machine location, using the current store name and the
            // hash text.
            return X509CertHelper.FindCert(this.CertificateStore, this.CertificateHash, StoreLocation.LocalMachine);
        }

        public void DisplayCert()
        {
            // Shows an informational message naming the hash when no certificate is found.
            if (!this.DisplayCert(this.CertificateStore, StoreLocation.LocalMachine, this.CertificateHash))
            {
                String message = String.Format(Properties.Resources.CertNotFoundMsg, this.CertificateHash);
                MessageBox.Show(this, message, Properties.Resources.CertNotFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Display the X509Cert in the CryptoAPI Certificate Dialog
        /// </summary>
        protected bool DisplayCert(X509Certificate2 certToDisplay)
        {
            if (certToDisplay == null) return false;
            X509Certificate2UI.DisplayCertificate(certToDisplay, this.Handle);
            return true;
        }

        protected bool DisplayCert(String storeName, StoreLocation storeScope, String certHash)
        {
            X509Certificate2 certToDisplay;
            X509Store store = X509CertHelper.FindCertByHash(storeName, storeScope, out certToDisplay,
                                                                certHash);
            try
            {
                return this.DisplayCert(certToDisplay);
            }
            finally
            {
                // The store returned by the lookup is closed even if showing the certificate
                // dialog throws.
                if (store != null) store.Close();
            }
        }


        private void viewCertButton_Click(object sender, EventArgs e)
        {
            this.DisplayCert();
        }
        private void selectCertButton_Click(object sender, EventArgs e)
        {
            CertSelectionDialog dlg = new CertSelectionDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // A canceled selection or an empty hash leaves the current certificate unchanged.
            if (String.IsNullOrEmpty(dlg.SelectedCertificateHash))
                return;
            this.CertificateHash = dlg.SelectedCertificateHash;
        }

        private void SslEndpoingDialog_ValidateForm(object sender, EventArgs e)
        {
            ushort port;
            // Only checks that the text parses as 0 to 65535, so "65536" or an empty box is
            // flagged. It does not check whether the port is free.
            if (!ushort.TryParse(this.portNumberTextBox.Text, out port))
            {
                this.SetError(this.portNumberTextBox, Properties.Resources.InvalidPortValidationMsg);
            }
        }

        private void findFreePortButton_Click(object sender, EventArgs e)
        {
            // Goes through the Port setter, so both the text box and the stored fallback value are
            // updated.
            this.Port = SystemUtilites.FindFreeTcpPort();
        }


    }
}
