using System;
using System.Diagnostics;
using System.IO;
using GARTARA.AppPool;
using GARTARA.Configuration;
using GARTARA.Framework;
using GARTARA.MonitoringCommons;
using ObnoRel.WebServer.Core;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The stand-in monitor over a configuration store of its own: one host with an application, one without.
    /// </summary>
    public sealed class MonitorFixture : IDisposable
    {
        public readonly Guid AppID = Guid.NewGuid();
        public readonly Guid HostID, EmptyHostID;
        public readonly IMonitoringRemote Monitor;
        readonly Process monitorProcess;

        public MonitorFixture()
        {
            // Set before any Metabase call, so every registration lands in a fresh temporary
            // store.
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, Programs.NewTempFolder());
            Guid sharedAppID = Guid.NewGuid();
            // Registering and then removing this application leaves its host entry with no
            // applications; the loop below takes that entry as EmptyHostID.
            Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, NewApp(sharedAppID), null);
            Metabase.UnregisterApplication(sharedAppID);
            Metabase.RegisterApplication(RuntimeVersion.v4, false, false, ProcessIdentity.NetworkService, NewApp(AppID), null);
            // With more than one host of either kind, the last one seen wins.
            foreach ( HostProcessConfigEntry host in Metabase.GetHostProcesses() )
            {
                if ( host.Applications.Count > 0 )
                    HostID = host.HostID;
                else
                    EmptyHostID = host.HostID;
            }

            // Started after the store is filled; a child that inherits this environment reads the
            // same config folder.
            monitorProcess = Programs.Mono("GARTARA.MonitoringService.exe", "");
            Monitor = MonitoringRemote.GetRemoteMonitorInstanceSafely(MonitoringRemote.RegisterMonitorClientChannel());
        }

        static WebAppConfigEntry NewApp(Guid id)
        {
            WebAppConfigEntry app = Metabase.GetWebAppEntry(id, true);
            app.ApplicationName = "App " + id;
            app.PhysicalDirectory = Programs.NewTempFolder();
            return app;
        }

        public ProcessEnvironment WaitForHost()
        {
            ProcessEnvironment env = null;
            // Polls for up to 20 s. env is assigned inside the lambda, so the non-null value that
            // ended the wait is returned.
            Assert.True(Programs.WaitFor(() => (env = Monitor.GetHostProcessEnvironment(HostID)) != null, 20000), "no host reported");
            return env;
        }

        public void Dispose()
        {
            Programs.Kill(monitorProcess);
            // Hosts are found by the braced host id on their command line, as the first test
            // asserts.
            foreach ( int pid in Programs.ProcessesWith(HostID.ToString("B")) )
                Programs.Kill(pid);
            // A killed process leaves its IPC sockets behind.
            foreach ( string socket in Directory.GetFiles(Path.GetTempPath(), "GARTARA.AppHost." + HostID.ToString("N") + ".*") )
                File.Delete(socket);
            // Removes the monitor's channel file so a later run can register it again.
            File.Delete(Path.Combine(Path.GetTempPath(), MonitoringRemote.MonitorChannelName));
        }
    }

    /// <summary>
    /// xUnit runs the classes of one collection one after another, so these tests do not race on
    /// the monitor or on temp sockets.
    /// </summary>
    [Collection("Services")]
    public class AppPoolTests : IClassFixture<MonitorFixture>
    {
        readonly MonitorFixture fixture;

        public AppPoolTests(MonitorFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void MonitorStartsAHostOnlyForHostsWithApplications()
        {
            ProcessEnvironment env = fixture.WaitForHost();

            Assert.True(Programs.IsRunning(env.ProcessID));
            Assert.Contains(fixture.HostID.ToString("B"), env.CommandLine);
            // The per-process channel name includes the pid, so it changes on every recycle.
            Assert.Equal(MonitoringRemote.FormatHostChannelName(fixture.HostID, env.ProcessID), fixture.Monitor.GetHostProcessIpcChannelName(fixture.HostID));
            Assert.Equal(ApplicationStatus.Running, fixture.Monitor.GetApplicationStatus(fixture.AppID));
            Assert.False(fixture.Monitor.IsHostRunning(fixture.EmptyHostID));
            Assert.Empty(Programs.ProcessesWith(fixture.EmptyHostID.ToString("B")));
        }

        [Fact]
        public void RecycleReplacesTheHostWithANewProcess()
        {
            int oldPid = fixture.WaitForHost().ProcessID;

            // RecycleHost must return only after the old process has ended, since the next line
            // checks at once.
            fixture.Monitor.RecycleHost(fixture.HostID);

            Assert.False(Programs.IsRunning(oldPid));
            int newPid = fixture.WaitForHost().ProcessID;
            Assert.NotEqual(oldPid, newPid);
            Assert.True(Programs.IsRunning(newPid));
        }

        [Fact]
        public void ImproperCommandLineEndsWithExitCodeOne()
        {
            foreach ( string args in new[] { "", "one two" } )
            {
                using ( Process host = Programs.Mono("GARTARA.AppPool.exe", args) )
                {
                    // Output is read to the end before WaitForExit, so a full pipe cannot block
                    // the child.
                    string output = host.StandardOutput.ReadToEnd();
                    host.WaitForExit();
                    Assert.Contains("Launched with improper command line parameters", output);
                    Assert.Equal(1, host.ExitCode);
                }
            }
        }

        [Fact]
        public void HostStartedByHandServesAppHostOnBothChannelsAndEndsWhenToldToRetire()
        {
            Guid hostID = Guid.NewGuid();
            Process process = Programs.Mono("GARTARA.AppPool.exe", hostID.ToString());
            try
            {
                // The host must answer on its per-process channel and on the emergency one, whose
                // name needs no pid.
                foreach ( string channel in new[] { MonitoringRemote.FormatHostChannelName(hostID, process.Id), MonitoringRemote.FormatEmergencyHostChannelName(hostID) } )
                {
                    AppPoolHost host = IpcRemoting.GetRemoteMonitorInstance<AppPoolHost>(IpcRemoting.RegisterClientIpcChannel(channel), MonitoringRemote.HostServiceUri);
                    ProcessEnvironment env = null;
                    Assert.True(Programs.WaitFor(() => (env = host.GetProcessEnvironment()) != null, 15000), "AppHost not reached on " + channel);
                    Assert.Equal(process.Id, env.ProcessID);
                }

                // Retire goes through the emergency channel; the host must then exit with code 0
                // within 10 s.
                IpcRemoting.GetRemoteMonitorInstance<AppPoolHost>(IpcRemoting.RegisterClientIpcChannel(MonitoringRemote.FormatEmergencyHostChannelName(hostID)), MonitoringRemote.HostServiceUri).Retire();

                Assert.True(process.WaitForExit(10000), "a retired host kept running");
                Assert.Equal(0, process.ExitCode);
            }
            finally
            {
                // Also runs when an assertion fails first, so no hand-started host outlives the
                // test.
                Programs.Kill(process);
            }
        }

        [Fact]
        public void ChannelNamesSeparateProcessesButNotTheEmergencyChannel()
        {
            Guid hostID = Guid.NewGuid();
            Assert.NotEqual(MonitoringRemote.FormatHostChannelName(hostID, 1), MonitoringRemote.FormatHostChannelName(hostID, 2));
            Assert.NotEqual(MonitoringRemote.FormatHostChannelName(hostID, 1), MonitoringRemote.FormatHostChannelName(Guid.NewGuid(), 1));
            // The emergency name depends only on the host id's value, not on the Guid instance.
            Assert.Equal(MonitoringRemote.FormatEmergencyHostChannelName(hostID), MonitoringRemote.FormatEmergencyHostChannelName(new Guid(hostID.ToString())));
            Assert.NotEqual(MonitoringRemote.FormatEmergencyHostChannelName(hostID), MonitoringRemote.FormatHostChannelName(hostID, 1));
        }
    }
}
