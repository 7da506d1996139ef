using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace GARTARA.Configuration
{
    // The installer tools' part of the configuration API.
    public static partial class Metabase
    {
        const string FirewallRuleName = "ObnoRel Web Server Pro port {0}";

        /// <summary>This configuration API, which is registered for COM clients such as installer scripts.</summary>
        public static Assembly ConfigApiAssembly
        {
            get { return typeof(Metabase).Assembly; }
        }

        /// <summary>
        /// Opens Windows Firewall to inbound TCP on each port that a stored application or
        /// redirection listens on ("netsh advfirewall"), replacing the rule an earlier run made;
        /// returns the ports, comma-separated.
        /// </summary>
        public static string CreateWindowsFirewallException()
        {
            var ports = new SortedSet<int>();
            foreach (HostProcessConfigEntry host in GetHostProcesses())
                foreach (ListenEndpoint endpoint in host.Applications.Cast<ListenEndpoint>().Concat(host.Redirections))
                    foreach (ListenAddress address in endpoint.ListenAddresses)
                    {
                        string hostName;
                        ports.Add(address.GetUri(out hostName).Port);
                    }

            foreach (int port in ports)
            {
                string name = string.Format(FirewallRuleName, port);
                RunNetsh(string.Format("advfirewall firewall delete rule name=\"{0}\"", name), false);
                RunNetsh(string.Format("advfirewall firewall add rule name=\"{0}\" dir=in action=allow protocol=TCP localport={1}", name, port), true);
            }
            return string.Join(", ", ports);
        }

        static void RunNetsh(string arguments, bool mustSucceed)
        {
            var startInfo = new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
            using (Process netsh = Process.Start(startInfo))
            {
                string output = netsh.StandardOutput.ReadToEnd();
                netsh.WaitForExit();
                if (mustSucceed && netsh.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("\"netsh {0}\" failed: {1}", arguments, output.Trim()));
            }
        }
    }
}
