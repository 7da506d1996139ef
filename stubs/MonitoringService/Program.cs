// STAND-IN for the product's monitoring Windows service ("ObnoRel Web Server Pro"), which is not in this project.
// A console program: it serves IMonitoringRemote at ipc://GARTARA.Monitor.IPC/Monitor, starts one GARTARA.AppPool
// host process (mono GARTARA.AppPool.exe <hostID>) for each host process entry of the configuration store that has
// applications, and calls each host every few seconds, which keeps it alive. Stop it with Enter (or by killing it):
// its hosts then end by themselves once the monitor has been silent for their timeout.
using System;
using System.Runtime.Remoting;
using System.Threading;
using GARTARA.MonitoringCommons;

namespace GARTARA.MonitoringService
{
    static class Program
    {
        const int WatchIntervalMilliseconds = 2000;

        static void Main(string[] args)
        {
            Monitor monitor = new Monitor();
            IpcRemoting.RegisterServerChannel(MonitoringRemote.MonitorChannelName);
            RemotingServices.Marshal(monitor, MonitoringRemote.MonitorServiceUri, typeof(IMonitoringRemote));
            IpcRemoting.RegisterClientIpcChannel(Monitor.HostsClientChannelName);
            Console.WriteLine("Monitoring service stand-in serving ipc://{0}/{1}.\r\n{2}",
                MonitoringRemote.MonitorChannelName, MonitoringRemote.MonitorServiceUri, IpcRemoting.GetRemotingInfo());

            Thread watcher = new Thread(delegate()
            {
                while ( true )
                {
                    monitor.Watch();
                    Thread.Sleep(WatchIntervalMilliseconds);
                }
            });
            watcher.IsBackground = true;
            watcher.Name = "Host process watcher";
            watcher.Start();

            if ( Console.IsInputRedirected )
                Thread.Sleep(Timeout.Infinite);
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
        }
    }
}
