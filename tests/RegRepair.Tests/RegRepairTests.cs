using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GARTARA.Configuration;
using GARTARA.Framework;
using RedistHelper;
using Xunit;

namespace RegRepair.Tests
{
    public class RegRepairTests : IDisposable
    {
        readonly string temp = Path.Combine(Path.GetTempPath(), "regrepair-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose restores both variables from this one saved value.
        /// </summary>
        readonly string oldProgramFiles = Environment.GetEnvironmentVariable("ProgramFiles");

        public RegRepairTests()
        {
            Directory.CreateDirectory(temp);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ProgramFiles", oldProgramFiles);
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", oldProgramFiles);
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, null);
            Directory.Delete(temp, true);
        }

        [Fact]
        public void SilentRun_ReportsTheSevenStepsInOrder_OpensTheAppsPort_AndExitsZero()
        {
            string config = Path.Combine(temp, "config"), eventLog = Path.Combine(temp, "eventlog"), firewall = Path.Combine(temp, "firewall");
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, config);
            var app = new WebAppConfigEntry { ID = Guid.NewGuid(), ApplicationName = "Port test" };
            app.ListenAddresses.AddAddresses(new[] { "http://*:8123/" });
            // The app is registered before the run so that the repair finds port 8123 to open.
            Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, app, null);

            string bin = Path.GetDirectoryName(typeof(RegRepairTests).Assembly.Location);
            string log = Path.Combine(bin, "GARTARA.Installer.log.txt");
            // The log is removed so that the report holds only this run's steps.
            File.Delete(log);
            var start = new ProcessStartInfo("mono", "GARTARA.Reg.Repair.exe -silent") { WorkingDirectory = bin, UseShellExecute = false };
            string stubs = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/netsh"));
            start.EnvironmentVariables["PATH"] = stubs + ":" + Environment.GetEnvironmentVariable("PATH");
            // ProgramFiles and the config folder point into the temporary folder. The netsh stub
            // writes its rules to NETSH_FIREWALL_STORE.
            start.EnvironmentVariables["ProgramFiles"] = start.EnvironmentVariables["ProgramFiles(x86)"] = temp;
            start.EnvironmentVariables[Metabase.ConfigFolderVariable] = config;
            start.EnvironmentVariables["NETSH_FIREWALL_STORE"] = firewall;
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
            using (Process repair = Process.Start(start))
            {
                Assert.True(repair.WaitForExit(60000));
                Assert.Equal(0, repair.ExitCode);
            }

            string report = File.ReadAllText(log);
            string[] steps = { "Registering Configuration API as COM typelib...", "XEnroll COM component...already present",
                "Creating Windows Firewall Exceptions...", "Deploying GARTARA as setup prerequisite", "Re-registering Legacy Cassini API",
                "Replace Visual Studio WebDev.WebServer", "ACLing ASP.NET folders...None" };
            // No index may be -1 and the indexes must be ascending, so all seven steps appear in
            // this order.
            int[] at = steps.Select(s => report.IndexOf(s, StringComparison.Ordinal)).ToArray();
            Assert.DoesNotContain(-1, at);
            Assert.Equal(at.OrderBy(i => i), at);
            Assert.Contains("Added exception for the following ports: 8123 -- Done.", report);
            Assert.StartsWith("ObnoRel Web Server Pro port 8123\tin\tallow\tTCP\t8123", File.ReadAllText(firewall));
            Assert.Contains(Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("Creating Windows Firewall Exceptions"));
        }

        [Fact]
        public void PrereqLookups_FindInstallShieldFoldersWithPrqFilesOnly()
        {
            Environment.SetEnvironmentVariable("ProgramFiles", temp);
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", temp);
            // Only the 2012 folder holds a .prq file, so the empty 2010 folder must be skipped.
            string withPrq = Path.Combine(temp, "InstallShield", "2012", "SetupPrerequisites");
            Directory.CreateDirectory(withPrq);
            File.WriteAllText(Path.Combine(withPrq, "a.prq"), "");
            Directory.CreateDirectory(Path.Combine(temp, "InstallShield", "2010", "SetupPrerequisites"));

            string source;
            List<string> found = Redister.GetInstallShieldPrereqPaths(out source);
            Assert.Equal(new[] { withPrq }, found);
            Assert.Equal(Path.Combine(Redister.RedistFolderPath, @"InstallShield\ObnoRel Web Server Pro.prq"), source);

            Redister.GetVisualStudioPrereqPaths(out source);
            Assert.Equal(Path.Combine(Redister.RedistFolderPath, "Visual Studio"), source);
        }

        [Fact]
        public void MsiCopies_AreCountedAndDeleted()
        {
            string msi = Path.Combine(temp, "Product.msi");
            File.WriteAllText(msi, "msi");
            string copy = Path.Combine(Redister.RedistFolderPath, "Visual Studio", "Product.msi");
            try
            {
                // A missing source counts zero copies. An existing one counts one, placed under
                // the "Visual Studio" redist folder.
                Assert.Equal(0, Redister.CopyMsiToRedistFolders(new FileInfo(Path.Combine(temp, "missing.msi"))));
                Assert.Equal(1, Redister.CopyMsiToRedistFolders(new FileInfo(msi)));
                Assert.Equal("msi", File.ReadAllText(copy));
                Redister.DeleteRedistMsiFiles();
                Assert.False(File.Exists(copy));
            }
            finally
            {
                // The redist folder lies outside the temporary folder, so it is removed separately
                // here.
                Directory.Delete(Redister.RedistFolderPath, true);
            }
        }

        [Fact]
        public void JunctionPoint_RefusesMissingTargetAndExistingFolderWithoutOverwrite()
        {
            string junction = Path.Combine(temp, "junction");
            // A missing target is refused even with overwrite on. An existing folder is refused
            // without it.
            Assert.Throws<IOException>(() => InstallHelper.JunctionPoint.Create(junction, Path.Combine(temp, "missing"), true));
            Directory.CreateDirectory(junction);
            Assert.Throws<IOException>(() => InstallHelper.JunctionPoint.Create(junction, temp, false));
        }
    }
}
