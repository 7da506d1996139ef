namespace GARTARA.LowPrivilegeUtilities {
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using GARTARA.MonitoringCommons;

/// <summary>
/// Provides process start function to low priviliged interface.
/// </summary>
public class ProcessHelper : Remoter {
  /// <summary>
  /// Client and host both use this channel name, so a caller only reaches the service if the names
  /// match.
  /// </summary>
  private const string channelName = "GARTARA.LowPrivAPI.IPC";
  private const string serviceUri = "ProcessHelper";

  public ProcessHelper() {
  }

  public int StartProcess (string exePath, string commandLine) {
  	return Framework.SystemUtilites.StartNonInteractiveProcess(exePath, commandLine);
  }

  /// <summary>
  /// Creates or get a server-side singleton instance to which calls can be marshalled on remote IPC channel.
  /// </summary>
  public static ProcessHelper CreateHostedInstance(IChannel clientChannel) {
  	try {
    	  // Any failure to get the hosted instance is rethrown wrapped, with the original kept as
    	  // the inner exception.
    	  return IpcRemoting.GetRemoteMonitorInstance <ProcessHelper>(clientChannel, serviceUri);
    	} catch (Exception ex) {
  		throw new Exception("Failed to instantiate low-privilege Web Server COM+ component.", ex);
  	}
  }

  public static IChannel RegisterClientChannel() {
  	return IpcRemoting.RegisterClientIpcChannel(channelName);
  }

  public static IChannel HostIpcSingletonService() {
  	return IpcRemoting.HostIpcSingletonService<ProcessHelper>(channelName, serviceUri);
  }

}
}
