using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using GARTARA.Framework;

namespace GARTARA.Configuration
{
    /// <summary>
    /// The product's configuration store of host processes, web applications and redirections,
    /// kept as XML in <see cref="StoreFileName"/> inside <see cref="ConfigFileFolder"/>.
    /// </summary>
    public static partial class Metabase
    {
        /// <summary>Environment variable that points the configuration folder elsewhere.</summary>
        public const string ConfigFolderVariable = "GARTARA_CONFIG_FOLDER";
        public const string StoreFileName = "Metabase.xml";

        static readonly XmlSerializer serializer = new XmlSerializer(typeof(MetabaseData));

        /// <summary>
        /// The product's configuration folder, created when missing: the folder named by
        /// GARTARA_CONFIG_FOLDER, else "ObnoRel\GARTARA" in the common application data folder.
        /// </summary>
        public static string ConfigFileFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(ConfigFolderVariable);
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ObnoRel", "GARTARA");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        internal static string StoreFilePath { get { return Path.Combine(ConfigFileFolder, StoreFileName); } }

        /// <summary>The host processes with their applications and redirections, as stored now.</summary>
        public static List<HostProcessConfigEntry> GetHostProcesses()
        {
            return Load().Hosts;
        }

        #region store

        internal static MetabaseData Load()
        {
            if (!File.Exists(StoreFilePath))
                return new MetabaseData();
            using (var fs = Open(FileMode.Open, FileAccess.Read, FileShare.Read))
                return Read(fs);
        }

        /// <summary>Loads the store, applies the edit and saves it, holding the file exclusively.</summary>
        internal static void Update(Action<MetabaseData> edit)
        {
            using (var fs = Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                MetabaseData data = Read(fs);
                edit(data);
                fs.SetLength(0);
                serializer.Serialize(fs, data);
            }
        }

        static MetabaseData Read(FileStream fs)
        {
            return fs.Length == 0 ? new MetabaseData() : (MetabaseData)serializer.Deserialize(fs);
        }

