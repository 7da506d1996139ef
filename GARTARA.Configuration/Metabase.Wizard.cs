using System;
using GARTARA.Framework;

namespace GARTARA.Configuration
{
    /// <summary>
    /// The registration wizard's edits of the configuration store: a new host process, and an
    /// application or redirection registered in a chosen host.
    /// </summary>
    public static partial class Metabase
    {
        /// <summary>A host process entry of the flavour for runtime and bitness; not stored yet.</summary>
        public static HostProcessConfigEntry NewHostEntry(Guid hostID, string uiName, RuntimeVersion runtime, bool force32on64,
            ProcessIdentity identity, bool isPrivateHost)
        {
            return new HostProcessConfigEntry
            {
                HostID = hostID,
                UIName = uiName,
                HostType = HostTypeFor(runtime, force32on64),
                Identity = identity,
                IsPrivateHost = isPrivateHost,
            };
        }

        /// <summary>
        /// Stores the application or redirection in the host, taking it out of the host that had it
        /// before (and out of the store, a private host that it leaves empty). A host that is not
        /// stored yet is added; a null endpoint stores only the host.
        /// </summary>
        public static void RegisterInHost(HostProcessConfigEntry host, ListenEndpoint endpoint)
        {
            Update(data =>
            {
                if (endpoint != null)
                    data.RemoveEndpoint(endpoint.ID);
                HostProcessConfigEntry stored = data.FindHost(host.HostID);
                if (stored == null)
                    data.Hosts.Add(stored = host);
                if (endpoint is WebAppConfigEntry)
                    stored.Applications.Add((WebAppConfigEntry)endpoint);
                else if (endpoint is RedirectionConfigEntry)
                    stored.Redirections.Add((RedirectionConfigEntry)endpoint);
            });
        }
    }
}
