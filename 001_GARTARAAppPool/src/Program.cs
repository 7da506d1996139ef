/*
 * Hosts an application pool in a separate process that a monitoring service controls through .NET
 * Remoting over IPC. Main checks that the command line holds one GUID, then registers two IPC
 * server channels and publishes AppPoolHost as a singleton. It then starts two background threads.
 * One watches for the host being ready to exit, and the other watches for the monitor going
 * silent. Both threads and the main thread share stopSignal: either thread sets it to end the
 * process. The main thread then prepares the host for unload, and Main unregisters the channels on
 * every path out.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using GARTARA.Configuration;
using GARTARA.MonitoringCommons;

namespace GARTARA.AppPool
{
    [ComVisible(false)]
    public class Program
    {
        internal static HostProcessClrAndBitness AppPoolTemplate { get { return HostProcessClrAndBitness.D_ClrV4_AnyCpu; } }
        /// <summary>
        /// Computed once at type initialization from AppPoolTemplate, so every SpitOut call writes
        /// under the same event source.
        /// </summary>
        public static readonly string EventSource = AppPoolRegistrationHelper.GetAppHostEventSourceName(AppPoolTemplate);

        public static void Main(string[] args)
        {
            // The host shows no window; Mono's WinForms needs an X display even for these two calls.
            if ( Type.GetType("Mono.Runtime") == null || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) )
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            try
            {
                DoIt(args);
            }
            catch ( Exception ex )
            {
                // Any exception escaping DoIt, including one thrown while registering channels, is
                // logged with the full command line and turned into exit code 1.
                SpitOutError("ObnoRel Web Server host process \"{0}\" has failed due to\r\n\"{1}\".",
                    Environment.CommandLine, ex);
                Environment.ExitCode = 1;
            }
            finally
            {
                // Runs after success, failure or an early return, and unregisters only the
                // channels that were actually registered.
                ClearChannels();
            }
        }

        /// <summary>
        /// Both fields are null until RegisterChannels succeeds; ClearChannels unregisters them and
        /// sets them back to null.
        /// </summary>
        private static IpcServerChannel mainChannel = null;
        private static IpcServerChannel emergencyChannel = null;

        public static string SpitOutError(string format, params object[] args)
        {
            return SpitOut(EventLogEntryType.Error, format, args);
        }

        public static string SpitOut(string format, params object[] args)
        {
            return SpitOut(EventLogEntryType.Information, format, args);
        }

        /// <summary>
        /// Sends one message to three places: the console, the event log under EventSource, and
        /// Trace. The message is returned so callers can reuse the text.
        /// </summary>
        public static string SpitOut(EventLogEntryType entryType, string format, params object[] args)
        {
            // Cannot localize information sent to event log, must be in english so that support staff can recognize it.
            string mess;
            // With no arguments the format string is used as is, so braces in it are written
            // literally instead of making string.Format throw.
            if ( args == null || args.Length == 0 )
                mess = format;
            else
                mess = string.Format(format, args);

            Console.WriteLine(mess);

            EventLog.WriteEntry(
                EventSource,
                mess,
                entryType
                );

            // Only Error, Warning and Information are mirrored to Trace; audit entry types reach
            // only the console and the event log.
            switch ( entryType )
            {
                case EventLogEntryType.Error:
                    Trace.TraceError(mess);
                    break;
                case EventLogEntryType.Warning:
                    Trace.TraceWarning(mess);
                    break;
                case EventLogEntryType.Information:
                    Trace.TraceInformation(mess);
                    break;
            }

            return mess;
        }

        private static bool CheckArgsAndEnv(string[] args, out Guid appID)
        {
            appID = Guid.Empty;

            // Anything other than exactly one argument is rejected without logging here; DoIt logs
            // the whole command line instead.
            if ( args.Length != 1 )
                return false;

            // An unparsable ID is logged and counts as an improper command line.
            try
            {
                appID = new Guid(args[0]);
            }
            catch
            {
                SpitOutError("Command line \"{0}\" contains incorrect AppID \"{1}\".", Environment.CommandLine, args[0]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order of steps matters. Channels and the remoted type are registered before
        /// stopSignal is reset, and the threads start only after that reset, so their loops do not
        /// end at once.
        /// </summary>
        private static void DoIt(string[] args)
        {
            Guid appID;
            if ( !CheckArgsAndEnv(args, out appID) )
            {
                SpitOut("Launched with improper command line parameters \"{0}\".", Environment.CommandLine);
                Environment.ExitCode = 1;
                return;
            }

            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            // Resets stopSignal as its last step, so the polling thread started next sees it
            // unsignalled.
            HostAppPool(appID);
            StartUnloadedApplicationsPollingThread();

            StartMonitoringCommWatchThread();

            // Blocks until either background thread sets stopSignal, because the host is ready to
            // exit or the monitor fell silent.
            stopSignal.WaitOne();
            // The instance the monitor talked to; a new one only when the monitor never called.
            AppPoolHost appPoolHost = AppPoolHost.Instance ?? new AppPoolHost();
            appPoolHost.PrepareForUnload();
        }

        /// <summary>
        /// Used both as the wait timeout for monitor calls and, plus 10 seconds, as the limit in
        /// WasSuspended.
        /// </summary>
        public const int secondsToWaitForControllerBeforeExisting = 120;

        /// <summary>
        /// Starts signalled; HostAppPool resets it only after channels and the remoted type are
        /// registered, and the polling thread is started after that, so that its loop runs.
        /// </summary>
        private static ManualResetEvent stopSignal = new ManualResetEvent(true);

        /// <summary>
        /// A zero-timeout wait tests the handle without blocking; for a ManualResetEvent it leaves
        /// the state unchanged.
        /// </summary>
        private static bool IsSignalled(WaitHandle syncItem)
        {
            return syncItem.WaitOne(0, false);
        }

        private static Thread StartUnloadedApplicationsPollingThread()
        {
            Thread thread = new Thread(delegate()
            {
                // The 50 ms wait makes this both the poll interval and the exit test, so the loop
                // stops within about 50 ms once any thread sets stopSignal.
                while ( !stopSignal.WaitOne(50, false) )
                {
                    if ( AppPoolHost.IsReadyToExit() )
                    {
                        SpitOut(
                            EventLogEntryType.Information,
                            "Host process \"{0}\" was told to retire by the monitor and unloaded all applications.",
                            Environment.CommandLine);

                        // Setting the signal ends this loop on its next test and also releases the
                        // main thread and the watch thread.
                        stopSignal.Set();
                    }
                }
            });
            thread.IsBackground = true;
            thread.Name = "Checking whether all applications are unloaded";
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Starts at type initialization. The watch thread updates it on each monitor call, and
        /// WasSuspended resets it after a long gap.
        /// </summary>
        private static DateTime lastTimeMonitorCalled = DateTime.UtcNow;

        /// <summary>
        /// Tells a real monitor timeout apart from a clock jump such as a wake from standby.
        /// Example: last call at 10:00:00, timeout at 10:02:00, limit 10:02:10 not yet passed, so
        /// it returns false and the host shuts down. Waking at 10:30:00 passes the limit, so the
        /// time is reset to 10:30:00 and another full wait is allowed.
        /// </summary>
        private static bool WasSuspended()
        {
          DateTime limit = lastTimeMonitorCalled.AddSeconds(secondsToWaitForControllerBeforeExisting + 10);
            // On contrary, we check it after, so if machine wakes up from standby, we want to give it second chance.
            if ( limit < DateTime.UtcNow )
            {
                lastTimeMonitorCalled = DateTime.UtcNow;
                return true;
            }
            return false;
        }

        private static Thread StartMonitoringCommWatchThread()
        {
            Thread thread = new Thread(delegate()
            {
                // WaitAny returns the lowest index among signalled handles, so a pending
                // stopSignal at index 0 wins over a monitor call.
                WaitHandle[] signals = new WaitHandle[] {
                    stopSignal,
                    AppPoolHost.monitorCommOccurred
                };

                while ( true )
                {
                    // Index 1 means the monitor called, which restarts the 120 second wait. Index
                    // 0 (stop) or a timeout leaves this inner loop.
                    while (
                        WaitHandle.WaitAny(
                            signals,
                            secondsToWaitForControllerBeforeExisting * 1000, // 120 seconds
                            false)
                        == 1 )
                    {
                        lastTimeMonitorCalled = DateTime.UtcNow;
                        string message = string.Format("Monitor called at {0}", DateTime.Now);
                        Console.WriteLine(message);
                        Trace.TraceInformation(message);
                    }

                    // Timeout - no connection - ask to shutdown.

                    if ( IsSignalled(stopSignal) )
                        return;

                    // A suspend-like gap goes round the outer loop for another wait instead of
                    // shutting down.
                    if ( !WasSuspended() )
                        break;
                }

                SpitOut(
                    EventLogEntryType.Warning,
                    "Monitoring service has not communicated for at least {0} seconds. Shutting down host process \"{1}\".",
                    secondsToWaitForControllerBeforeExisting,
                    Environment.CommandLine
                    );

                // Makes the main thread go on to PrepareForUnload and stops the polling thread.
                stopSignal.Set();
            });

            thread.IsBackground = true;
            thread.Name = "Monitor comm monitroing thread";
            thread.Start();

            return thread;
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
        }

        private static void HostAppPool(
            Guid appHostID
            )
        {
            RegisterChannels(appHostID);

            // Singleton mode means every remote call to the "AppHost" URI is served by one
            // AppPoolHost object in this process.
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(AppPoolHost),
                "AppHost",
                WellKnownObjectMode.Singleton
                );

            SpitOut("Host {0}: Successfully registered type {1} for remote control by monitoring service. Waiting for incoming commands.\r\n{2}",
                appHostID,
                typeof(AppPoolHost).Name,
                IpcRemoting.GetRemotingInfo()
                );

            stopSignal.Reset();
        }

        /// <summary>
        /// The main channel name includes the process ID, while the emergency channel name depends
        /// only on the app host ID.
        /// </summary>
        private static void RegisterChannels(Guid appHostID)
        {
            // The GUID is formatted with "B" (in braces) and a UTC time is added, so each run gets
            // a distinct application name.
            RemotingConfiguration.ApplicationName =
                string.Format("ObnoRel Web Server Application Host {0:B} ({1})", appHostID, DateTime.UtcNow.ToLongTimeString());

            string hostChannelName = string.Empty, emergencyChannelName = string.Empty;

            {
              hostChannelName = MonitoringRemote.FormatHostChannelName(appHostID, Process.GetCurrentProcess().Id);
              mainChannel = IpcRemoting.RegisterServerChannel(hostChannelName);
            }

            {
              emergencyChannelName = MonitoringRemote.FormatEmergencyHostChannelName(appHostID);
              emergencyChannel = IpcRemoting.RegisterServerChannel(emergencyChannelName, false);
            }

            SpitOut("Host {0}: Successfully registered IPC server channels \"{1}\" and \"{2}\" to allow monitoring server control.",
                appHostID, hostChannelName, emergencyChannelName);
        }

        /// <summary>
        /// The emergency channel is unregistered before the main one; each field is cleared so a
        /// second call does nothing.
        /// </summary>
        private static void ClearChannels()
        {
            if ( emergencyChannel != null )
            {
                ChannelServices.UnregisterChannel(emergencyChannel);
                emergencyChannel = null;
            }

            if ( mainChannel != null )
            {
                ChannelServices.UnregisterChannel(mainChannel);
                mainChannel = null;
            }
        }
    }
}
