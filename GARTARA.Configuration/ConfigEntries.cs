using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Serialization;
using GARTARA.Framework;

namespace GARTARA.Configuration
{
    /// <summary>ASP.NET runtime (CLR) version an application runs on.</summary>
    public enum RuntimeVersion
    {
        v2,
        v4,
    }

    /// <summary>Host process flavours by CLR version and bitness. Names of 32-bit flavours end in "x86".</summary>
    public enum HostProcessClrAndBitness
    {
        A_ClrV1_x86,
        B_ClrV2_AnyCpu,
        C_ClrV2_x86,
        D_ClrV4_AnyCpu,
        E_ClrV4_x86,
    }

    /// <summary>HTTP status codes a redirection answers with.</summary>
    public enum RedirectCode
    {
        MovedPermanently301 = 301,
        Found302 = 302,
        TemporaryRedirect307 = 307,
    }

    public static class AppPoolIDs
    {
        /// <summary>The host process of legacy (ASP.NET 1.x) applications.</summary>
        public static readonly Guid LegacyCassiniClr1x86LocalSystemHostID = new Guid("{6F0C2E4A-1D7B-4C55-9E1A-3B8D2F4C7A01}");
    }

    /// <summary>
    /// A URL prefix to listen on, such as "http://*:8081/" or "http://+:80/". The host may be a
    /// name, an IP address, "*" or "+".
    /// </summary>
    [Serializable]
    public class ListenAddress
    {
        [XmlText]
        public string Url { get; set; }

        public ListenAddress() { }

        public ListenAddress(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Returns the address as a Uri, with a "*" or "+" host standing as localhost, and gives
        /// the host as written. Throws when the address is not a valid URL.
        /// </summary>
        public Uri GetUri(out string hostNameSlash)
        {
            int start = Url.IndexOf("://", StringComparison.Ordinal);
            if (start < 0)
                throw new UriFormatException(string.Format("\"{0}\" is not a valid listen address.", Url));
            start += 3;
            int end = Url[start] == '[' ? Url.IndexOf(']', start) + 1 : Url.IndexOfAny(new[] { ':', '/' }, start);
            if (end <= 0)
                end = Url.Length;
            hostNameSlash = Url.Substring(start, end - start);
            string host = hostNameSlash == "*" || hostNameSlash == "+" ? "localhost" : hostNameSlash;
            return new Uri(Url.Substring(0, start) + host + Url.Substring(end));
        }

        /// <summary>True when no stored application or redirection listens on the URL's port.</summary>
        public static bool IsListenUrlFree(string url)
        {
            string hostNameSlash;
            int port = new ListenAddress(url).GetUri(out hostNameSlash).Port;
            foreach (HostProcessConfigEntry host in Metabase.GetHostProcesses())
                foreach (ListenEndpoint endpoint in host.Endpoints)
                    if (endpoint.ListenAddresses.Exists(a => a.GetUri(out hostNameSlash).Port == port))
                        return false;
            return true;
        }

        public override string ToString()
        {
            return Url;
        }
    }

    [Serializable]
    public class ListenAddressCollection : List<ListenAddress>
    {
        /// <summary>Adds the URLs that are not listed yet.</summary>
        public void AddAddresses(string[] urls)
        {
            foreach (string url in urls)
                if (!Exists(a => string.Equals(a.Url, url, StringComparison.OrdinalIgnoreCase)))
                    Add(new ListenAddress(url));
        }
    }

    /// <summary>What listens on URLs in a host process: an application or a redirection.</summary>
    [Serializable]
    public partial class ListenEndpoint
    {
        public Guid ID { get; set; }

        public ListenAddressCollection ListenAddresses { get; set; } = new ListenAddressCollection();
    }

    [Serializable]
    public partial class WebAppConfigEntry : ListenEndpoint
    {
        public string ApplicationName { get; set; }
        public string ApplicationDescription { get; set; }
        public string RelativePingPath { get; set; }
        public string PhysicalDirectory { get; set; }
        public string VirtualDirectory { get; set; } = "/";
        public string DefaultDocument { get; set; }
        public string BasicAndDigestRealm { get; set; }
        public bool CompressResponseIfPossible { get; set; }
        public bool AllowDirectoryListing { get; set; }
        public bool BypassAppServerForStaticContent { get; set; }
        public bool ImpersonateWindowsIdentityForStaticContent { get; set; }
        public bool BasicAuthAgainstWindows { get; set; }
        public bool AllowSavingToUninstalledAppSection { get; set; }
        public AuthenticationSchemes AuthenicationMode { get; set; } = AuthenticationSchemes.Anonymous;

        /// <summary>File extensions served by the application server, such as ".aspx".</summary>
        public List<string> DynamicExtensions { get; set; } = new List<string>();

