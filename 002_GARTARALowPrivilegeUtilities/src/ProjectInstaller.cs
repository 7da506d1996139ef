/*
 * Registers the Windows service to start automatically under NetworkService and adds custom
 * install, commit and uninstall steps around the base installer. Each step builds a text trace in
 * a StringBuilder, appending OK or the failure message per sub-step, then logs that text once.
 * LogEvent sends one message to an append-mode file beside the assembly, to Trace, and to the
 * event log under Service.EventLogSource. Install and Commit rethrow an outer failure after
 * logging; Uninstall only logs it.
 */
namespace GARTARA.LowPrivilegeUtilities {

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using ObnoRel.Framework.Windows;

[RunInstaller(true)]
public class ProjectInstaller : Installer {
	private IContainer components;
	private ServiceProcessInstaller serviceProcessInstaller;
	private ServiceInstaller serviceInstaller;

	private const string loggingServiceName = "low-privilege API service";
	private const int serviceStartTimeoutSeconds = 60;
	private const string LogFileName = @"GARTARA.Installer.log.txt";

	/// <summary>
	/// Cached after the first LogToFile call so the folder lookup runs once per process; static, so
	/// shared by all instances.
	/// </summary>
	private static string logFilePath;

	public ProjectInstaller () {
		InitializeComponent ();
	}

	#region Class Methods

	public override void Install (IDictionary stateSaver) {
		StringBuilder sb = new StringBuilder ();
		try {
			sb.AppendFormat ("%%%%%%%%%% Starting {0} Install custom action. %%%%%%%%%%\r\n", loggingServiceName);
			try {
				sb.Append ("Calling service base.Install()...");
				// Runs the contained process and service installers; a failure here is only
				// recorded in the trace, and the method goes on to the later steps.
				base.Install (stateSaver);
				sb.AppendLine ("OK.");
			} catch (Exception ex) {
				sb.AppendFormat ("Failed due to \"{0}\".\r\n", ex.Message);
			}

			// Created before this method's first LogEvent call, because LogEvent writes every
			// message to the event log under this source.
			if (!EventLog.SourceExists (Service.EventLogSource)) {
				sb.AppendFormat ("Creating event source \"{0}\".", Service.EventLogSource);
				EventLog.CreateEventSource (Service.EventLogSource, "Application");
				sb.AppendLine ("OK.");
			}

			sb.Append ("Changing service's startup and recovery settings...");
			// Comes after base.Install, since the recovery settings and the start address the
			// service by the name the base step registers.
			SetupAutoRestartRecovery ();
			sb.AppendLine ("OK.");

			sb.AppendFormat ("Starting service \"{0}\"...", serviceInstaller.ServiceName);
			// Waits up to serviceStartTimeoutSeconds; an exception here reaches the outer catch,
			// which logs and rethrows, failing the install.
			ServiceUtilities.StartService (serviceInstaller.ServiceName, serviceStartTimeoutSeconds);
			sb.AppendLine ("OK.");

			// The trace is passed as the format with no args, so FormatMessage returns it
			// unchanged and braces inside exception messages are not parsed.
			LogEvent (sb.ToString ());

		} catch (Exception ex) {
			LogEvent (sb.ToString ());
			LogException (ex, "Failed at Install custom MSI action when installing {0}.", loggingServiceName);
			throw;
		}
	}

	public override void Commit (IDictionary savedState) {
		StringBuilder sb = new StringBuilder ();
		try {
			sb.AppendFormat ("%%%%%%%%%% Starting {0} Commit custom action. %%%%%%%%%%\r\n", loggingServiceName);
			try {
				sb.Append ("Calling service base.Commit()...");
				base.Commit (savedState);
				sb.AppendLine ("OK.");
			} catch (Exception ex) {
				sb.AppendFormat ("Failed due to \"{0}\".\r\n", ex.Message);
			}

			LogEvent (sb.ToString ());

		} catch (Exception ex) {
			LogEvent (sb.ToString ());
			LogException (ex, "Failed at Commit custom MSI action when installing {0}.", loggingServiceName);
			throw;
		}
	}

	public override void Uninstall (IDictionary savedState) {
		StringBuilder sb = new StringBuilder ();
		try {
			sb.AppendFormat ("%%%%%%%%%% Starting {0} Uninstall custom action. %%%%%%%%%%\r\n", loggingServiceName);
			sb.AppendFormat ("Stopping service {0}...", serviceInstaller.ServiceName);
			try {
				// Stopped before base.Uninstall removes it; a stop failure is recorded and removal
				// is still attempted.
				ServiceUtilities.StopService (serviceInstaller.ServiceName, 20);
				sb.AppendLine ("OK.");
			} catch (Exception ex) {
				sb.AppendFormat ("Failed due to \"{0}\".\r\n", ex.Message);
			}
			try {
				sb.Append ("Calling service base.Uninstall()...");
				base.Uninstall (savedState);
				sb.AppendLine ("OK.");
			} catch (Exception ex) {
				sb.AppendFormat ("Failed due to \"{0}\".\r\n", ex.Message);
			}

			LogEvent (sb.ToString ());

		} catch (Exception ex) {
			LogEvent (sb.ToString ());
			// Unlike Install and Commit, this catch does not rethrow, so uninstall failures are
			// only logged.
			LogException (ex, "Failed Uninstall() custom step of {0} installation.", loggingServiceName);
		}
	}
  #endregion

