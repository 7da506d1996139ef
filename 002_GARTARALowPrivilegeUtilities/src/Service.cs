namespace GARTARA.LowPrivilegeUtilities {
using System;
using System.ComponentModel;
using System.ServiceProcess;
using GARTARA.MonitoringCommons;
using System.Runtime.Remoting.Channels;

class Service : ServiceBase {

	/// <summary>
	/// The installer creates this event source and writes its log entries under it.
	/// </summary>
	public static string EventLogSource = @"GARTARA Low-Privilege API service";

	IChannel ipcChannel = null;

	private IContainer components;

	public Service () {
		InitializeComponent ();
	}

#region Service overrides
	protected override void OnStart (string [] args) {
		// The channel is kept so OnStop can release it. Setting it to null makes a second stop do
		// nothing.
		ipcChannel = ProcessHelper.HostIpcSingletonService();
	}

	protected override void OnStop () {
		if (this.ipcChannel != null) {
			IpcRemoting.ClearChannel(this.ipcChannel);
      this.ipcChannel = null;
		}
	}

	public void RunDebug (string [] args) {
		try {
			Console.WriteLine("Service started as {0}-bit process with CLR version {1}.\r\n", IntPtr.Size * 8, Environment.Version);
			
			OnStart(args);
			Console.WriteLine(IpcRemoting.GetRemotingInfo());
			Console.Write("Running. Press any key to exit.");
		} finally {
			// The finally block waits and stops even if startup threw, so the channel is released
			// and the console output stays visible.
			Console.ReadKey ();
			OnStop ();
		}
	}
#endregion

	#region Designer generated code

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

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent () {
		// This must match the ServiceName set in ProjectInstaller.
		this.ServiceName = "GARTARA LoPriv Services";
	}

	#endregion
}
}
