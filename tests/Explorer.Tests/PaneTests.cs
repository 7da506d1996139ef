using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF;
using GARTARA.Explorer.WF.Controls;
using Xunit;

namespace Explorer.Tests
{
    /// <summary>
    /// The application, legacy Cassini and redirection panes and the listen address dialog (issue 7),
    /// as Main shows them for the tree's selection, under Xvfb.
    /// </summary>
    public class PaneTests : IDisposable
    {
        readonly StoreFixture store = new StoreFixture();
        readonly Main main;

        public PaneTests()
        {
            main = new Main();
            main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            main.Dispose();
            store.Dispose();
        }

        /// <summary>
        /// The pane for the node must be visible. Cassini and redirection panes are also handled
        /// through this type.
        /// </summary>
        ApplicationSettingsControl Select(string node, string pane)
        {
            Ui.Select(main, node);
            ApplicationSettingsControl ctrl = Ui.F<ApplicationSettingsControl>(main, pane);
            Assert.True(ctrl.Visible);
            return ctrl;
        }

        static string Error(Control owner, string provider, Control field)
        {
            return Ui.F<ErrorProvider>(owner, provider).GetError(field);
        }

        static WebAppConfigEntry StoredApp(Guid id)
        {
            return Metabase.GetWebAppEntry(id, false);
        }

        static RedirectionConfigEntry StoredRedirection()
        {
            // The redirection is searched across all hosts. The result is null once it is deleted.
            return Metabase.GetHostProcesses().SelectMany(h => h.Redirections).FirstOrDefault(r => r.ID == StoreFixture.RedirID);
        }

        /// <summary>Adds a listen address through the dialog, on the port Find Free Port gives.</summary>
        static string AddAddressWithFreePort(NetworkAddressControl network)
        {
            string port = null;
            var seen = Ui.Answering(() => Ui.Click(network, "addButton"), f =>
            {
                // The port box is cleared first so Find Free Port fills it. The value is read back
                // to know which address was stored.
                Ui.F<TextBox>(f, "portTextBox").Text = "";
                Ui.Click(f, "findFreePortButton");
                port = Ui.F<TextBox>(f, "portTextBox").Text;
                // Answering "OK" accepts the dialog, so the address is added to the list.
                return "OK";
            });
            // Single throws unless exactly one dialog was shown. Its text before the first colon
            // names the dialog.
            Assert.Equal("ListenAddressDialog", seen.Single().Split(':')[0]);
            return port;
        }

