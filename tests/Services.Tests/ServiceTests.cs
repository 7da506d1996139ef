using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using GARTARA.Configuration;
using GARTARA.HighPrivilegeUtilities;
using GARTARA.LowPrivilegeUtilities;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// Tests in one collection run one at a time. They share environment variables, fixed ports and
    /// the services' URLs.
    /// </summary>
    [Collection("Services")]
    public class ServiceTests
    {
        /// <summary>
        /// This must match how the service writes each record: id, user, then URL.
        /// </summary>
        const string Separator = "  -~GARTARA~-  ";
        const string LowPriv = "GARTARA.LowPrivilegeUtilities.exe", HighPriv = "GARTARA.HighPrivilegeUtilities.exe";
        readonly string reservations;

        public ServiceTests()
        {
            // Every test gets a new config folder. Services started afterwards inherit it through
            // the environment.
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, Programs.NewTempFolder());
            reservations = Path.Combine(Programs.NewTempFolder(), "urlacl");
            // Reserved reads this file back as "url<TAB>user" lines.
            Environment.SetEnvironmentVariable("NETSH_URLACL_STORE", reservations);
            string path = Environment.GetEnvironmentVariable("PATH");
            // PATH is process-wide and outlives this instance, so the folder is prepended only
            // once.
            if ( !path.StartsWith(Programs.NetshStandIn) )
                Environment.SetEnvironmentVariable("PATH", Programs.NetshStandIn + ":" + path);
        }

        static void Call(string exe)
        {
            // One remote call that throws while the service's channel cannot be reached.
            if ( exe == LowPriv )
                ProcessHelper.CreateHostedInstance(ProcessHelper.RegisterClientChannel()).StartProcess("/bin/true", "");
            else
            {
                IChannel channel = null;
                MiscHelpers.CreateHostedInstance(ref channel).DeAclTemporaryUrls(Process.GetCurrentProcess().Id, "nobody");
            }
        }

        /// <summary>Runs the action against the service started in its console mode, and stops it with a key.</summary>
        static void WithConsoleService(string exe, Action action)
        {
            Process service = Programs.Console(exe);
            try
            {
                // WaitFor swallows the throw, so this retries until the service answers or 20 s
                // pass.
                Assert.True(Programs.WaitFor(() => { Call(exe); return true; }, 20000), exe + " does not serve its URL");
                action();
            }
            finally
            {
                // "q" is the key the console service stops on. The kill covers a service that has
                // not ended within 10 s.
                service.StandardInput.Write("q");
                service.StandardInput.Flush();
                service.WaitForExit(10000);
                Programs.Kill(service);
            }
        }

        [Theory]
        [InlineData(LowPriv, false)]
        [InlineData(LowPriv, true)]
        [InlineData(HighPriv, false)]
        [InlineData(HighPriv, true)]
        public void ServiceServesItsUrlUntilStopped(string exe, bool underMonoService)
        {
            if ( underMonoService )
            {
                string lockFile = Programs.MonoService(exe);
                try
                {
                    Assert.True(Programs.WaitFor(() => { Call(exe); return true; }, 20000), exe + " does not serve its URL");
                }
                finally
                {
                    Programs.Kill(Programs.PidIn(lockFile));
                }
            }
            else
                WithConsoleService(exe, () => { });

            // The test passes here only when the call throws. A call that still returns means the
            // channel stayed open.
            Assert.True(Programs.WaitFor(() => { try { Call(exe); return false; } catch ( Exception ) { return true; } }, 10000), exe + " kept its channel");
        }

        [Fact]
        public void StartProcessRunsTheProgramAndReturnsItsProcessId()
        {
            string pidFile = Path.Combine(Programs.NewTempFolder(), "pid");
            WithConsoleService(LowPriv, () =>
            {
                int pid = ProcessHelper.CreateHostedInstance(ProcessHelper.RegisterClientChannel())
                    .StartProcess("/bin/sh", string.Format("-c 'echo $$ > {0}'", pidFile));
                Assert.True(Programs.WaitFor(() => File.ReadAllText(pidFile).Trim() == pid.ToString(), 10000));
            });
        }

        string[] Reserved()
        {
            // No file yet means nothing has been reserved.
            return File.Exists(reservations) ? File.ReadAllLines(reservations) : new string[0];
        }

        static string[] Recorded()
        {
            return File.ReadAllLines(Path.Combine(Metabase.ConfigFileFolder, "TemporaryACLedUrls.txt"));
        }

        [Fact]
        public void TemporaryUrlsAreReservedAndRecordedUntilRemovedUnderAnyCaseOfTheUserName()
        {
            int pid = Process.GetCurrentProcess().Id;
            WithConsoleService(HighPriv, () =>
            {
                IChannel channel = null;
                MiscHelpers helpers = MiscHelpers.CreateHostedInstance(ref channel);

                helpers.AclUrlsTemporarily(pid, "Alice", "http://+:8181/", "http://+:8182/");
                Assert.Equal(new[] { "http://+:8181/\tAlice", "http://+:8182/\tAlice" }, Reserved());
                Assert.Equal(new[] { pid + Separator + "Alice" + Separator + "http://+:8181/", pid + Separator + "Alice" + Separator + "http://+:8182/" }, Recorded());

                // The user name is matched regardless of case: "ALICE" removes Alice's entries.
                helpers.DeAclTemporaryUrls(pid, "ALICE", "http://+:8181/", "http://+:8182/");
                Assert.Empty(Reserved());
                Assert.Empty(Recorded());

                // With its record out of reach, a URL is not reserved.
                string record = Path.Combine(Metabase.ConfigFileFolder, "TemporaryACLedUrls.txt");
                File.Delete(record);
                // A folder at the record's path makes reading and writing it fail.
                Directory.CreateDirectory(record);
                Assert.ThrowsAny<Exception>(() => helpers.AclUrlsTemporarily(pid, "Alice", "http://+:8183/"));
                Assert.Empty(Reserved());
            });
        }

        [Fact]
        public void EntriesOfEndedProcessesGoWithTheirReservationsOnTheNextCall()
        {
            int pid = Process.GetCurrentProcess().Id;
            // A real process id that can be ended partway through the test.
            Process ended = Process.Start("sleep", "60");
            WithConsoleService(HighPriv, () =>
            {
                IChannel channel = null;
                MiscHelpers helpers = MiscHelpers.CreateHostedInstance(ref channel);
                helpers.AclUrlsTemporarily(ended.Id, "bob", "http://+:8281/");
                helpers.AclUrlsTemporarily(pid, "carol", "http://+:8282/");
                Programs.Kill(ended);

                // This removes none of carol's URLs, yet it must drop the ended process's record
                // and its reservation.
                helpers.DeAclTemporaryUrls(pid, "carol");

                Assert.Equal(new[] { "http://+:8282/\tcarol" }, Reserved());
                Assert.Equal(new[] { pid + Separator + "carol" + Separator + "http://+:8282/" }, Recorded());
            });
        }
    }
}
