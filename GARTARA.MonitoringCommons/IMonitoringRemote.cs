using System;
using ObnoRel.WebServer.Core;

namespace GARTARA.MonitoringCommons
{
    /// <summary>
    /// What the monitoring service answers over ipc://GARTARA.Monitor.IPC/Monitor.
    /// </summary>
    public interface IMonitoringRemote
    {
        /// <summary>The main IPC channel of the running host process, or null when none runs.</summary>
        string GetHostProcessIpcChannelName(Guid hostID);

        /// <summary>Tells the running host process to retire and starts a new one in its place.</summary>
        void RecycleHost(Guid hostID);

        bool IsHostRunning(Guid hostID);

        /// <summary>What the running host process last reported of itself, or null when none runs.</summary>
        ProcessEnvironment GetHostProcessEnvironment(Guid hostID);

        ApplicationStatus GetApplicationStatus(Guid appID);
    }
}
