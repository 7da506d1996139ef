using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF;
using GARTARA.MonitoringCommons;
using Microsoft.Win32;
using Xunit;

namespace Explorer.Tests
{
    /// <summary>
    /// The main window's jobs (issue 6) through Main as the program opens it, under Xvfb.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the store is in place before Main
        /// builds its tree from it. Each test gets its own store and window.
        /// </summary>
        readonly StoreFixture store = new StoreFixture();
        readonly Main main;

        public MainWindowTests()
        {
            main = new Main();
            main.Show();
            // The shown window handles its pending messages before a test reads panes or the tree.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The window is disposed before the store it reads.
            main.Dispose();
            store.Dispose();
        }

        Control Pane(string name)
        {
            return Ui.F<Control>(main, name);
        }

        string VisiblePane()
        {
            // If more than one pane were visible, this order decides which one is reported. Null
            // means none is visible.
            foreach (string name in new[] { "hostProcessControl", "applicationSettingsControl", "cassiniAppManagementControl", "redirectionSettingsControl", "infoControl", "certMgmtControl" })
                if (Pane(name).Visible)
                    return name;
            return null;
        }

        [Fact]
        public void OpensOnTheInfoPaneWithTheHostsTheirApplicationsAndRedirections()
        {
            Assert.Equal("infoControl", VisiblePane());
            TreeView tree = Ui.Tree(main);
            Assert.Equal(new[] { "Shared D_ClrV4_AnyCpu host (Default)", "Blog", "Team host", "Legacy Cassini ASP.NET 1.x host" },
                tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal("Shop", tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("From URL: http://*:8083/", tree.Nodes[2].Nodes[0].Text);
            Assert.Equal("Old Cassini", tree.Nodes[3].Nodes[0].Text);
        }

        [Fact]
        public void TheTreeFollowsTheStore()
        {
            Ui.Select(main, "Shop");
            Metabase.UnregisterApplication(StoreFixture.ShopID);
            // The store was changed outside the window, so the tree is rebuilt before it is
            // checked. Losing the selected node falls back to the info pane.
            Ui.Call(Ui.F<HostsAndAppsControl>(main, "hostsAndAppsControl"), "RefreshTree");
            Assert.Null(Ui.Node(main, "Shop"));
            Assert.Equal("infoControl", VisiblePane());
        }

        [Fact]
        public void HostPaneRenamesRevertsRefusesAnEmptyNameAndDeletes()
        {
            Ui.Select(main, "Team host");
            Assert.Equal("hostProcessControl", VisiblePane());
            HostProcessControl pane = (HostProcessControl)Pane("hostProcessControl");
            TextBox name = Ui.F<TextBox>(pane, "hostNameTextBox");
            // The ID box shows the GUID upper-cased in braces, as "{XXXXXXXX-XXXX-...}".
            Assert.Equal("{" + StoreFixture.TeamHostID.ToString().ToUpperInvariant() + "}", Ui.F<TextBox>(pane, "hostIdTextBox").Text);

            // Spaces around the name are trimmed on save: "  Build host " is stored as "Build
            // host".
            name.Text = "  Build host ";
            Ui.Click(pane, "saveButton");
            Assert.Equal("Build host", store.Host(StoreFixture.TeamHostID).UIName);

            name.Text = "Other";
            // Revert does not reload the store: the saved "Build host" is not what comes back.
            Ui.Click(pane, "revertButton");
            Assert.Equal("Team host", name.Text);   // the name the tree handed to the pane

            // A name that is blank after trimming is refused with an error on the box, and the
            // stored name stays as it was.
            name.Text = " ";
            Ui.Click(pane, "saveButton");
            Assert.NotEmpty(Ui.F<ErrorProvider>(pane, "errorProvider").GetError(name));
            Assert.Equal("Build host", store.Host(StoreFixture.TeamHostID).UIName);

            var seen = Ui.Answering(() => Ui.Click(pane, "deleteHostButton"), "Yes");
            Assert.Contains(seen, s => s.Contains("Removing Host: Team host."));
            Assert.Null(store.Host(StoreFixture.TeamHostID));
            // Deleting the host also removes the redirection it held.
            Assert.Null(store.HostOf(StoreFixture.RedirID));
        }

        [Fact]
        public void HostPaneHidesEditingForSharedAndPrivateHosts()
        {
            Ui.Select(main, "Blog");
            HostProcessControl pane = (HostProcessControl)Pane("hostProcessControl");
            Assert.True(Ui.F<TextBox>(pane, "hostNameTextBox").ReadOnly);
            Assert.False(Ui.F<Button>(pane, "saveButton").Visible);
            Assert.False(Ui.F<Button>(pane, "createAppButton").Visible);
            Assert.True(Ui.F<Label>(pane, "privateHostInfoPanel").Visible);
        }

        [Fact]
        public void ButtonsAndHostMenuOpenTheRegistrationWizardForTheHost()
        {
            Ui.Select(main, "Legacy Cassini ASP.NET 1.x host");
            var seen = Ui.Answering(() => Ui.Click(Pane("hostProcessControl"), "createAppButton"), (string)null);
            Assert.Contains(seen, s => s.StartsWith("AppRegWizard"));

            seen = Ui.Answering(() => Ui.Click(main, "createAppButton"), (string)null);
            Assert.Contains(seen, s => s.StartsWith("AppRegWizard"));

            // The tree's context menu on a host goes to the host pane's menu of application kinds.
            Ui.Select(main, "Team host");
            HostProcessControl pane = (HostProcessControl)Pane("hostProcessControl");
            Ui.Call(main, "hostsAndAppsControl_PopupContextMenu", Ui.Node(main, "Team host"), new System.Drawing.Point(200, 200));
            ContextMenuStrip menu = Ui.F<ContextMenuStrip>(pane, "newAppOrSiteContextMenuStrip");
            Assert.True(menu.Visible);
            seen = Ui.Answering(() => Ui.F<ToolStripMenuItem>(pane, "newAppMenuItem").PerformClick(), (string)null);
            // The popup is closed by hand after the click, so it is not left showing for later
            // steps.
            menu.Close();
            Assert.Contains(seen, s => s.StartsWith("AppRegWizard"));
        }

        [Fact]
        public void MonitoringServiceShowsNotInstalledWithoutItsIcons()
        {
            MonitorServiceStatusControl status = Ui.F<MonitorServiceStatusControl>(main, "monitorServiceStatusControl");
            // The status is checked directly, so the label is current when it is read.
            Ui.F<ServiceMonitor>(status, "serviceMonitor").CheckStatus();
            Assert.Equal("Not installed", Ui.F<Label>(status, "serviceStatusLabel").Text);
            Assert.False(Ui.F<PictureBox>(status, "startServicePictureBox").Visible);
            Assert.False(Ui.F<PictureBox>(status, "stopServicePictureBox").Visible);
            Assert.False(Ui.F<PictureBox>(status, "restartServicePictureBox").Visible);
        }

        [Fact]
        public void AboutAcknowledgmentsDonateAndHome()
        {
            string log = Path.Combine(store.Folder, "open.log");
            // The stubs folder goes first on PATH, so its programs are found before any installed
            // ones. The log path reaches them through XDG_OPEN_LOG.
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            // The colon is the Unix PATH separator.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Ui.RepoRoot, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));

            string copyright = null;
            var seen = Ui.Answering(() => Ui.Call(main, "HelpAbout_Click", null, EventArgs.Empty), f =>
            {
                copyright = Ui.F<Label>(f, "copyrightLabel").Text;
                Ui.Call(f, "LinkClicked", Ui.F<LinkLabel>(f, "linkLabel3"), null);
                return null;
            });
            Assert.Contains("version N/A", copyright);
            Assert.Contains(seen, s => s.StartsWith("AboutForm"));

            seen = Ui.Answering(() => Ui.Call(main, "Acks_Click", null, EventArgs.Empty), (string)null);
            Assert.Contains(seen, s => s.StartsWith("ThanksForm: Acknowledgments"));

            Ui.Call(main, "proggyPictureBox_Click", null, EventArgs.Empty);
            // The link is opened by another process, so the log is polled rather than read at
            // once.
            WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("donate.aspx"));
            Assert.Contains("http://vendor.example/Support/", File.ReadAllText(log));

            Ui.Select(main, "Shop");
            Assert.Equal("applicationSettingsControl", VisiblePane());
            Ui.Call(main, "gpHpmePictureBox_Click", null, EventArgs.Empty);
            Assert.Equal("infoControl", VisiblePane());
            // Going home also clears the tree selection.
            Assert.Null(Ui.Tree(main).SelectedNode);
        }

        static void WaitFor(Func<bool> condition)
        {
            // This waits at most 100 tries 100 ms apart, about 10 s. It returns quietly on timeout
            // and leaves the failure to the assertion that follows.
            for (int i = 0; i < 100 && !condition(); i++)
                System.Threading.Thread.Sleep(100);
        }

        [Fact]
        public void PaneSwitchingFollowsTheSelection()
        {
            Ui.Select(main, "Shop");
            Assert.Equal("applicationSettingsControl", VisiblePane());
            Ui.Select(main, "Old Cassini");
            Assert.Equal("cassiniAppManagementControl", VisiblePane());
            Ui.Select(main, "From URL: http://*:8083/");
            Assert.Equal("redirectionSettingsControl", VisiblePane());
            Ui.Select(main, "Blog");
            Assert.Equal("hostProcessControl", VisiblePane());
            Assert.NotNull(((HostProcessControl)Pane("hostProcessControl")).HostProcessInfo);
            // The null is wrapped in an object array so the reflective call gets one null argument
            // rather than a null argument list. A null selection brings back the info pane and
            // clears the host pane's info.
            Ui.Call(main, "HostOrAppSelectionChanged", new object[] { null });
            Assert.Equal("infoControl", VisiblePane());
            Assert.Null(((HostProcessControl)Pane("hostProcessControl")).HostProcessInfo);
        }

        [Fact]
        public void FormatTimeSpanShowsDaysOnlyFromOneFullDay()
        {
            // Under a full day only hh:mm:ss is shown. From 24 hours on, a day count comes first,
            // so 23:59:59 is the longest value without one.
            Assert.Equal("05:06:00", HostProcessControl.FormatTimeSpan(new TimeSpan(5, 6, 0)));
            Assert.Equal("1 day(s) 02:03:04", HostProcessControl.FormatTimeSpan(new TimeSpan(1, 2, 3, 4)));
            Assert.Equal("23:59:59", HostProcessControl.FormatTimeSpan(new TimeSpan(23, 59, 59)));
        }

        [Fact]
        public void UninstallSwitchMatchesWithSlashesDashesAndAnyCase()
        {
            // One leading "/", "-" or "--" is ignored, and so is case. A dash inside the word is
            // not removed. Empty and null give false rather than an exception.
            Func<string, bool> match = a => (bool)Ui.Call(Ui.ProgramType, "CompareArg", a, "uninstall");
            Assert.True(match("uninstall"));
            Assert.True(match("/uninstall"));
            Assert.True(match("-Uninstall"));
            Assert.True(match("--UNINSTALL"));
            Assert.False(match("/uninstal"));
            Assert.False(match("/un-install"));
            Assert.False(match(""));
            Assert.False(match(null));
        }
    }
}