        /// <summary>Another process may hold the file for a moment; retries for up to 5 seconds.</summary>
        static FileStream Open(FileMode mode, FileAccess access, FileShare share)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(StoreFilePath, mode, access, share);
                }
                catch (IOException) when (attempt < 100 && !(access == FileAccess.Read && !File.Exists(StoreFilePath)))
                {
                    Thread.Sleep(50);
                }
            }
        }

        #endregion store

        /// <summary>
        /// Returns the registered application with this ID, or a new entry with default settings.
        /// allowSaving is the new entry's AllowSavingToUninstalledAppSection.
        /// </summary>
        public static WebAppConfigEntry GetWebAppEntry(Guid appID, bool allowSaving)
        {
            HostProcessConfigEntry host;
            var app = Load().FindEndpoint(appID, out host) as WebAppConfigEntry;
            return app ?? new WebAppConfigEntry { ID = appID, AllowSavingToUninstalledAppSection = allowSaving };
        }

        internal static HostProcessClrAndBitness HostTypeFor(RuntimeVersion runtime, bool force32on64)
        {
            if (runtime == RuntimeVersion.v4)
                return force32on64 ? HostProcessClrAndBitness.E_ClrV4_x86 : HostProcessClrAndBitness.D_ClrV4_AnyCpu;
            return force32on64 ? HostProcessClrAndBitness.C_ClrV2_x86 : HostProcessClrAndBitness.B_ClrV2_AnyCpu;
        }

        /// <summary>The default shared host of this flavour and identity; added to the store when there is none.</summary>
        internal static HostProcessConfigEntry DefaultSharedHost(MetabaseData data, HostProcessClrAndBitness hostType, ProcessIdentity identity)
        {
            HostProcessConfigEntry host = data.Hosts.Find(h => h.IsDefaultSharedHost && h.HostType == hostType && h.Identity == identity);
            if (host == null)
                data.Hosts.Add(host = new HostProcessConfigEntry
                {
                    HostID = Guid.NewGuid(),
                    HostType = hostType,
                    Identity = identity,
                    IsDefaultSharedHost = true,
                    UIName = string.Format("Shared {0} host ({1})", hostType, identity),
                });
            return host;
        }

        /// <summary>
        /// Stores the application in the host process chosen by runtime, bitness, pool and
        /// identity, replacing its earlier registration, then writes its shortcuts. A shared pool
        /// is the default shared host of that flavour and identity; a private pool is the
        /// application's own host, kept when its flavour and identity stay the same.
        /// </summary>
        public static void RegisterApplication(RuntimeVersion runtime, bool force32on64, bool useSharedPool,
            ProcessIdentity identity, WebAppConfigEntry appEntry, AppShortcut[] shortcuts)
        {
            HostProcessClrAndBitness hostType = HostTypeFor(runtime, force32on64);
            Update(data =>
            {
                HostProcessConfigEntry host;
                data.FindEndpoint(appEntry.ID, out host);
                if (useSharedPool)
                    host = DefaultSharedHost(data, hostType, identity);
                else if (host != null && !(host.IsPrivateHost && host.HostType == hostType && host.Identity == identity))
                    host = null;
                data.RemoveEndpoint(appEntry.ID);

                if (host == null)
                    host = new HostProcessConfigEntry { HostID = Guid.NewGuid(), HostType = hostType, Identity = identity, IsPrivateHost = true };
                if (!useSharedPool)
                    host.UIName = appEntry.UIApplicationName;
                if (!data.Hosts.Contains(host))
                    data.Hosts.Add(host);
                host.Applications.Add(appEntry);
            });

            if (shortcuts != null)
                foreach (AppShortcut sc in shortcuts)
                    sc.Save();
        }

        public static void UnregisterApplication(Guid appID)
        {
            Update(data =>
            {
                if (!data.RemoveEndpoint(appID))
                    Trace.TraceWarning("Application {0:B} is not registered.", appID);
            });
        }

        /// <summary>
        /// The URL of the application at its first listen address in portOrder, with the host
        /// replaced when one is given, and pathAndQs taken relative to the application's folder.
        /// </summary>
        public static string CreateAppRedirectLink(Guid appID, string host, string pathAndQs, Uri[] portOrder)
        {
            if (portOrder == null || portOrder.Length == 0)
                throw new ApplicationException(string.Format("Application {0:B} has no listen address to link to.", appID));
            var ub = new UriBuilder(portOrder[0]);
            if (!string.IsNullOrEmpty(host))
                ub.Host = host;
            Uri url = ub.Uri;
            if (!string.IsNullOrEmpty(pathAndQs))
                url = new Uri(url, pathAndQs.TrimStart('/'));
            return url.ToString();
        }

        /// <summary>
        /// Waits up to timeoutMs for the application's server to accept connections, then opens
        /// the application's URL with pathAndQuery in the browser.
        /// </summary>
        public static void LaunchTheAppInTheBrowser(Guid appID, string pathAndQuery, int timeoutMs)
        {
            HostProcessConfigEntry host;
            var app = Load().FindEndpoint(appID, out host) as WebAppConfigEntry;
            if (app == null)
                throw new ApplicationException(string.Format("Application {0:B} is not registered.", appID));

            var url = new Uri(CreateAppRedirectLink(appID, null, pathAndQuery, AppShortcut.PortOrderFromAppEntry(app)));
            var watch = Stopwatch.StartNew();
            while (!IsListening(url))
            {
                if (watch.ElapsedMilliseconds >= timeoutMs)
                {
                    Trace.TraceWarning("Nothing answers at {0} after {1} ms; opening it anyway.", url, timeoutMs);
                    break;
                }
                Thread.Sleep(250);
            }
            SystemUtilites.OpenWithShell(url.ToString());
        }

        static bool IsListening(Uri url)
        {
            try
            {
                using (var client = new TcpClient(url.DnsSafeHost, url.Port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
