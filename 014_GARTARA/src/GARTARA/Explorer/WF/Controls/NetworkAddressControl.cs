using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// The listen addresses of an application or redirection, added and edited through the
    /// listen address dialog. In legacy Cassini mode there is one address, on all hosts ("*").
    /// </summary>
    public class NetworkAddressControl : UserControl
    {
        private IContainer components;
        private ListBox addressListBox;
        private Button addButton;
        private Button editButton;
        private Button removeButton;
        private Label addressesLabel;
        private ErrorProvider errorProvider;
        private bool legacyCassiniMode;

        public NetworkAddressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stored. It takes effect at the next Add or validation, and an extra address already
        /// in the list stays until validation rejects it.
        /// </summary>
        public void SetLegacyCassiniMode(bool legacyCassiniMode)
        {
            this.legacyCassiniMode = legacyCassiniMode;
        }

        [Browsable(false)]
        public ListenAddress[] ListenAddresses
        {
            // Returns a fresh array each call, so changing the array does not change the list.
            get
            {
                List<ListenAddress> list = new List<ListenAddress>();
                foreach (ListenAddress address in addressListBox.Items)
                    list.Add(address);
                return list.ToArray();
            }
            set
            {
                // A null value leaves the list empty.
                addressListBox.Items.Clear();
                if (value != null)
                    foreach (ListenAddress address in value)
                        addressListBox.Items.Add(address);
                // Clearing the list drops the selection, so Edit and Remove are refreshed here.
                UpdateButtons();
            }
        }

        /// <summary>
        /// The port of the (only) listen address of a legacy Cassini application.
        /// </summary>
        public int GetCassinAppPort()
        {
            // Expects at least one address and throws on an empty list, so call it only after
            // ValidateSettings has passed.
            string hostNameSlash;
            return ((ListenAddress)addressListBox.Items[0]).GetUri(out hostNameSlash).Port;
        }

        public void ClearErrors()
        {
            Utility.ClearErrors(this, errorProvider);
        }

        /// <summary>
        /// At least one address (exactly one in legacy Cassini mode), each a valid URL with a port.
        /// </summary>
        public bool ValidateSettings()
        {
            // Clears earlier messages first, so a passing check leaves no stale error showing.
            ClearErrors();
            if (addressListBox.Items.Count == 0)
            {
                errorProvider.SetError(addressListBox, Resources.NetworkAddressIsRequiredValidationMsg);
                return false;
            }
            if (legacyCassiniMode && addressListBox.Items.Count > 1)
            {
                errorProvider.SetError(addressListBox, Resources.OnlyOneListenAddresForCassini);
                return false;
            }
            foreach (ListenAddress address in addressListBox.Items)
            {
                try
                {
                    string hostNameSlash;
                    Uri uri = address.GetUri(out hostNameSlash);
                    // Only ports 1 to 65535 pass. Any exception from GetUri is reported the same
                    // way, naming the first bad address.
                    if (uri.Port <= 0 || uri.Port > UInt16.MaxValue)
                        throw new UriFormatException();
                }
                catch (Exception)
                {
                    errorProvider.SetError(addressListBox, Resources.InvalidPortValidationMsg + " " + address);
                    return false;
                }
            }
            return true;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Refuses a second address before the dialog opens, rather than after the user has
            // filled it in.
            if (legacyCassiniMode && addressListBox.Items.Count > 0)
            {
                MessageBox.Show(this, Resources.OnlyOneListenAddresForCassini, Resources.CassiniLimitationMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (ListenAddressDialog dlg = new ListenAddressDialog(legacyCassiniMode))
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    addressListBox.SelectedIndex = addressListBox.Items.Add(dlg.ListenAddress);
            UpdateButtons();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            // Double-clicking the list also lands here, and with nothing selected it does nothing.
            int index = addressListBox.SelectedIndex;
            if (index < 0)
                return;
            using (ListenAddressDialog dlg = new ListenAddressDialog(legacyCassiniMode))
            {
                dlg.ListenAddress = (ListenAddress)addressListBox.Items[index];
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    addressListBox.Items[index] = dlg.ListenAddress;
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Removal leaves nothing selected, so the buttons are refreshed.
            if (addressListBox.SelectedIndex >= 0)
                addressListBox.Items.RemoveAt(addressListBox.SelectedIndex);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            editButton.Enabled = removeButton.Enabled = addressListBox.SelectedIndex >= 0;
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
            this.addressesLabel = new Label();
            this.addressListBox = new ListBox();
            this.addButton = new Button();
            this.editButton = new Button();
            this.removeButton = new Button();
            this.errorProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            this.addressesLabel.AutoSize = true;
            this.addressesLabel.Location = new Point(3, 6);
            this.addressesLabel.Text = "&Listen addresses (URLs):";
            this.addressListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.addressListBox.IntegralHeight = false;
            this.addressListBox.Location = new Point(6, 24);
            this.addressListBox.Size = new Size(300, 150);
            this.addressListBox.TabIndex = 1;
            this.addressListBox.SelectedIndexChanged += delegate { UpdateButtons(); };
            this.addressListBox.DoubleClick += new EventHandler(this.editButton_Click);
            this.addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addButton.Location = new Point(320, 24);
            this.addButton.Size = new Size(90, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "&Add...";
            this.addButton.Click += new EventHandler(this.addButton_Click);
            this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.editButton.Location = new Point(320, 53);
            this.editButton.Size = new Size(90, 23);
            this.editButton.TabIndex = 3;
            this.editButton.Text = "&Edit...";
            this.editButton.Click += new EventHandler(this.editButton_Click);
            this.removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeButton.Location = new Point(320, 82);
            this.removeButton.Size = new Size(90, 23);
            this.removeButton.TabIndex = 4;
            this.removeButton.Text = "&Remove";
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            this.errorProvider.ContainerControl = this;
            this.Controls.Add(this.addressesLabel);
            this.Controls.Add(this.addressListBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.removeButton);
            this.Name = "NetworkAddressControl";
            this.Size = new Size(430, 190);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
