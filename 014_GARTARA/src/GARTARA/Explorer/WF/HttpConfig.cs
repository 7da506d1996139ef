using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// http.sys's SSL configuration: the certificate bound to each IP address and port, read and
    /// written with "netsh http show|add|delete sslcert".
    /// </summary>
    public class HttpConfig
    {
        public class SslConfigItem
        {
            public IPAddress Address { get; set; } = IPAddress.Any;
            public ushort Port { get; set; } = 443;
            public string HashString { get; set; }
            public Guid AppId { get; set; }
            public string CertStoreName { get; set; } = "MY";
            public bool ClientCertificate { get; set; }
            /// <summary>Set when the item differs from the stored binding it was made from.</summary>
            public bool NeedUpdate { get; set; }

            public SslConfigItem() { }

            public SslConfigItem(SslConfigItem other, bool copyNeedUpdate)
            {
                Address = other.Address;
                Port = other.Port;
                HashString = other.HashString;
                AppId = other.AppId;
                CertStoreName = other.CertStoreName;
                ClientCertificate = other.ClientCertificate;
                if (copyNeedUpdate)
                    NeedUpdate = other.NeedUpdate;
            }

            /// <summary>The binding's key, as netsh writes it: "0.0.0.0:443" or "[::1]:443".</summary>
            public string IpPort
            {
                // IPv6 addresses are bracketed, so the port's colon stays apart, as in
                // "[::1]:443".
                get { return string.Format(Address.AddressFamily == AddressFamily.InterNetworkV6 ? "[{0}]:{1}" : "{0}:{1}", Address, Port); }
            }

            /// <summary>
            /// Hash and store name compare case-insensitively. NeedUpdate is not compared.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as SslConfigItem;
                return other != null && Address.Equals(other.Address) && Port == other.Port && AppId == other.AppId
                    && ClientCertificate == other.ClientCertificate
                    && string.Equals(HashString, other.HashString, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(CertStoreName, other.CertStoreName, StringComparison.OrdinalIgnoreCase);
            }

            public override int GetHashCode()
            {
                // Equal items always share address and port, so hashing IpPort alone keeps Equals
                // and GetHashCode consistent.
                return IpPort.GetHashCode();
            }
        }

        /// <summary>The SSL bindings that http.sys holds.</summary>
        public static List<SslConfigItem> GetSslConfigItems()
        {
            var items = new List<SslConfigItem>();
            SslConfigItem item = null;
            foreach (string line in RunNetsh("http show sslcert", true).Split('\n'))
            {
                Match m = Regex.Match(line, @"^\s*(\S.*?)\s+: (.*?)\s*$");
                if (!m.Success)
                    continue;
                string value = m.Groups[2].Value;
                switch (m.Groups[1].Value)
                {
                    case "IP:port":
                        // The last colon, because IPv6 addresses contain colons: "[::1]:443" gives
                        // "::1" and 443.
                        int colon = value.LastIndexOf(':');
                        item = new SslConfigItem { Address = IPAddress.Parse(value.Substring(0, colon).Trim('[', ']')), Port = ushort.Parse(value.Substring(colon + 1)) };
                        items.Add(item);
                        break;
                    case "Certificate Hash":
                        // Each field belongs to the item begun by the latest "IP:port" line. The
                        // hash is upper-cased, so compares ignore netsh's casing.
                        item.HashString = value.ToUpperInvariant();
                        break;
                    case "Application ID":
                        item.AppId = new Guid(value);
                        break;
                    case "Certificate Store Name":
                        item.CertStoreName = value;
                        break;
                    case "Negotiate Client Certificate":
                        // Any value other than "Enabled" reads as false.
                        item.ClientCertificate = value == "Enabled";
                        break;
                }
            }
            return items;
        }

        /// <summary>Stores the binding, replacing the one at its address and port.</summary>
        public static void UpdateSslConfigItem(SslConfigItem item)
        {
            // The delete may fail when there is no binding yet, so only the add must succeed.
            RunNetsh(string.Format("http delete sslcert ipport={0}", item.IpPort), false);
            // Format "B" writes the GUID in braces.
            RunNetsh(string.Format("http add sslcert ipport={0} certhash={1} appid={2:B} certstorename={3} clientcertnegotiation={4}",
                item.IpPort, item.HashString, item.AppId, item.CertStoreName, item.ClientCertificate ? "enable" : "disable"), true);
        }

        public static void DeleteSslConfigItem(SslConfigItem item)
        {
            RunNetsh(string.Format("http delete sslcert ipport={0}", item.IpPort), true);
        }

        static string RunNetsh(string arguments, bool mustSucceed)
        {
            var startInfo = new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
            using (Process netsh = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so a full output pipe cannot block
                // netsh.
                string output = netsh.StandardOutput.ReadToEnd();
                netsh.WaitForExit();
                if (mustSucceed && netsh.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("\"netsh {0}\" failed: {1}", arguments, output.Trim()));
                return output;
            }
        }
    }
}
