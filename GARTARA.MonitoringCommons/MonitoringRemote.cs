using System;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;

namespace GARTARA.MonitoringCommons
{
    /// <summary>
    /// Names of the IPC channels between the monitoring service, its host processes and the Explorer.
    /// </summary>
    public static class MonitoringRemote
    {
        public const string MonitorChannelName = "GARTARA.Monitor.IPC";
        public const string MonitorServiceUri = "Monitor";
        public const string HostServiceUri = "AppHost";

        public static string FormatHostChannelName(Guid appHostID, int processId)
        {
            return string.Format("GARTARA.AppHost.{0:N}.{1}", appHostID, processId);
        }

        public static string FormatEmergencyHostChannelName(Guid appHostID)
        {
            return string.Format("GARTARA.AppHost.{0:N}.Emergency", appHostID);
        }

        public static IChannel RegisterMonitorClientChannel()
        {
            return IpcRemoting.RegisterClientIpcChannel(MonitorChannelName);
        }

        /// <summary>
        /// A proxy to the monitoring service, or null when it cannot be made.
        /// </summary>
        public static IMonitoringRemote GetRemoteMonitorInstanceSafely(IChannel clientChannel)
        {
            try
            {
                return IpcRemoting.GetRemoteMonitorInstance<IMonitoringRemote>(clientChannel, MonitorServiceUri);
            }
            catch ( Exception ex )
            {
                Trace.TraceWarning("Failed to reach the monitoring service due to:\r\n{0}", ex.GetBaseException());
                return null;
            }
        }
    }
}
