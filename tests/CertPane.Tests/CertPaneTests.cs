using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF;
using GARTARA.Explorer.WF.CertManagement;
using GARTARA.Explorer.WF.Controls;
using GARTARA.Framework;
using ObnoRel.Framework;
using ObnoRel.Framework.WinForms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace CertPane.Tests
{
    /// <summary>The certificate pane's jobs, driven as a user would under Xvfb, with the stand-ins.</summary>
    public class CertPaneTests : IDisposable
    {
        /// <summary>
        /// Expected texts come from the Explorer's own resources, so the assertions follow its
        /// wording instead of copying it.
        /// </summary>
        static readonly ResourceManager texts = new ResourceManager("GARTARA.Explorer.WF.Properties.Resources", typeof(HttpConfig).Assembly);
        /// <summary>
        /// One CA key pair for all tests; every signed certificate has the same issuer, CN=Test CA.
        /// </summary>
        static readonly AsymmetricCipherKeyPair caKeys = NewKeys();
        /// <summary>
        /// A fresh common name per test instance. Dispose removes certificates by this name from
        /// machine-wide stores, so it touches only what this test made.
        /// </summary>
        readonly string cn = "panetest-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string temp = Path.Combine(Path.GetTempPath(), "certpane-" + Guid.NewGuid().ToString("N"));
        readonly Form host = new Form();
        readonly CertMgmtControl pane = new CertMgmtControl { Dock = DockStyle.Fill };

        public CertPaneTests()
        {
            Directory.CreateDirectory(temp);
            string bin = Path.GetDirectoryName(typeof(CertPaneTests).Assembly.Location);
            string netsh = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/netsh"));
            // xUnit builds an instance per test; the StartsWith check keeps the stub folder from
            // being prepended again each time. ':' is the Unix PATH separator.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(netsh))
                Environment.SetEnvironmentVariable("PATH", netsh + ":" + Environment.GetEnvironmentVariable("PATH"));
            // The SSL binding store and the config folder live under temp, so each test starts
            // with neither, and Dispose deletes both.
            Environment.SetEnvironmentVariable("NETSH_SSLCERT_STORE", Path.Combine(temp, "sslcert"));
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, temp);
            host.Controls.Add(pane);
            host.Show();
        }

        public void Dispose()
        {
            host.Dispose();
            foreach (string storeName in new[] { "MY", CSR.csrStoreName })
            {
                var store = new X509Store(storeName, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // findValidOnly is false because the test certificates chain to an untrusted Test
                // CA, and a valid-only search would leave them behind.
                foreach (X509Certificate2 c in store.Certificates.Find(X509FindType.FindBySubjectName, cn, false))
                    store.Remove(c);
                store.Close();
            }
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, null);
            Directory.Delete(temp, true);
        }

        static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            return generator.GenerateKeyPair();
        }

        static string SignAsCa(string csrPem)
        {
            // Convert.FromBase64String skips the line breaks left between the markers.
            var request = new Pkcs10CertificationRequest(Convert.FromBase64String(csrPem.Replace(CSR.csrStart, "").Replace(CSR.csrFinish, "")));
            var generator = new X509V3CertificateGenerator();
            // The tick count as serial gives a positive number that differs for calls made at
            // different ticks.
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(new X509Name("CN=Test CA"));
            generator.SetSubjectDN(request.GetCertificationRequestInfo().Subject);
            // Starts a day back, so the certificate is valid as soon as it is stored.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            // Noon, 40 days on: whole days from today's midnight, whatever the time of day the test runs.
            generator.SetNotAfter(DateTime.Today.AddDays(40).AddHours(12).ToUniversalTime());
            generator.SetPublicKey(request.GetPublicKey());
            var cert = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKeys.Private));
            // Wrapped in the pane's own certificate markers, the form that CSR.MergeX509 accepts.
            return CapiCert.certPrefix + Convert.ToBase64String(cert.GetEncoded()) + "\r\n" + CapiCert.certSuffix;
        }

        /// <summary>
        /// These are the pane's private fields, read by name, so renaming them in the pane breaks
        /// these lookups.
        /// </summary>
        CertStoreControl Main { get { return Modal.Field<MainCertStoreControl>(pane, "mainCertStoreControl"); } }
        CertStoreControl Requests { get { return Modal.Field<CsrCertStoreControl>(pane, "csrCertStoreControl"); } }

        static ListView List(CertStoreControl view) { return Modal.Field<ListView>(view, "certStoreListView"); }

        static ListViewItem Row(CertStoreControl view, string hash)
        {
            // Null when no row carries that hash; the tests use this to assert absence.
            return List(view).Items.Cast<ListViewItem>().FirstOrDefault(i => CertStoreControl.GetItemData(i).Hash == hash);
        }

        static string[] Cells(ListViewItem item) { return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray(); }

        /// <summary>The fields that OK and Cancel lie over, and "cut off" when the buttons pass the dialog's bottom edge.</summary>
        static string[] CoveredByButtons(ModalDialog d)
        {
            // Lists each visible non-button control whose bottom lies below OK's top, plus "cut
            // off" when OK reaches past the client area. With OK.Top at 200, a text box ending at
            // 210 is listed. Empty means the layout fits.
            return d.Controls.Cast<Control>().Where(c => !(c is Button) && c.Visible && c.Bottom > d.m_OKButton.Top).Select(c => c.Text + c.Name)
                .Concat(d.m_OKButton.Bottom > d.ClientSize.Height ? new[] { "cut off" } : new string[0]).ToArray();
        }

        string NewRequest(out X509Certificate2 request)
        {
            return CSR.GenerateCSR(null, true, "CN=" + cn + ", O=Pane", 1, true, out request);
        }

        X509Certificate2 NewCertInMy()
        {
            X509Certificate2 request;
            // The request is signed by the test CA and merged back, so the result lands in MY with
            // the request's key.
            return CSR.MergeX509(SignAsCa(NewRequest(out request)));
        }

        [Fact]
        public void Pane_ListsPersonalCertsWithUsage_AndPendingRequests_AndRefreshes()
        {
            var app = new WebAppConfigEntry { ID = Guid.NewGuid(), ApplicationName = "Shop" };
            Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, app, null);
            X509Certificate2 cert = NewCertInMy();
            // Port 9443 points at an ID that no registered application has, so its usage shows the
            // NonGartaraAppCertUsageItem text.
            HttpConfig.UpdateSslConfigItem(new HttpConfig.SslConfigItem { Port = 8443, HashString = cert.Thumbprint, AppId = app.ID });
            HttpConfig.UpdateSslConfigItem(new HttpConfig.SslConfigItem { Port = 9443, HashString = cert.Thumbprint, AppId = Guid.NewGuid() });
            X509Certificate2 request;
            NewRequest(out request);

            pane.RefreshGrids();

            Assert.Equal(new[] { "Issued To", "Expires", "Issued By", "Expiration Date", "Thumbprint", "Public Key Hash", "Used By" },
                List(Main).Columns.Cast<ColumnHeader>().Select(c => c.Text));
            // "In 40 days" rests on SignAsCa's NotAfter at noon, 40 days on.
            Assert.Equal(new[] { cn, "In 40 days", "Test CA", cert.GetExpirationDateString(), cert.Thumbprint, X509CertHelper.GetCertPublicKeyHash(cert),
                "8443:Shop, 9443:" + texts.GetString("NonGartaraAppCertUsageItem") }, Cells(Row(Main, cert.Thumbprint)));
            Assert.Equal(new[] { "Issued To", "Thumbprint", "Public Key Hash" }, List(Requests).Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal(new[] { cn, request.Thumbprint, X509CertHelper.GetCertPublicKeyHash(request) }, Cells(Row(Requests, request.Thumbprint)));
            // Each list shows only its own store, so the merged certificate is not among the
            // requests.
            Assert.Null(Row(Requests, cert.Thumbprint));

            // The certificate is deleted outside the pane; only the refresh button makes its row
            // go.
            X509CertHelper.DeleteCertificate("MY", StoreLocation.LocalMachine, cert.Thumbprint);
            Modal.Field<ToolStripButton>(Main, "refreshTbButton").PerformClick();
            Assert.Null(Row(Main, cert.Thumbprint));
        }

        [Fact]
        public void DaysToExpiryText_AndColour()
        {
            Assert.Equal("In 3 days", Utility.FormatCertDaysToExpire(3));
            Assert.Equal(texts.GetString("CertExpiredCellText"), Utility.FormatCertDaysToExpire(-1));
            // -1 is expired and red, 30 gives dark orange, and null gives gray.
            Assert.Equal(System.Drawing.Color.Red, CertStoreControl.ExpirationColor(-1));
            Assert.Equal(System.Drawing.Color.DarkOrange, CertStoreControl.ExpirationColor(30));
            Assert.Equal(System.Drawing.Color.Gray, CertStoreControl.ExpirationColor(null));
        }

        [Fact]
        public void CreateRequest_GoesIntoRequestStore_AndItsPemIsSaved_AfterAskingBeforeClosingUnsaved()
        {
            string pem = null, file = Path.Combine(temp, "request.csr.txt");
            string[] covered = null;
            // The handlers answer the windows in the order listed, so the list is the expected
            // sequence of dialogs. Closing the request unsaved asks first; answering No brings the
            // request dialog back so it can be saved.
            Modal.Run(() => ((CsrCertStoreControl)Requests).StartNewCertCreationFlow(),
                Modal.On<NewCertTypeSelectorDialog>(d => Modal.Field<Button>(d, "realCertButton").PerformClick()),
                Modal.On<CsrDialog>(d =>
                {
                    covered = CoveredByButtons(d);
                    d.CommonNameTextBox.Text = cn;
                    Modal.All(d).OfType<TextBox>().Single(t => t.Name == "S").Text = "Bavaria";
                    d.KeySizeKB = 1;
                    d.ExportablePrivateKey = true;
                    d.m_OKButton.PerformClick();
                }),
                Modal.Answer("OK", texts.GetString("LongProcessMsgBoxTitle")),
                Modal.On<PersistCsrDialog>(d => { pem = d.CSR; Modal.Click(d, "Close"); }),
                Modal.Answer("No", texts.GetString("AreYouSureQuerstion")),
                Modal.On<PersistCsrDialog>(d => Modal.Click(d, "Save\r\nto File")),
                form => form.Text == "Save As" && (Modal.All(form).OfType<ComboBox>().First(c => c.Text == "").Text = file) != null && Modal.Click(form, "Save"),
                Modal.Answer("OK", texts.GetString("DoneMsgBoxTitle")),
                Modal.On<PersistCsrDialog>(d => Modal.Click(d, "Close")));

            // No field of the request dialog lies under its buttons.
            Assert.Empty(covered);
            Assert.StartsWith(CSR.csrStart, pem);
            Assert.Equal(pem, File.ReadAllText(file));
            ListViewItem row = List(Requests).SelectedItems.Cast<ListViewItem>().Single();
            Assert.Equal(cn, row.Text);
            Assert.Contains("Bavaria", CertStoreControl.GetItemData(row).Cert.Subject);
            Assert.True(X509CertHelper.FindCert(CSR.csrStoreName, CertStoreControl.GetItemData(row).Hash).HasPrivateKey);
        }

        [Fact]
        public void SelfSignedTestCert_ReportsThatItsSigningFailed_AndLeavesNoRequestBehind()
        {
            int requests = X509CertHelper.GetAllStoreCertHashes(CSR.csrStoreName, StoreLocation.LocalMachine).Count;
            string message = null;
            Modal.Run(() => ((CsrCertStoreControl)Requests).StartNewCertCreationFlow(),
                Modal.On<NewCertTypeSelectorDialog>(d => Modal.Field<Button>(d, "selfSignedButton").PerformClick()),
                Modal.On<TestCertHostDialog>(d => { d.hostComboBox.CommonNameSlashHost = cn; d.m_OKButton.PerformClick(); }),
                form => (message = Modal.Texts(form)) != null && Modal.Click(form, "OK"));
            // Signing goes through crypt32, which only Windows has.
            Assert.Contains("crypt32", message);
            // The failed signing leaves the request store's count as it was.
            Assert.Equal(requests, X509CertHelper.GetAllStoreCertHashes(CSR.csrStoreName, StoreLocation.LocalMachine).Count);
            Assert.Null(X509CertHelper.FindSelfSignedCertByCN(cn));
        }

        [Fact]
        public void MergeSignedCert_RefusesNonPem_ThenMovesTheRequestIntoMyWithItsKey_AndOffersBackup()
        {
            X509Certificate2 request;
            string signed = SignAsCa(NewRequest(out request));
            pane.RefreshGrids();
            TextBox text = null;
            string error = null;
            // A text that is not PEM goes in first: the validation box is answered, and the dialog
            // stays open with an error on the text box. Then the signed certificate goes in, and
            // the backup offer is declined.
            Modal.Run(() => Modal.Field<ToolStripButton>(Requests, "mergeSignedCertTsButton").PerformClick(),
                Modal.On<MergeSignedCertDialog>(d => { text = Modal.Field<TextBox>(d, "csrTextBox"); text.Text = "not a certificate"; d.m_OKButton.PerformClick(); }),
                Modal.Answer("OK", "Input Validation Failed"),
                Modal.On<MergeSignedCertDialog>(d =>
                {
                    error = Modal.Field<ErrorProvider>(d, "m_errorProvider").GetError(text);
                    text.Text = signed;
                    d.m_OKButton.PerformClick();
                }),
                Modal.Answer("No", texts.GetString("BackupCertMsgBoxTitle")),
                Modal.Answer("OK"));

            Assert.Contains("-----BEGIN CERTIFICATE-----", error);
            X509Certificate2 merged = X509CertHelper.FindCertificates("MY", StoreLocation.LocalMachine, X509FindType.FindBySubjectName, cn)[0];
            // The merged certificate carries the private key generated with the request.
            Assert.True(merged.HasPrivateKey);
            Assert.NotNull(Row(Main, merged.Thumbprint));
            Assert.Null(Row(Requests, request.Thumbprint));
        }

        [Fact]
        public void ExportCertWithKeyToPfx_AndRenewItsRequestWithTheSameKey()
        {
            X509Certificate2 cert = NewCertInMy();
            Main.Populate(cert.Thumbprint);
            string pfx = Path.Combine(temp, "backup.pfx");
            string[] covered = null;
            Modal.Run(() => Modal.Field<ToolStripButton>(Main, "exportCertTsButton").PerformClick(),
                form => form.Text == "Save As" && (Modal.All(form).OfType<ComboBox>().First(c => c.Text == "").Text = pfx) != null && Modal.Click(form, "Save"),
                Modal.On<PfxPasswordDialog>(d =>
                {
                    covered = CoveredByButtons(d);
                    // Every text box gets the same password, so the password and its confirmation
                    // agree.
                    foreach (TextBox box in Modal.All(d).OfType<TextBox>())
                        box.Text = "secret";
                    d.m_OKButton.PerformClick();
                }));
            Assert.Empty(covered);
            var exported = new X509Certificate2(pfx, "secret");
            Assert.Equal(cert.Thumbprint, exported.Thumbprint);
            Assert.True(exported.HasPrivateKey);

            string pem = null;
            // Saved is set to true before Close, so no unsaved question is asked, unlike in the
            // request test.
            Modal.Run(() => Modal.Field<ToolStripButton>(Main, "renewCsrTsButton").PerformClick(),
                Modal.On<PersistCsrDialog>(d => { pem = d.CSR; d.Saved = true; Modal.Click(d, "Close"); }));

            Assert.StartsWith(CSR.csrStart, pem);
            ListViewItem row = List(Requests).SelectedItems.Cast<ListViewItem>().Single();
            X509Certificate2 renewal = CertStoreControl.GetItemData(row).Cert;
            // Renewal reuses the key, so the request has the certificate's public key.
            Assert.Equal(cert.GetPublicKeyString(), renewal.GetPublicKeyString());
        }

        [Fact]
        public void ImportWizard_AsksForPasswordAfterWrongOne_ThenImportsIntoMy()
        {
            X509Certificate2 cert = NewCertInMy();
            string pfx = Path.Combine(temp, "cert.pfx");
            X509CertHelper.ExportCertToFile("MY", StoreLocation.LocalMachine, cert.Thumbprint, pfx, X509ContentType.Pfx, "secret");
            // The certificate is removed from MY, so the later find proves the wizard put it back.
            X509CertHelper.DeleteCertificate("MY", StoreLocation.LocalMachine, cert.Thumbprint);

            var wizard = new ImportCertWizard(true, false);
            Modal.Field<TextBox>(wizard, "certPathTextBox").Text = pfx;
            TextBox password = Modal.Field<TextBox>(wizard, "passwordTextBox");
            password.Text = "wrong";
            // A wrong password fails the import, returns the wizard to the password page and puts
            // the error on that box.
            Assert.False(wizard.ImportCert());
            Assert.Same(Modal.Field<TabPage>(wizard, "pkeyPasswordTabPage"), Modal.Field<TabControl>(wizard, "tabControl").SelectedTab);
            Assert.Equal(texts.GetString("InvalidPasswordVlidationMsg"), Modal.Field<ErrorProvider>(wizard, "errorProvider").GetError(password));

            password.Text = "secret";
            Assert.True(wizard.ImportCert());
            Assert.True(X509CertHelper.FindCert("MY", cert.Thumbprint).HasPrivateKey);
        }

        [Fact]
        public void SslEndpointDialog_ChangesPortCertAndClientCerts_AndTheBindingIsStored()
        {
            var app = new WebAppConfigEntry { ID = Guid.NewGuid(), ApplicationName = "Shop" };
            Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, app, null);
            X509Certificate2 first = NewCertInMy(), second = NewCertInMy();
            HttpConfig.UpdateSslConfigItem(new HttpConfig.SslConfigItem { Port = 8443, HashString = first.Thumbprint, AppId = app.ID });
            pane.RefreshGrids();
            Row(Main, first.Thumbprint).Selected = true;
            var usedBy = Modal.Field<ToolStripMenuItem>(Main, "usageMenuItem");
            // The menu's Opening handler is called directly; it fills the Used By items from the
            // selected row.
            Modal.Call(Main, "certContextMenu_Opening", null, new System.ComponentModel.CancelEventArgs());
            Assert.Equal("https://*:8443/ Shop", usedBy.DropDownItems.Cast<ToolStripItem>().Single().Text);

            Modal.Run(() => usedBy.DropDownItems[0].PerformClick(),
                Modal.On<SslEndpoingDialog>(d =>
                {
                    Modal.Click(d, "Find Free Port");
                    Modal.Click(d, "Select Certificate...");
                }),
                Modal.On<CertSelectionDialog>(d => { d.SelectedCertificateHash = second.Thumbprint; d.m_OKButton.PerformClick(); }),
                Modal.On<SslEndpoingDialog>(d => { Modal.Field<CheckBox>(d, "clientCertCheckBox").Checked = true; d.m_OKButton.PerformClick(); }));

            // Single: the edit replaced the 8443 binding rather than adding a second one.
            HttpConfig.SslConfigItem stored = HttpConfig.GetSslConfigItems().Single();
            Assert.NotEqual(8443, stored.Port);
            Assert.True(SystemUtilites.IsPortFree(stored.Port, System.Net.IPAddress.Any));
            Assert.Equal(second.Thumbprint, stored.HashString);
            Assert.Equal(app.ID, stored.AppId);
            Assert.True(stored.ClientCertificate);
            Assert.Equal(stored.Port + ":Shop", Cells(Row(Main, second.Thumbprint)).Last());

            // An edited binding's certificate is looked up in the binding's own store.
            X509Certificate2 request;
            NewRequest(out request);
            using (var inRequests = new SslEndpoingDialog(app.ID) { SslConfig = new HttpConfig.SslConfigItem { Port = 8444, HashString = request.Thumbprint, AppId = app.ID, CertStoreName = CSR.csrStoreName } })
            {
                Assert.Equal(cn, Modal.Field<TextBox>(inRequests, "issuedToTextBox").Text);
                Assert.True(inRequests.m_OKButton.Enabled);
            }

            // A new endpoint does not keep a port that is in use.
            var busy = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, 0);
            busy.Start();
            // Port 0 lets the OS choose a free port, and the listener keeps it busy while the
            // dialog is open.
            string port = ((System.Net.IPEndPoint)busy.LocalEndpoint).Port.ToString(), shown = null;
            var dialog = new SslEndpoingDialog(app.ID);
            Modal.Field<TextBox>(dialog, "portNumberTextBox").Text = port;
            Modal.Run(() => dialog.ShowDialog(host),
                Modal.On<SslEndpoingDialog>(d => { shown = Modal.Field<TextBox>(d, "portNumberTextBox").Text; d.m_cancelButton.PerformClick(); }));
            busy.Stop();
            Assert.NotEqual(port, shown);
        }
    }
}
