using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF;
using GARTARA.MonitoringCommons;
using Microsoft.Win32;
using Xunit;

namespace Explorer.Tests
{
    /// <summary>
    /// The jobs that reach other processes: recycling through the monitoring service stand-in,
    /// uninstalling through the msiexec stand-in, and the start refused to a user who is no administrator.
    /// </summary>
    public class ProcessTests : IDisposable
    {
        readonly StoreFixture store = new StoreFixture();

        public void Dispose()
        {
            store.Dispose();
        }

        static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(200);
            }
        }

        [Fact]
        public void RecycleReplacesTheHostProcess()
        {
            RemoveSockets();
            Process monitorProcess = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(Ui.RepoRoot, "stubs", "MonitoringService", "bin", "Release", "GARTARA.MonitoringService.exe") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            monitorProcess.OutputDataReceived += delegate { };
            monitorProcess.BeginOutputReadLine();
            Ui.SetStatic(Ui.ProgramType, "monitorCommChannel", MonitoringRemote.RegisterMonitorClientChannel());
            Guid hostID = store.HostOf(StoreFixture.ShopID).HostID;
            Main main = null;
            try
            {
                WaitFor(() => { IMonitoringRemote m = Program_GetMonitor(); return m != null && m.IsHostRunning(hostID); });
                Assert.False(monitorProcess.HasExited, "The monitor's channel is taken by another monitor.");
                main = new Main();
                main.Show();
                Ui.Select(main, "Shared D_ClrV4_AnyCpu host (Default)");
                HostsAndAppsControl tree = Ui.F<HostsAndAppsControl>(main, "hostsAndAppsControl");
                HostProcessControl pane = Ui.F<HostProcessControl>(main, "hostProcessControl");
                TextBox pid = Ui.F<TextBox>(pane, "hostProcessTextBox");
                WaitFor(() => { tree.CheckStatus(); return pid.Text.Length > 0; });
                string firstPid = pid.Text;
                Assert.Equal(Program_GetMonitor().GetHostProcessEnvironment(hostID).ProcessID.ToString(), firstPid);

                var seen = Ui.Answering(() => Ui.Click(pane, "recycleHostProcessButton"), "Yes");
                Assert.Single(seen);
                WaitFor(() => { tree.CheckStatus(); return pid.Text.Length > 0 && pid.Text != firstPid; });
                Assert.True(WaitForExit(int.Parse(firstPid)));
            }
            finally
            {
                if (main != null)
                    main.Dispose();
                IMonitoringRemote monitor = Program_GetMonitor();
                foreach (HostProcessConfigEntry host in Metabase.GetHostProcesses())
                {
                    var env = monitor == null ? null : monitor.GetHostProcessEnvironment(host.HostID);
                    if (env != null)
                        try { Process.GetProcessById(env.ProcessID).Kill(); } catch (ArgumentException) { }
                }
                if (!monitorProcess.HasExited)
                    monitorProcess.Kill();
                monitorProcess.WaitForExit();
                RemoveSockets();
                Ui.SetStatic(Ui.ProgramType, "monitor", null);
            }
        }

        /// <summary>Killed monitors and hosts leave their IPC sockets behind, and none could start on them again.</summary>
        static void RemoveSockets()
        {
            File.Delete(Path.Combine(Path.GetTempPath(), MonitoringRemote.MonitorChannelName));
            foreach (HostProcessConfigEntry host in Metabase.GetHostProcesses())
                foreach (string socket in Directory.GetFiles(Path.GetTempPath(), "GARTARA.AppHost." + host.HostID.ToString("N") + ".*"))
                    File.Delete(socket);
        }

        static IMonitoringRemote Program_GetMonitor()
        {
            return (IMonitoringRemote)Ui.Call(Ui.ProgramType, "GetMonitor");
        }

        static bool WaitForExit(int pid)
        {
            for (int i = 0; i < 100; i++)
            {
                try { Process.GetProcessById(pid); }
                catch (ArgumentException) { return true; }
                Thread.Sleep(100);
            }
            return false;
        }

        const string ProductCode = "{7D3C1F2A-0B4E-4C6D-8E9F-1A2B3C4D5E6F}";

        [Fact]
        public void UninstallRefusesWhenTheProductIsNotInstalled()
        {
            try
            {
                var seen = Ui.Answering(() => Ui.Call(Ui.ProgramType, "RunUninstall"), "OK");
                Assert.Equal(new[] { "MessageBoxForm: [Hmm...] | ObnoRel Web Server Pro is not installed on this machine." }, seen);
                Assert.Equal(1, Environment.ExitCode);
            }
            finally
            {
                Environment.ExitCode = 0;
            }
        }

        [Fact]
        public void UninstallListsTheApplicationsConfirmsAndRunsMsiexec()
        {
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Ui.RepoRoot, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            using (RegistryKey product = Registry.LocalMachine.CreateSubKey(MsiHelper.UninstallKeyPath + "\\" + ProductCode))
            {
                product.SetValue("DisplayName", MsiHelper.ProductName);
                product.SetValue("DisplayVersion", "3.1.2");
            }
            try
            {
                int listed = 0;
                var seen = Ui.Answering(() => Ui.Call(Ui.ProgramType, "RunUninstall"), f =>
                {
                    UninstallForm form = f as UninstallForm;
                    if (form == null)
                        return "Yes";
                    listed = Ui.F<ListView>(form, "appListView").Items.Count;
                    return "Uninstall";
                });
                Assert.Equal(4, listed);
                Assert.Contains(seen, s => s == "MessageBoxForm: Are you sure? | Are you sure you want to uninstall ObnoRel Web Server Pro 3.1.2?");
                Assert.Equal(0, Environment.ExitCode);
                WaitFor(() => MsiHelper.GetGartaraProductCode() == null);
            }
            finally
            {
                Environment.ExitCode = 0;
                Registry.LocalMachine.DeleteSubKeyTree(MsiHelper.UninstallKeyPath + "\\" + ProductCode, false);
            }
        }

        [Fact]
        public void AUserWhoIsNoAdministratorIsRefused()
        {
            string exe = typeof(Main).Assembly.Location;
            Process explorer = Process.Start(new ProcessStartInfo("runuser", "-u nobody -- mono \"" + exe + "\"") { UseShellExecute = false });
            try
            {
                string window = null;
                WaitFor(() => (window = Xdotool("search --onlyvisible --name Hmm")).Length > 0);
                // The message box's OK button sits centred near its bottom edge.
                window = window.Split('\n')[0];
                string[] size = Xdotool("getwindowgeometry " + window).Split(new[] { "Geometry: " }, StringSplitOptions.None)[1].Split('x');
                Xdotool(String.Format("mousemove --window {0} {1} {2} click 1", window, int.Parse(size[0]) / 2, int.Parse(size[1]) - 22));
                Assert.True(explorer.WaitForExit(20000));
            }
            finally
            {
                if (!explorer.HasExited)
                {
                    // runuser does not pass the kill on to the Explorer it started.
                    Process.Start("pkill", "-P " + explorer.Id).WaitForExit();
                    explorer.Kill();
                }
            }
        }

        static string Xdotool(string args)
        {
            Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }
    }
}
