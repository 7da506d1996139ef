using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Threading;
using GARTARA.MonitoringCommons;
using ObnoRel.WebServer.Core;

namespace GARTARA.AppPool
{
    /// <summary>
    /// The host process's control object, served as a singleton at ipc://&lt;host channel&gt;/AppHost for the
    /// monitoring service. Every call from the monitor signals monitorCommOccurred, which keeps the process alive.
    /// </summary>
    public class AppPoolHost : Remoter
    {
        /// <summary>Auto-reset, so that each monitor call releases the watch thread's wait once.</summary>
        public static readonly AutoResetEvent monitorCommOccurred = new AutoResetEvent(false);

        private static volatile bool toldToRetire = false;

        /// <summary>The instance remoting created for the monitor's calls, or null before the first call.</summary>
        internal static AppPoolHost Instance { get; private set; }

        public AppPoolHost()
        {
            Instance = this;
        }

        /// <summary>
        /// True once the monitor has told the process to retire; it hosts no application that would still have to unload.
        /// </summary>
        public static bool IsReadyToExit()
        {
            return toldToRetire;
        }

        /// <summary>
        /// The monitor tells the process to retire: it ends once IsReadyToExit reports so.
        /// </summary>
        public void Retire()
        {
            monitorCommOccurred.Set();
            toldToRetire = true;
        }

        /// <summary>
        /// The monitor's regular call: what this process is, and how busy its thread pool is.
        /// </summary>
        public ProcessEnvironment GetProcessEnvironment()
        {
            monitorCommOccurred.Set();
            int maxWorker, maxIo, freeWorker, freeIo;
            ThreadPool.GetMaxThreads(out maxWorker, out maxIo);
            ThreadPool.GetAvailableThreads(out freeWorker, out freeIo);
            using ( Process process = Process.GetCurrentProcess() )
            {
                return new ProcessEnvironment
                {
                    ProcessID = process.Id,
                    ProcessUserName = WindowsIdentity.GetCurrent().Name,
                    ProcessBitness = IntPtr.Size * 8,
                    ClrVersion = Environment.Version,
                    CommandLine = Environment.CommandLine,
                    UsedRequestThreads = maxWorker - freeWorker,
                    MaxRequestThreads = maxWorker,
                    UsedIoThreads = maxIo - freeIo,
                    MaxIoThreads = maxIo,
                    ProcessStartTime = process.StartTime
                };
            }
        }

        /// <summary>
        /// Ends remote access to this object before the process unregisters its channels and exits.
        /// </summary>
        public void PrepareForUnload()
        {
            toldToRetire = true;
            RemotingServices.Disconnect(this);
        }
    }
}