        [Fact]
        public void ApplicationSettingsOnFourTabsAreSavedShownAgainAndReverted()
        {
            ApplicationSettingsControl pane = Select("Shop", "applicationSettingsControl");
            string other = Directory.CreateDirectory(Path.Combine(store.Folder, "other")).FullName;
            AppPhysicalLocationControl location = Ui.F<AppPhysicalLocationControl>(pane, "appPhysicalLocationCtrl");
            location.PhysicalDirectory = other;
            location.ApplicationDescription = "The shop";
            TabControl tabs = Ui.F<TabControl>(pane, "appSettingsTabControl");
            tabs.SelectedTab = tabs.TabPages[1];   // a button is pressed where it is seen
            string port = AddAddressWithFreePort(Ui.F<NetworkAddressControl>(pane, "networkAddressCtrl"));
            MiscAppSettingsCtrl misc = Ui.F<MiscAppSettingsCtrl>(pane, "miscAppSettingsCtrl");
            // The chained assignment sets all four flags to true.
            misc.CompressResponse = misc.BypassAppServerForStaticContent = misc.ImpersonateWindowsIdentityForStaticContent = misc.AllowDirectoryListing = true;
            misc.KeepLoadedUrl = "keep/ping.aspx";
            // Entries are lower-cased, "*" is dropped and a leading dot is added: "ASPX, *.ashx"
            // gives ".aspx" and ".ashx".
            Ui.F<TextBox>(misc, "dynamicFileExTextBox").Text = "ASPX, *.ashx";
            // Prohibited folders are entered one per line.
            Ui.F<TextBox>(misc, "prohibitedDirectoriesTextBox").Text = "App_Data\r\nlogs";
            AuthenticationControl auth = Ui.F<AuthenticationControl>(pane, "authenticationCtrl");
            auth.AuthenicationMode = AuthenticationSchemes.Basic | AuthenticationSchemes.Ntlm;
            auth.BasicAndDigestRealm = "shop";
            auth.BasicAuthAgainstWindows = true;
            Ui.Click(pane, "saveButton");

            WebAppConfigEntry app = StoredApp(StoreFixture.ShopID);
            Assert.Equal(other, app.PhysicalDirectory);
            Assert.Equal("The shop", app.ApplicationDescription);
            // The existing 8081 address stays first and the added one follows it.
            Assert.Equal(new[] { "http://*:8081/", "http://*:" + port + "/" }, app.ListenAddresses.Select(a => a.Url).ToArray());
            Assert.True(app.CompressResponseIfPossible && app.BypassAppServerForStaticContent && app.ImpersonateWindowsIdentityForStaticContent && app.AllowDirectoryListing);
            Assert.Equal("keep/ping.aspx", app.RelativePingPath);
            Assert.Equal(new[] { ".aspx", ".ashx" }, app.DynamicExtensions.ToArray());
            Assert.Equal(new[] { "App_Data", "logs" }, app.ProhibitedFolders.ToArray());
            Assert.Equal(AuthenticationSchemes.Basic | AuthenticationSchemes.Ntlm, app.AuthenicationMode);
            Assert.Equal("shop", app.BasicAndDigestRealm);
            Assert.True(app.BasicAuthAgainstWindows);

            // As after a restart: a new window shows what is stored.
            using (Main again = new Main())
            {
                again.Show();
                Ui.Select(again, "Shop");
                ApplicationSettingsControl shown = Ui.F<ApplicationSettingsControl>(again, "applicationSettingsControl");
                Assert.Equal(other, Ui.F<AppPhysicalLocationControl>(shown, "appPhysicalLocationCtrl").PhysicalDirectory);
                Assert.Equal(2, Ui.F<NetworkAddressControl>(shown, "networkAddressCtrl").ListenAddresses.Length);
                // Extensions are shown back joined with ", ".
                Assert.Equal(".aspx, .ashx", Ui.F<TextBox>(Ui.F<MiscAppSettingsCtrl>(shown, "miscAppSettingsCtrl"), "dynamicFileExTextBox").Text);
                Assert.Equal(AuthenticationSchemes.Basic | AuthenticationSchemes.Ntlm, Ui.F<AuthenticationControl>(shown, "authenticationCtrl").AuthenicationMode);
            }

            // Revert returns to the last saved values, not to the store's first site or the
            // cleared compression flag.
            location.PhysicalDirectory = store.Site;
            misc.CompressResponse = false;
            Ui.Click(pane, "revertButton");
            Assert.Equal(other, location.PhysicalDirectory);
            Assert.True(misc.CompressResponse);
        }

