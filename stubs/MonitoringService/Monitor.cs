// Part of the monitoring service stand-in (see Program.cs).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GARTARA.AppPool;
using GARTARA.Configuration;
using GARTARA.MonitoringCommons;
using ObnoRel.WebServer.Core;

namespace GARTARA.MonitoringService
{
    /// <summary>
    /// Starts, calls and recycles the host processes, and answers the Explorer about them.
    /// </summary>
    public class Monitor : Remoter, IMonitoringRemote
    {
        public const string HostsClientChannelName = "GARTARA.Monitor.HostsClient";
        const int RetireTimeoutMilliseconds = 30000;

        class HostProcess
        {
            public Process Process;
            public string ChannelName;
            public AppPoolHost Host;
            public ProcessEnvironment Environment;

            public bool IsRunning { get { return !Process.HasExited; } }
        }

        readonly Dictionary<Guid, HostProcess> hosts = new Dictionary<Guid, HostProcess>();

        static string AppPoolExePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GARTARA.AppPool.exe"); }
        }

        /// <summary>
        /// Starts a host for each stored host entry with applications that has none running, then calls each host.
        /// </summary>
        public void Watch()
        {
            lock ( hosts )
            {
                try
                {
                    foreach ( HostProcessConfigEntry entry in Metabase.GetHostProcesses() )
                    {
                        HostProcess host;
                        if ( entry.Applications.Count > 0 && !(hosts.TryGetValue(entry.HostID, out host) && host.IsRunning) )
                            hosts[entry.HostID] = Start(entry.HostID);
                    }
                }
                catch ( Exception ex )
                {
                    Console.WriteLine("Failed to read the configuration store: {0}", ex.GetBaseException().Message);
                }

                foreach ( HostProcess host in hosts.Values )
                {
                    try
                    {
                        host.Environment = host.IsRunning ? host.Host.GetProcessEnvironment() : null;
                    }
                    catch ( Exception )
                    {
                        host.Environment = null; // not listening yet, or gone
                    }
                }
            }
        }

        static HostProcess Start(Guid hostID)
        {
            ProcessStartInfo startInfo = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", string.Format("\"{0}\" {1:B}", AppPoolExePath, hostID))
                : new ProcessStartInfo(AppPoolExePath, hostID.ToString("B"));
            startInfo.UseShellExecute = false;
            HostProcess host = new HostProcess();
            host.Process = Process.Start(startInfo);
            host.ChannelName = MonitoringRemote.FormatHostChannelName(hostID, host.Process.Id);
            host.Host = (AppPoolHost)Activator.GetObject(typeof(AppPoolHost),
                string.Format("ipc://{0}/{1}", host.ChannelName, MonitoringRemote.HostServiceUri));
            Console.WriteLine("Started host process {0} for host {1:B}.", host.Process.Id, hostID);
            return host;
        }

        HostProcess GetRunningHost(Guid hostID)
        {
            lock ( hosts )
            {
                HostProcess host;
                return hosts.TryGetValue(hostID, out host) && host.IsRunning ? host : null;
            }
        }

        public string GetHostProcessIpcChannelName(Guid hostID)
        {
            HostProcess host = GetRunningHost(hostID);
            return host == null ? null : host.ChannelName;
        }

        /// <summary>
        /// Tells the running host to retire, waits until its process has ended, and starts a new one.
        /// </summary>
        public void RecycleHost(Guid hostID)
        {
            lock ( hosts )
            {
                HostProcess old = GetRunningHost(hostID);
                if ( old != null )
                {
                    Console.WriteLine("Recycling host process {0} of host {1:B}.", old.Process.Id, hostID);
                    old.Host.Retire();
                    if ( !old.Process.WaitForExit(RetireTimeoutMilliseconds) )
                        throw new TimeoutException(string.Format("Host process {0} did not retire.", old.Process.Id));
                }
                hosts[hostID] = Start(hostID);
            }
        }

        public bool IsHostRunning(Guid hostID)
        {
            return GetRunningHost(hostID) != null;
        }

        public ProcessEnvironment GetHostProcessEnvironment(Guid hostID)
        {
            HostProcess host = GetRunningHost(hostID);
            return host == null ? null : host.Environment;
        }

        public ApplicationStatus GetApplicationStatus(Guid appID)
        {
            foreach ( HostProcessConfigEntry entry in Metabase.GetHostProcesses() )
                if ( entry.Applications.Exists(delegate(WebAppConfigEntry app) { return app.ID == appID; }) )
                    return GetHostProcessEnvironment(entry.HostID) != null ? ApplicationStatus.Running : ApplicationStatus.NotRunning;
            return ApplicationStatus.Unknown;
        }
    }
}
