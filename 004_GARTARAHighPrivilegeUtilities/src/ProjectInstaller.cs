/*
 * Installs the high-privilege API as an automatically started LocalSystem Windows service and adds
 * custom steps around the standard service installers. Install, Commit and Uninstall each build a
 * step-by-step trace in a StringBuilder. They write it through LogEvent at the end, or when a step
 * throws, and log any exception separately. Install also registers the event source, sets up
 * restart recovery and starts the service. Each log entry goes to a text file beside the assembly,
 * to Trace and to the event log.
 */
namespace GARTARA.HighPrivilegeUtilities
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceProcess;
    using System.Text;
    using ObnoRel.Framework.Windows;

    /// <summary>
    /// With RunInstaller(true), installer tools such as InstallUtil find this class and run it.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        const string loggingServiceName = "high-privilege API service";
        const int serviceStartTimeoutSeconds = 60;
        const string LogFileName = "GARTARA.Installer.log.txt";
        /// <summary>
        /// Resolved by LogToFile on first use and reused for the rest of the process.
        /// </summary>
        static string logFilePath;

        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }




        #region Installer interface implementation
        /// <summary>
        /// If it is run while installing, savedState has Project/InstallerAssembly.Location and InstallerAssembly.OriginalLocation.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            var sb = new StringBuilder();
            // A failing base.Install is only recorded in the trace and does not stop the later
            // steps. An exception from any later step reaches the outer catch, which writes the
            // trace gathered so far, logs the exception and rethrows so the installation fails.
            try
            {
                sb.AppendFormat("%%%%%%%%%% Starting {0} Install custom action. %%%%%%%%%%\r\n", loggingServiceName);
                try
                {
                    sb.Append("Calling service base.Install()...");
                    base.Install(stateSaver);
                    sb.AppendLine("OK.");
                }
                catch (Exception ex)
                {
                    sb.AppendFormat("Failed due to \"{0}\".\r\n", ex.Message);
                }

                // The source is registered under the Application log before the final LogEvent
                // call, because LogEvent writes its event log entries under
                // Service.EventLogSource.
                if (!EventLog.SourceExists(Service.EventLogSource))
                {
                    sb.AppendFormat("Creating event source \"{0}\".", Service.EventLogSource);
                    EventLog.CreateEventSource(Service.EventLogSource, "Application");
                    sb.AppendLine("OK.");
                }

                sb.Append("Changing service's startup and recovery settings...");
                SetupAutoRestartRecovery();
                sb.AppendLine("OK.");

                sb.AppendFormat("Starting service \"{0}\"...", this.serviceInstaller.ServiceName);
                ServiceUtilities.StartService(this.serviceInstaller.ServiceName, serviceStartTimeoutSeconds);
                sb.AppendLine("OK.");

                // The trace is passed as a format with no arguments, so FormatMessage returns it
                // unchanged and braces inside exception messages cannot break string.Format.
                LogEvent(sb.ToString());
            }
            catch (Exception ex)
            {
                LogEvent(sb.ToString());
                LogException(ex, "Failed at Install custom MSI action when installing {0}.", loggingServiceName);
                throw;
            }
        }

        /// <summary>
        /// If it is run while installing, savedState has Project/InstallerAssembly.Location and InstallerAssembly.OriginalLocation.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            var sb = new StringBuilder();
            // As in Install, a failing base.Commit is recorded but not rethrown; only an exception
            // outside that inner block is logged and rethrown.
            try
            {
                sb.AppendFormat("%%%%%%%%%% Starting {0} Commit custom action. %%%%%%%%%%\r\n", loggingServiceName);

                try
                {
                    sb.Append("Calling service base.Commit()...");
                    base.Commit(savedState);
                    sb.AppendLine("OK.");
                }
                catch (Exception ex)
                {
                    sb.AppendFormat("Failed due to \"{0}\".\r\n", ex.Message);
                }

                LogEvent(sb.ToString());
            }
            catch (Exception ex)
            {
                LogEvent(sb.ToString());
                LogException(ex, "Failed at Commit custom MSI action when installing {0}.", loggingServiceName);
                throw;
            }
        }

        /// <summary>
        /// If it is run while uninstalling, savedState is empty.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            var sb = new StringBuilder();
            // Each step has its own catch, so a service that fails to stop within the timeout of
            // 20 passed to StopService still gets base.Uninstall. Unlike Install and Commit, the
            // outer catch logs without rethrowing, so Uninstall reports no failure to its caller.
            try
            {
                sb.AppendFormat("%%%%%%%%%% Starting {0} Uninstall custom action. %%%%%%%%%%\r\n", loggingServiceName);

                sb.AppendFormat("Stopping service {0}...", this.serviceInstaller.ServiceName);
                try
                {
                    ServiceUtilities.StopService(this.serviceInstaller.ServiceName, 20);
                    sb.AppendLine("OK.");
                }
                catch (Exception ex)
                {
                    sb.AppendFormat("Failed due to \"{0}\".\r\n", ex.Message);
                }

                try
                {
                    sb.Append("Calling service base.Uninstall()...");
                    base.Uninstall(savedState);
                    sb.AppendLine("OK.");
                }
                catch (Exception ex)
                {
                    sb.AppendFormat("Failed due to \"{0}\".\r\n", ex.Message);
                }

                LogEvent(sb.ToString());
            }
            catch (Exception ex)
            {
                LogEvent(sb.ToString());
                LogException(ex, "Failed Uninstall() custom step of {0} installation.", loggingServiceName);
            }
        } 
        #endregion

        #region Logging helper methods
        private static void LogEvent(string format, params object[] args)
        {
            LogEvent(EventLogEntryType.Information, format, args);
        }

        /// <summary>
        /// Writes to the file first, then to Trace at the level matching the entry type, then to
        /// the event log. If any write throws, the later ones are skipped and the exception is only
        /// traced, so logging cannot make an installer step fail.
        /// </summary>
        private static void LogEvent(EventLogEntryType eventType, string format, params object[] args)
        {
            try
            {
                var message = FormatMessage(format, args);
                LogToFile(eventType, message);

                if (eventType == EventLogEntryType.Warning)
                {
                    Trace.TraceWarning(message);
                }
                else if (eventType == EventLogEntryType.Error)
                {
                    Trace.TraceError(message);
                }
                else
                {
                    Trace.TraceInformation(message);
                }

                EventLog.WriteEntry(Service.EventLogSource, message, eventType);
            }
            catch (Exception ex)
            {
                Trace.TraceError("BAD: Exception in logging.\r\n{0}", ex);
            }
        }

        /// <summary>
        /// GetBaseException puts the innermost exception's text into the message. The combined text
        /// is then passed as a format with no arguments, so it is written unchanged.
        /// </summary>
        private static void LogException(Exception ex, string format, params object[] args)
        {
            var message = FormatMessage(format, args);
            message = string.Format("{0}\r\n\r\nException:\r\n{1}", message, ex.GetBaseException());
            LogEvent(EventLogEntryType.Error, message);
        }

        /// <summary>
        /// With no arguments the text is returned as it is, so callers may pass text containing
        /// braces; with arguments, it must be a valid format string.
        /// </summary>
        private static string FormatMessage(string format, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return format;
            }

            return string.Format(format, args);
        }

        private static void LogToFile(EventLogEntryType entryType, string msg)
        {
            // Each entry is a header line with loggingServiceName, the local time and the entry
            // type, followed by the message with trailing CR and LF removed. WriteLine then adds
            // one more line break, which leaves a blank line between entries in the appended file
            // beside Program's assembly.
            msg = string.Format("{3} installer: [{0}] {1}\r\n{2}\r\n", DateTime.Now, entryType, msg.TrimEnd('\r', '\n'), loggingServiceName);

            if (logFilePath == null)
            {
                var assemblyPath = typeof(Program).Assembly.Location;
                var folder = new FileInfo(assemblyPath).Directory;
                logFilePath = Path.Combine(folder.FullName, LogFileName);
            }

            using (var sw = new StreamWriter(logFilePath, true))
            {
                sw.WriteLine(msg);
            }
        }
        #endregion

        #region Recovery helper methods
        /// <summary>
        /// Sets up immediate auto-restart recovery for the service.
        /// </summary>
        private void SetupAutoRestartRecovery()
        {
            // A failure here is logged as a warning and swallowed, so Install goes on to start the
            // service without recovery settings.
            try
            {
                ServiceControlManager.SetServiceImmediateAutorestartRecovery(this.serviceInstaller.ServiceName);
            }
            catch (Exception ex)
            {
                LogEvent(EventLogEntryType.Warning, "Failed to set up service auto-restart recovery. \r\nReason: \r\n" + ex.Message);
            }
        } 
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LocalSystem is a built-in account, so no user name or password is set. ServiceName is
        /// the same name Service sets for itself, and the Install, Uninstall and recovery steps
        /// address the service by it.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "ObnoRel Web Server Pro high-privilege component";
            this.serviceInstaller.DisplayName = "GARTARA HiPriv Services";
            this.serviceInstaller.ServiceName = "GARTARA HiPriv Services";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new Installer[] {
                this.serviceProcessInstaller,
                this.serviceInstaller});
        }
        #endregion
    }
}