        [Fact]
        public void UnregisterAndMoveAnApplication()
        {
            ApplicationSettingsControl pane = Select("Shop", "applicationSettingsControl");
            Ui.Click(pane, "moveToHostButton");
            ContextMenuStrip hosts = Ui.F<ContextMenuStrip>(pane, "hostsContextMenuStrip");
            // Among existing hosts only Team host is offered. The last item moves the application
            // to a new shared host.
            Assert.Equal(new[] { "Team host", "Move To a New Shared Host..." }, hosts.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            hosts.Items[0].PerformClick();
            // The popup is closed by hand after the item is clicked.
            hosts.Close();
            Assert.Equal(StoreFixture.TeamHostID, store.HostOf(StoreFixture.ShopID).HostID);

            // The tree is rebuilt after the store change, so the node now sits under Team host.
            Ui.Call(Ui.F<HostsAndAppsControl>(main, "hostsAndAppsControl"), "RefreshTree");
            Assert.Equal("Team host", Ui.Node(main, "Shop").Parent.Text);
            var seen = Ui.Answering(() => Ui.Click(pane, "unregAppButton"), "Yes");
            // The confirmation names both the application and the host it is on.
            Assert.Contains(seen, s => s.Contains("unregister application Shop") && s.Contains("host Team host"));
            Assert.Null(store.HostOf(StoreFixture.ShopID));
            Ui.Call(Ui.F<HostsAndAppsControl>(main, "hostsAndAppsControl"), "RefreshTree");
            Assert.Null(Ui.Node(main, "Shop"));
        }

        [Fact]
        public void LegacyCassiniApplicationRegistersMovesBetweenRuntimesAndUnregisters()
        {
            ApplicationSettingsControl pane = Select("Old Cassini", "cassiniAppManagementControl");
            Assert.Equal(new[] { "Physical Location", "Network Address" },
                Ui.F<TabControl>(pane, "appSettingsTabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
            Button move = Ui.F<Button>(pane, "moveToHostButton");
            // "\r\n" breaks the button text over two lines. The text names the runtime the
            // application moves to.
            Assert.Equal("Change ASP.NET\r\nto v. 2.0 and 3.x", move.Text);

            Ui.F<AppPhysicalLocationControl>(pane, "appPhysicalLocationCtrl").ApplicationDescription = "registered again";
            Ui.Click(pane, "saveButton");
            Assert.Equal("registered again", StoredApp(StoreFixture.CassiniID).ApplicationDescription);
            // Saving a legacy Cassini application keeps it on the 1.x host.
            Assert.Equal(AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID, store.HostOf(StoreFixture.CassiniID).HostID);

            Ui.Click(pane, "moveToHostButton");
            HostProcessConfigEntry v2 = store.HostOf(StoreFixture.CassiniID);
            Assert.True(v2.IsLegacyCassiniHost);
            // The move goes to another legacy Cassini host and keeps the listen address.
            Assert.NotEqual(AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID, v2.HostID);
            Assert.Equal(new[] { "http://*:8084/" }, StoredApp(StoreFixture.CassiniID).ListenAddresses.Select(a => a.Url).ToArray());

            Ui.Call(Ui.F<HostsAndAppsControl>(main, "hostsAndAppsControl"), "RefreshTree");
            // After the refresh the button offers the way back to 1.x.
            Assert.Equal("Change ASP.NET\r\nto v. 1.x", move.Text);
            Ui.Click(pane, "moveToHostButton");
            Assert.Equal(AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID, store.HostOf(StoreFixture.CassiniID).HostID);

            Ui.Answering(() => Ui.Click(pane, "unregAppButton"), "Yes");
            Assert.Null(store.HostOf(StoreFixture.CassiniID));
        }

        [Fact]
        public void RedirectionTargetCodeAndRedirectAllAreSavedAndItIsDeleted()
        {
            ApplicationSettingsControl pane = Select("From URL: http://*:8083/", "redirectionSettingsControl");
            RedirectionDestCtrl dest = Ui.F<RedirectionDestCtrl>(pane, "redirectionDestCtrl");
            Assert.Equal(new Uri("http://example.org/new/"), dest.RedirectionUrl);
            // The fixture's redirection starts as a 302 to example.org/new/.
            Assert.Equal(RedirectCode.Found302, dest.RedirectionCode);
            dest.RedirectionUrl = new Uri("https://example.net/moved/");
            dest.RedirectionCode = RedirectCode.TemporaryRedirect307;
            dest.ReidrectAllToOne = true;
            Ui.Click(pane, "saveButton");

            RedirectionConfigEntry stored = StoredRedirection();
            Assert.Equal("https://example.net/moved/", stored.RedirectTo);
            Assert.Equal(RedirectCode.TemporaryRedirect307, stored.RedirectionCode);
            Assert.True(stored.RedirectAllToOne);
            // Saving keeps the redirection on its host.
            Assert.Equal(StoreFixture.TeamHostID, store.HostOf(StoreFixture.RedirID).HostID);

            var seen = Ui.Answering(() => Ui.Click(pane, "unregAppButton"), "Yes");
            Assert.Contains(seen, s => s.Contains("unregister redirection http://*:8083/"));
            Assert.Null(StoredRedirection());
        }

        [Fact]
        public void BadInputIsMarkedAndNothingIsSaved()
        {
            // The store file is read first so the end of the test can compare it text for text.
            string before = File.ReadAllText(Path.Combine(store.Folder, Metabase.StoreFileName));
            ApplicationSettingsControl pane = Select("Shop", "applicationSettingsControl");
            NetworkAddressControl network = Ui.F<NetworkAddressControl>(pane, "networkAddressCtrl");
            MiscAppSettingsCtrl misc = Ui.F<MiscAppSettingsCtrl>(pane, "miscAppSettingsCtrl");
            TabControl tabs = Ui.F<TabControl>(pane, "appSettingsTabControl");

            // An empty address list is refused with an error on the list box, and the Network
            // Address tab is brought forward.
            network.ListenAddresses = new ListenAddress[0];
            Ui.Click(pane, "saveButton");
            Assert.Equal("Network address is required.", Error(network, "errorProvider", Ui.F<ListBox>(network, "addressListBox")));
            Assert.Equal("Network Address", tabs.SelectedTab.Text);

            // 99999 is above 65535, the highest TCP port.
            network.ListenAddresses = new[] { new ListenAddress("http://*:99999/") };
            Ui.Click(pane, "saveButton");
            Assert.StartsWith("Invalid port number.", Error(network, "errorProvider", Ui.F<ListBox>(network, "addressListBox")));

            // A valid address is put back so the next save reaches the later checks.
            network.ListenAddresses = new[] { new ListenAddress("http://*:8081/") };
            tabs.SelectedTab = tabs.TabPages[2];   // the ping URL is checked where it is seen
            // A ping path that climbs out of the application folder with ".." is refused, and its
            // tab is brought forward.
            misc.KeepLoadedUrl = "../outside/ping.aspx";
            Ui.Click(pane, "saveButton");
            Assert.NotEmpty(Error(misc, "errorProvider", misc.pingPathTextBox));
            Assert.Equal("Misc. Settings", tabs.SelectedTab.Text);

            // The ping path is cleared so only the prohibited folders fail. An entry holding a
            // slash is refused, and the error quotes it.
            misc.KeepLoadedUrl = null;
            misc.ProhibitedFolders = new[] { "App_Data", "logs/old" };
            Ui.Click(pane, "saveButton");
            Assert.Contains("\"logs/old\"", Error(misc, "errorProvider", Ui.F<TextBox>(misc, "prohibitedDirectoriesTextBox")));

            // A physical directory that does not exist is refused, and the Physical Location tab
            // is brought forward.
            Ui.F<AppPhysicalLocationControl>(pane, "appPhysicalLocationCtrl").PhysicalDirectory = Path.Combine(store.Folder, "missing");
            Ui.Click(pane, "saveButton");
            Assert.Equal("Physical Location", tabs.SelectedTab.Text);

            ApplicationSettingsControl redirPane = Select("From URL: http://*:8083/", "redirectionSettingsControl");
            RedirectionDestCtrl dest = Ui.F<RedirectionDestCtrl>(redirPane, "redirectionDestCtrl");
            // A redirection without a target URL is refused.
            dest.RedirectionUrl = null;
            Ui.Click(redirPane, "saveButton");
            Assert.Equal("Target URL is required.", Error(dest, "errorProvider", Ui.F<TextBox>(dest, "redirToUrlTextBox")));

            // Every refused save above left the store file exactly as it was before the test.
            Assert.Equal(before, File.ReadAllText(Path.Combine(store.Folder, Metabase.StoreFileName)));
        }

        [Fact]
        public void ListenAddressDialogReadsWritesAndChecksAddresses()
        {
            using (ListenAddressDialog dlg = new ListenAddressDialog(false))
            {
                // "+" selects the any-plus choice, and the URL comes back unchanged.
                dlg.ListenAddress = new ListenAddress("http://+:8090/");
                Assert.True(Ui.F<RadioButton>(dlg, "anyPlusRadioButton").Checked);
                Assert.Equal("http://+:8090/", dlg.ListenAddress.Url);

                dlg.ListenAddress = new ListenAddress("http://shop.example:81/");
                Assert.True(Ui.F<RadioButton>(dlg, "hostOrIpAddressRadioButton").Checked);
                Assert.Equal("http://shop.example:81/", dlg.ListenAddress.Url);

                TextBox port = Ui.F<TextBox>(dlg, "portTextBox");
                ErrorProvider errors = Ui.F<ErrorProvider>(dlg, "errorProvider");
                // A port with a non-digit is refused.
                port.Text = "80a";
                Assert.False((bool)Ui.Call(dlg, "ValidateSettings"));
                Assert.Equal("Invalid port number.", errors.GetError(port));

                port.Text = "81";
                // A host of spaces counts as no host.
                Ui.F<HostComboBox>(dlg, "hostComboBox").CommonNameSlashHost = " ";
                Assert.False((bool)Ui.Call(dlg, "ValidateSettings"));
                Assert.Equal("Host name or IP address must be specified.", errors.GetError(Ui.F<HostComboBox>(dlg, "hostComboBox")));

                // A space inside the host makes it invalid.
                Ui.F<HostComboBox>(dlg, "hostComboBox").CommonNameSlashHost = "bad host";
                Assert.False((bool)Ui.Call(dlg, "ValidateSettings"));
                Assert.Equal("Invalid host, IP address or asterisk.", errors.GetError(Ui.F<HostComboBox>(dlg, "hostComboBox")));

                // A bracketed IPv6 literal is accepted and kept in brackets.
                Ui.F<HostComboBox>(dlg, "hostComboBox").CommonNameSlashHost = "[::1]";
                Assert.True((bool)Ui.Call(dlg, "ValidateSettings"));
                Assert.Equal("http://[::1]:81/", dlg.ListenAddress.Url);
            }
            using (ListenAddressDialog legacy = new ListenAddressDialog(true))
            {
                Ui.F<HostComboBox>(legacy, "hostComboBox").CommonNameSlashHost = "shop.example";
                Ui.F<TextBox>(legacy, "portTextBox").Text = "8085";
                // In legacy mode the typed host is not used, and the address listens on "*".
                Assert.Equal("http://*:8085/", legacy.ListenAddress.Url);
            }
        }

        [Fact]
        public void TheFileViewStyleChosenIsKeptInTheSettingsWhenTheWindowCloses()
        {
            ApplicationSettingsControl pane = Select("Shop", "applicationSettingsControl");
            ComboBox style = Ui.F<ComboBox>(Ui.F<FileExplorerControl>(pane, "fileExplorerControl"), "viewStyleComboBox");
            style.SelectedItem = LogicNP.FileViewControl.ViewStyles.Details;
            Assert.Equal(LogicNP.FileViewControl.ViewStyles.Details, FileExplorerControl.GlobalViewStyle);

            // ServeMainCourse returns only after its window closes. A WinForms timer ticks on this
            // thread inside that loop and closes the window after half a second.
            using (Timer close = new Timer { Interval = 500 })
            {
                close.Tick += delegate { Ui.F<Main>(Ui.ProgramType, "mainForm").Close(); };
                close.Start();
                // Closing the window through the program's own loop is what writes the view style
                // into the settings.
                Ui.Call(Ui.ProgramType, "ServeMainCourse");
            }
            // The settings type is reached by name through reflection, and the value is read from
            // its Default instance.
            Type settings = typeof(Main).Assembly.GetType("GARTARA.Explorer.WF.Properties.Settings");
            object stored = settings.GetProperty("FileExplorerViewStyle").GetValue(settings.GetProperty("Default").GetValue(null));
            Assert.Equal(LogicNP.FileViewControl.ViewStyles.Details, stored);
            // GlobalViewStyle is static and outlives this test. It is reset so later tests start
            // with no chosen style.
            FileExplorerControl.GlobalViewStyle = null;
        }

        [Fact]
        public void DynamicExtensionsAreMassagedAndBlanksDropped()
        {
            MiscAppSettingsCtrl misc = new MiscAppSettingsCtrl();
            // Blank entries and the trailing comma are dropped, and ".Js" is lower-cased.
            Ui.F<TextBox>(misc, "dynamicFileExTextBox").Text = "ASPX, *.ashx, , .Js,";
            Assert.Equal(new[] { ".aspx", ".ashx", ".js" }, misc.DynamicFileExtensions);
            // The setter formats the same way: "PHP" gives ".php", blanks are dropped and "*" is
            // removed.
            misc.DynamicFileExtensions = new[] { "PHP", " ", "*.cgi" };
            Assert.Equal(".php, .cgi", Ui.F<TextBox>(misc, "dynamicFileExTextBox").Text);
        }

        [Fact]
        public void PingPathNeedsAValidPathAndAnExistingApplicationFolder()
        {
            MiscAppSettingsCtrl misc = new MiscAppSettingsCtrl();
            misc.KeepLoadedUrl = "keep/ping.aspx";
            // A ping path is refused while no application folder is set.
            Assert.False(misc.ValidateSettings());
            Assert.Equal("Application root directory must be set if Ping Request Path is set.", Ui.F<ErrorProvider>(misc, "errorProvider").GetError(misc.pingPathTextBox));

            misc.SetAppDirectory(Path.Combine(store.Folder, "missing"));
            Assert.False(misc.ValidateSettings());
            Assert.Contains("does not exist", Ui.F<ErrorProvider>(misc, "errorProvider").GetError(misc.pingPathTextBox));

            misc.SetAppDirectory(store.Site);
            Assert.True(misc.ValidateSettings());
            // Even with a valid folder, a path leaving it through ".." is refused.
            misc.KeepLoadedUrl = "../ping.aspx";
            Assert.False(misc.ValidateSettings());
        }

        [Fact]
        public void RedirectCodesMapToTheirRadioButtons()
        {
            RedirectionDestCtrl dest = new RedirectionDestCtrl();
            // Each code checks its own radio button and reads back as the same code, so the
            // mapping holds both ways.
            foreach (var pair in new[] { Tuple.Create(RedirectCode.MovedPermanently301, "redirPermCodeRadioButton"),
                Tuple.Create(RedirectCode.Found302, "redirFoundCodeRadioButton"), Tuple.Create(RedirectCode.TemporaryRedirect307, "redirTempCodeRadioButton") })
            {
                dest.RedirectionCode = pair.Item1;
                Assert.True(Ui.F<RadioButton>(dest, pair.Item2).Checked);
                Assert.Equal(pair.Item1, dest.RedirectionCode);
            }
        }
    }
}
