using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GARTARA.Configuration;
using GARTARA.WinUICommons;
using Xunit;

namespace RegApp.Tests
{
    /// <summary>
    /// Runs GARTARA.RegApp.exe under Mono as a user would, with its configuration folder, opener
    /// log, event log and home folder in a temporary folder. Needs DISPLAY (tests/run starts Xvfb);
    /// the error message box is dismissed with xdotool.
    /// </summary>
    [Collection("RegApp store")]
    public class RegAppJobTests : IDisposable
    {
        /// <summary>
        /// Root is four folders above the test assembly. Both the program and the stubs folder are
        /// found from there.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(RegAppJobTests).Assembly.Location), "..", "..", "..", ".."));
        static readonly string Exe = Path.Combine(Root, "018_GARTARARegApp", "bin", "Release", "GARTARA.RegApp.exe");

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, store and
        /// application ID.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "regapp-" + Guid.NewGuid().ToString("N"));
        readonly Guid appID = Guid.NewGuid();
        string Cfg { get { return Path.Combine(dir, "cfg"); } }
        string OpenedLog { get { return Path.Combine(dir, "opened.log"); } }
        string Desktop { get { return Path.Combine(dir, "home", "Desktop"); } }

        public RegAppJobTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "www"));
            // Set here as well so that Metabase calls made in this process read the same store as
            // the child.
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, Cfg);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        internal class Run
        {
            public int ExitCode;
            public bool MessageBoxShown;
            public string EventLog;
        }

        Run RegApp(params string[] args)
        {
            // Each argument is quoted so that values with spaces, such as "My App", stay one
            // argument.
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { Exe }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables[Metabase.ConfigFolderVariable] = Cfg;
            psi.EnvironmentVariables["XDG_OPEN_LOG"] = OpenedLog;
            psi.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(dir, "eventlog");
            // HOME is moved into the temporary folder so the default Desktop shortcut lands there.
            psi.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
            // The stubs folder comes first on PATH, so its commands are found before any system
            // ones.
            psi.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");

            var run = new Run();
            using (var p = Process.Start(psi))
            {
                // Both streams are drained and discarded so the child never blocks on a full pipe.
                p.OutputDataReceived += delegate { };
                p.ErrorDataReceived += delegate { };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                var watch = Stopwatch.StartNew();
                // An error message box blocks the program until dismissed, so the loop polls every
                // 250 ms for a window titled exactly "Error" and presses Return on it.
                while (!p.WaitForExit(250))
                {
                    if (Xdotool("search", "--name", "^Error$").Length > 0)
                    {
                        run.MessageBoxShown = true;
                        Xdotool("search", "--name", "^Error$", "windowfocus", "--sync", "key", "Return");
                    }
                    // The child is killed after 60 seconds so that a hung run fails instead of
                    // stalling the suite.
                    if (watch.Elapsed > TimeSpan.FromSeconds(60))
                    {
                        p.Kill();
                        throw new TimeoutException("GARTARA.RegApp.exe did not finish");
                    }
                }
                // The call without a timeout also waits for the asynchronous output handlers to
                // finish.
                p.WaitForExit();
                run.ExitCode = p.ExitCode;
            }
            string evDir = Path.Combine(dir, "eventlog");
            // The log is read only after exit. It is empty when no event was written.
            run.EventLog = Directory.Exists(evDir) ? string.Concat(Directory.GetFiles(evDir, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)) : "";
            return run;
        }

        static string Xdotool(params string[] args)
        {
            var psi = new ProcessStartInfo("xdotool", string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot hold up
                // the exit.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Trimming makes a search that found nothing yield a zero-length result.
                return output.Trim();
            }
        }

        /// <summary>The opener is started by the program and may finish a moment after it.</summary>
        string WaitForOpened(string expected)
        {
            // The loop tries up to 40 times, 100 ms apart, which is about 4 seconds. The log is
            // returned either way so that a failed assertion shows what was opened.
            for (int i = 0; i < 40; i++)
            {
                if (File.Exists(OpenedLog) && File.ReadAllText(OpenedLog).Contains(expected))
                    break;
                Thread.Sleep(100);
            }
            return File.Exists(OpenedLog) ? File.ReadAllText(OpenedLog) : "";
        }

        static List<Tuple<HostProcessConfigEntry, WebAppConfigEntry>> StoredApps()
        {
            return Metabase.GetHostProcesses().SelectMany(h => h.Applications.Select(a => Tuple.Create(h, a))).ToList();
        }

        string[] RegisterArgs(params string[] more)
        {
            return new[] { "/appid:" + appID, "/path:" + Path.Combine(dir, "www"), "/url:http://*:8081/", "/appname:My App" }.Concat(more).ToArray();
        }

        [Fact]
        public void NoArguments_WritesUsageFileWithEverySwitchAndOpensIt()
        {
            // Each switch is listed upper-cased and followed by " (" and its type. The file is
            // written to the config folder and then opened.
            Assert.Equal(0, RegApp().ExitCode);

            string usageFile = Path.Combine(Cfg, "GARTARA.RegApp Usage and Parameters.txt");
            string usage = File.ReadAllText(usageFile);
            foreach (CmdLineParam p in CommandLineHelper.regOnlyCmdLineParms)
                Assert.Contains(p.DefaultName.ToUpperInvariant() + " (", usage);
            Assert.Contains("APPLICATIONID (Guid)", usage);
            Assert.Contains("Application identifier inside of AppHost", usage);
            Assert.Contains("\"appid\", \"appguid\", \"aid\"", usage);
            Assert.Contains("Allowed values: SharedNetworkService, SharedLocalSystem, PrivateNetworkService, PrivateLocalSystem", usage);
            Assert.Contains(usageFile, WaitForOpened(usageFile));
        }

        [Fact]
        public void Register_StoresAppInPrivateHostAndWritesShortcut()
        {
            string scDir = Path.Combine(dir, "sc");
            Directory.CreateDirectory(scDir);

            Assert.Equal(0, RegApp(RegisterArgs("/apphost:PrivateNetworkService", "/shortcut1location:" + scDir)).ExitCode);

            var stored = Assert.Single(StoredApps());
            Assert.Equal(appID, stored.Item2.ID);
            Assert.Equal("My App", stored.Item2.ApplicationName);
            Assert.Equal(Path.Combine(dir, "www"), stored.Item2.PhysicalDirectory);
            Assert.Equal("http://*:8081/", stored.Item2.ListenAddresses.Single().Url);
            Assert.True(stored.Item1.IsPrivateHost);
            Assert.Equal(GARTARA.Framework.ProcessIdentity.NetworkService, stored.Item1.Identity);
            // The slot-1 folder gets "<app name>.url", with the host "*" replaced by localhost.
            Assert.Contains("URL=http://localhost:8081/", File.ReadAllText(Path.Combine(scDir, "My App.url")));
        }

        [Fact]
        public void RegisterAgain_UpdatesTheStoredAppAndDropsItsOldPrivateHost()
        {
            Assert.Equal(0, RegApp(RegisterArgs("/apphost:PrivateNetworkService", "/createshortcut:no")).ExitCode);
            // The second run gives only the ID and the changed switches. The URL is kept, and
            // moving to a shared host must leave no private host behind.
            Assert.Equal(0, RegApp("/appid:" + appID, "/appname:Renamed", "/aspnetversion:4", "/apphost:SharedLocalSystem", "/createshortcut:no").ExitCode);

            var stored = Assert.Single(StoredApps());
            Assert.Equal("Renamed", stored.Item2.ApplicationName);
            Assert.Equal("http://*:8081/", stored.Item2.ListenAddresses.Single().Url);
            Assert.Equal(HostProcessClrAndBitness.D_ClrV4_AnyCpu, stored.Item1.HostType);
            Assert.True(stored.Item1.IsDefaultSharedHost);
            Assert.DoesNotContain(Metabase.GetHostProcesses(), h => h.IsPrivateHost);
        }

        [Fact]
        public void Unregister_RemovesTheApp()
        {
            Assert.Equal(0, RegApp(RegisterArgs("/createshortcut:no")).ExitCode);
            Assert.Equal(0, RegApp("/appid:" + appID, "/unregister").ExitCode);

            Assert.Empty(StoredApps());
        }

        [Fact]
        public void Autostart_OpensTheAppUrlInTheBrowser()
        {
            // Port 0 lets the system choose a free port. The listener stays open for the whole run
            // so that something answers on the app's port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.Equal(0, RegApp("/appid:" + appID, "/url:http://*:" + port + "/", "/vdir:/shop", "/createshortcut:no", "/autostart:20000|/default.aspx?x=1").ExitCode);
            }
            finally
            {
                listener.Stop();
            }

            // The opened address combines localhost, the app's port, the vdir, and the path and
            // query after '|'.
            string expected = "http://localhost:" + port + "/shop/default.aspx?x=1";
            Assert.Contains(expected, WaitForOpened(expected));
        }

        [Theory]
        [InlineData("Unknown command line parameter \"bogus\"", "/bogus:1")]
        [InlineData("does not match one of the allowed values", "/apphost:Bogus")]
        [InlineData("application ID parameter is not specified", null)]
        public void Error_IsReportedAndExitCodeIsOne(string message, string badArg)
        {
            var args = new List<string> { "/appname:My App" };
            // A null value leaves out the application ID as well, which triggers the missing-ID
            // error.
            if (badArg != null)
                args.AddRange(new[] { "/appid:" + appID, badArg });

            Run run = RegApp(args.ToArray());

            Assert.Equal(1, run.ExitCode);
            Assert.True(run.MessageBoxShown);
            Assert.Contains("GARTARA.AppReg.exe", run.EventLog);
            Assert.Contains(message, run.EventLog);
            // A failed run must store nothing.
            Assert.Empty(StoredApps());
        }

        [Fact]
        public void ShortcutSlots_AreAppliedAndTheDefaultShortcutOnlyWithoutThem()
        {
            string scDir = Path.Combine(dir, "sc");
            Directory.CreateDirectory(scDir);
            string icon = Path.Combine(dir, "www", "app.ico");
            // The icon must exist to be written into the shortcut; slot 3 names a missing icon and
            // so gets no IconFile line.
            File.WriteAllText(icon, "");

            Assert.Equal(0, RegApp(RegisterArgs("/sc2path:" + scDir, "/shortcut2host:myhost", "/sc2pnqs:/x?y=1", "/sc2icon:" + icon, "/sc2iconindex:3",
                "/shortcut3location:" + Path.Combine(scDir, "named.url"), "/sc3icon:" + Path.Combine(dir, "missing.ico"))).ExitCode);

            string slot2 = File.ReadAllText(Path.Combine(scDir, "My App.url"));
            Assert.Contains("URL=http://myhost:8081/x?y=1", slot2);
            Assert.Contains("IconFile=" + icon, slot2);
            Assert.Contains("IconIndex=3", slot2);
            Assert.DoesNotContain("IconFile", File.ReadAllText(Path.Combine(scDir, "named.url")));
            // The default Desktop shortcut is made only when no slot is given, as the next run
            // shows.
            Assert.False(Directory.Exists(Desktop));

            Assert.Equal(0, RegApp(RegisterArgs()).ExitCode);
            Assert.Contains("URL=http://localhost:8081/", File.ReadAllText(Path.Combine(Desktop, "My App.url")));
        }
    }
}