        /// <summary>The name shown to users: the application name, else the application ID.</summary>
        public string UIApplicationName
        {
            get { return string.IsNullOrEmpty(ApplicationName) ? ID.ToString("B") : ApplicationName; }
        }

        public void AddDynamicExtensions(string[] extensions)
        {
            foreach (string s in extensions)
            {
                string ext = MassageExtension(s);
                if (ext != null && !DynamicExtensions.Contains(ext))
                    DynamicExtensions.Add(ext);
            }
        }

        /// <summary>Makes "ASPX", "*.aspx" or " .aspx" into ".aspx"; blank gives null.</summary>
        public static string MassageExtension(string extension)
        {
            if (extension == null)
                return null;
            extension = extension.Trim().TrimStart('*').ToLowerInvariant();
            if (extension.Length == 0 || extension == ".")
                return null;
            return extension[0] == '.' ? extension : "." + extension;
        }

        /// <summary>A ping path is a relative URL path inside the application, such as "ping.aspx".</summary>
        public static bool IsValidPingPath(string path)
        {
            return !string.IsNullOrEmpty(path) && path.IndexOf("..", StringComparison.Ordinal) < 0
                && Uri.IsWellFormedUriString(path.TrimStart('/'), UriKind.Relative);
        }
    }

    [Serializable]
    public partial class RedirectionConfigEntry : ListenEndpoint
    {
        /// <summary>The stored form of <see cref="RedirectToUri"/>.</summary>
        public string RedirectTo { get; set; }

        [XmlIgnore]
        public Uri RedirectToUri
        {
            get { return string.IsNullOrEmpty(RedirectTo) ? null : new Uri(RedirectTo); }
            set { RedirectTo = value == null ? null : value.ToString(); }
        }

        public RedirectCode RedirectionCode { get; set; } = RedirectCode.MovedPermanently301;

        /// <summary>Sends every request to the target URL itself rather than to the same path under it.</summary>
        public bool RedirectAllToOne { get; set; }
    }

    /// <summary>A host process with the applications and redirections it runs.</summary>
    [Serializable]
    public partial class HostProcessConfigEntry
    {
        public Guid HostID { get; set; }
        public string UIName { get; set; }
        public HostProcessClrAndBitness HostType { get; set; }
        public ProcessIdentity Identity { get; set; }

        /// <summary>A host made for one application only.</summary>
        public bool IsPrivateHost { get; set; }

        /// <summary>The shared host that registration picks for its flavour and identity.</summary>
        public bool IsDefaultSharedHost { get; set; }

        public bool IsLegacyCassiniHost { get; set; }

        public List<WebAppConfigEntry> Applications { get; set; } = new List<WebAppConfigEntry>();
        public List<RedirectionConfigEntry> Redirections { get; set; } = new List<RedirectionConfigEntry>();

        /// <summary>Default shared and legacy hosts stay; others may be removed by the user.</summary>
        public bool CanRemoveFromMetabaseExplicitly()
        {
            return !IsDefaultSharedHost && !IsLegacyCassiniHost;
        }

        internal IEnumerable<ListenEndpoint> Endpoints
        {
            get
            {
                foreach (var app in Applications)
                    yield return app;
                foreach (var redirection in Redirections)
                    yield return redirection;
            }
        }
    }

    /// <summary>The content of the configuration store file.</summary>
    [XmlRoot("Metabase")]
    public class MetabaseData
    {
        public List<HostProcessConfigEntry> Hosts { get; set; } = new List<HostProcessConfigEntry>();

        internal HostProcessConfigEntry FindHost(Guid hostID)
        {
            return Hosts.Find(h => h.HostID == hostID);
        }

        /// <summary>Finds an application or redirection and the host that runs it.</summary>
        internal ListenEndpoint FindEndpoint(Guid id, out HostProcessConfigEntry host)
        {
            foreach (var h in Hosts)
                foreach (var ep in h.Endpoints)
                    if (ep.ID == id)
                    {
                        host = h;
                        return ep;
                    }
            host = null;
            return null;
        }

        /// <summary>
        /// Removes an application or redirection, and the private host it leaves empty. Returns
        /// false when nothing has the ID.
        /// </summary>
        internal bool RemoveEndpoint(Guid id)
        {
            HostProcessConfigEntry host;
            if (FindEndpoint(id, out host) == null)
                return false;
            host.Applications.RemoveAll(a => a.ID == id);
            host.Redirections.RemoveAll(r => r.ID == id);
            if (host.IsPrivateHost && host.Applications.Count == 0 && host.Redirections.Count == 0)
                Hosts.Remove(host);
            return true;
        }
    }
}
