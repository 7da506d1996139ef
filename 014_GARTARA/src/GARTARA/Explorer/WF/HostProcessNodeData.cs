using GARTARA.Configuration;
using ObnoRel.WebServer.Core;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// What the hosts tree holds for a host process: its stored entry and, while it runs, what it
    /// reports of itself.
    /// </summary>
    public class HostProcessNodeData
    {
        public HostProcessConfigEntry hostConfigEntry;
        public ProcessEnvironment envData;

        public HostProcessNodeData(HostProcessConfigEntry hostConfigEntry)
        {
            this.hostConfigEntry = hostConfigEntry;
        }

        /// <summary>
        /// Null while the monitoring service has not answered.
        /// </summary>
        public bool? ProcessIsRunning { get; set; }
    }
}