	#region Logging Methods
	private static void LogEvent (string format, params object [] args) {
		LogEvent (EventLogEntryType.Information, format, args);
	}

	private static void LogEvent (EventLogEntryType eventType, string format, params object [] args) {
		// Exceptions from the file, Trace or event log writes are caught and traced, so logging
		// never escapes into the install steps; a file failure skips the later outputs.
		try {
			string msg = FormatMessage (format, args);

			LogToFile (eventType, msg);

			if (eventType == EventLogEntryType.Warning) {
				Trace.TraceWarning (msg);
			} else if (eventType == EventLogEntryType.Error) {
				Trace.TraceError (msg);
			} else {
				Trace.TraceInformation (msg);
			}

			EventLog.WriteEntry (Service.EventLogSource, msg, eventType);

		} catch (Exception ex) {
			Trace.TraceError ("BAD: Exception in logging.\r\n{0}", ex);
		}
	}

	private static void LogException (Exception ex, string format, params object [] args) {
		string msg = FormatMessage (format, args);

		// The caller's message is formatted first and then passed on without args, so braces in
		// the exception text are not read as placeholders.
		msg = string.Format ("{0}\r\n\r\nException:\r\n{1}",
		                     msg,
		                     ex.GetBaseException ());

		LogEvent (EventLogEntryType.Error, msg);
	}

	private static string FormatMessage (string format, object [] args) {
		string msg;
		if (args == null || args.Length == 0) {
			msg = format;
		} else {
			msg = string.Format (format, args);
		}
		return msg;
	}

	private static void LogToFile (EventLogEntryType entryType, string msg) {
		// Index 3 is the service label, 0 the local time, 1 the entry type, 2 the message with
		// trailing CR/LF trimmed, e.g. "low-privilege API service installer: [time] Information"
		// followed by the message on the next line.
		const string logEntryFormat = "{3} installer: [{0}] {1}\r\n{2}\r\n";
		msg = string.Format (logEntryFormat,
		                     DateTime.Now,
		                     entryType,
		                     msg.TrimEnd ('\r', '\n'),
		                     loggingServiceName);

		if (logFilePath == null) {
			// Determine where to write log file
			string asmPath = typeof(Program).Assembly.Location;
			DirectoryInfo logFolder = new FileInfo (asmPath).Directory;
			logFilePath = Path.Combine (logFolder.FullName, LogFileName);
		}
		// Opened in append mode and closed after each entry, so every install, commit and
		// uninstall run adds to the same file.
		using (StreamWriter sw = new StreamWriter (logFilePath, true)) {
			sw.WriteLine (msg);
		}
	}

	#endregion

	#region Designer generated code
	
	/// <summary>
	/// Help function to set recover action to Repeated restart for this special uwsrv service.
	/// </summary>
	private void SetupAutoRestartRecovery () {
		try {
			ServiceControlManager.SetServiceImmediateAutorestartRecovery (serviceInstaller.ServiceName);
		} catch (Exception ex) {
			// Failure is downgraded to a warning and swallowed, so Install still goes on to start
			// the service.
			LogEvent (EventLogEntryType.Warning, "Failed to set up service auto-restart recovery. \r\nReason: \r\n" + ex.Message);
		}
	}


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose (bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose ();
		}
		base.Dispose (disposing);
	}

	#region Component Designer generated code
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent () {
		this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller ();
		this.serviceInstaller = new System.ServiceProcess.ServiceInstaller ();
		// 
		// serviceProcessInstaller
		// 
		this.serviceProcessInstaller.Account = global::System.ServiceProcess.ServiceAccount.NetworkService;
		this.serviceProcessInstaller.Password = null;
		this.serviceProcessInstaller.Username = null;
		// 
		// serviceInstaller
		// 
		this.serviceInstaller.Description = "ObnoRel Web Server Pro low-privilege component";
		this.serviceInstaller.DisplayName = "GARTARA LoPriv Services";
		// Same name as Service.InitializeComponent sets, and the name Install and Uninstall use to
		// configure, start and stop the service.
		this.serviceInstaller.ServiceName = "GARTARA LoPriv Services";
		this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
		// 
		// ProjectInstaller
		// 
		this.Installers.AddRange (new global::System.Configuration.Install.Installer [] {
			this.serviceProcessInstaller,
			this.serviceInstaller});
	}
	#endregion
}
#endregion
}
