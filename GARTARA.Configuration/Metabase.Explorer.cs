using System;
using System.Collections.Generic;
using GARTARA.Framework;

namespace GARTARA.Configuration
{
    /// <summary>
    /// The Explorer's edits of the configuration store: hosts, saved application settings,
    /// legacy Cassini applications and redirections.
    /// </summary>
    public static partial class Metabase
    {
        public static void RemoveHostAndAllItsApps(Guid hostID)
        {
            Update(data => data.Hosts.RemoveAll(h => h.HostID == hostID));
        }

        public static void UpdateHostSettings(Guid hostID, string uiName)
        {
            Update(data =>
            {
                HostProcessConfigEntry host = data.FindHost(hostID);
                if (host == null)
                    throw new ApplicationException(string.Format("Host process {0:B} is not in the configuration store.", hostID));
                host.UIName = uiName;
            });
        }

        /// <summary>
        /// Stores the application's settings in the host, taking it out of the host that ran it
        /// before (which moves it when that was another host).
        /// </summary>
        public static void SaveApplication(Guid hostID, WebAppConfigEntry appEntry)
        {
            Update(data =>
            {
                HostProcessConfigEntry host = data.FindHost(hostID);
                if (host == null)
                    throw new ApplicationException(string.Format("Host process {0:B} is not in the configuration store.", hostID));
                RemoveEndpointKeepingHost(data, appEntry.ID);
                host.Applications.Add(appEntry);
            });
        }

        /// <summary>
        /// Registers, or moves and updates, a legacy Cassini application: one listen address on the
        /// port, in the ASP.NET 1.x host or in the ASP.NET 2.0/3.x one. Other settings of an
        /// application registered before are kept.
        /// </summary>
        public static void RegisterLegacyCassiniApp(Guid appID, bool isAspNet1, string appName, int port, string description,
            string physicalDirectory, string defaultDocument, bool allowSavingToUninstalledAppSection)
        {
            Update(data =>
            {
                HostProcessConfigEntry oldHost;
                WebAppConfigEntry app = data.FindEndpoint(appID, out oldHost) as WebAppConfigEntry ?? new WebAppConfigEntry { ID = appID };
                RemoveEndpointKeepingHost(data, appID);
                app.ApplicationName = appName;
                app.ApplicationDescription = description;
                app.PhysicalDirectory = physicalDirectory;
                app.DefaultDocument = defaultDocument;
                app.AllowSavingToUninstalledAppSection = allowSavingToUninstalledAppSection;
                app.ListenAddresses = new ListenAddressCollection { new ListenAddress(string.Format("http://*:{0}/", port)) };
                GetLegacyCassiniHost(data, isAspNet1).Applications.Add(app);
            });
        }

        public static void UnregisterCassiniApplication(Guid appID)
        {
            UnregisterApplication(appID);
        }

        /// <summary>
        /// Stores the redirection in the host that has it, or, when new, in the default shared
        /// host of the current CLR.
        /// </summary>
        public static void RegisterRedirector(RedirectionConfigEntry redirection)
        {
            Update(data =>
            {
                HostProcessConfigEntry host;
                data.FindEndpoint(redirection.ID, out host);
                if (host == null)
                    host = DefaultSharedHost(data, HostTypeFor(RuntimeVersion.v4, false), ProcessIdentity.Default);
                RemoveEndpointKeepingHost(data, redirection.ID);
                host.Redirections.Add(redirection);
            });
        }

        public static void UnregisterRedirector(Guid redirectionID)
        {
            UnregisterApplication(redirectionID);
        }

        static void RemoveEndpointKeepingHost(MetabaseData data, Guid id)
        {
            foreach (HostProcessConfigEntry h in data.Hosts)
            {
                h.Applications.RemoveAll(a => a.ID == id);
                h.Redirections.RemoveAll(r => r.ID == id);
            }
        }

        static HostProcessConfigEntry GetLegacyCassiniHost(MetabaseData data, bool isAspNet1)
        {
            HostProcessConfigEntry host = isAspNet1
                ? data.FindHost(AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID)
                : data.Hosts.Find(h => h.IsLegacyCassiniHost && h.HostID != AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID);
            if (host == null)
            {
                host = new HostProcessConfigEntry
                {
                    HostID = isAspNet1 ? AppPoolIDs.LegacyCassiniClr1x86LocalSystemHostID : Guid.NewGuid(),
                    HostType = isAspNet1 ? HostProcessClrAndBitness.A_ClrV1_x86 : HostProcessClrAndBitness.C_ClrV2_x86,
                    Identity = ProcessIdentity.LocalSystem,
                    IsLegacyCassiniHost = true,
                    UIName = isAspNet1 ? "Legacy Cassini ASP.NET 1.x host" : "Legacy Cassini ASP.NET 2.0 and 3.x host",
                };
                data.Hosts.Add(host);
            }
            return host;
        }
    }

    public partial class WebAppConfigEntry
    {
        /// <summary>Folders under the application's root from which no file is sent to clients.</summary>
        public List<string> ProhibitedFolders { get; set; } = new List<string>();
    }
}
