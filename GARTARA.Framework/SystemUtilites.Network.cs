using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GARTARA.Framework
{
    public static partial class SystemUtilites
    {
        /// <summary>
        /// A TCP port that nothing listens on now, as the system hands it out for an ephemeral bind.
        /// </summary>
        public static ushort FindFreeTcpPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Any, 0);
            listener.Start();
            try
            {
                return (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// True when a TCP listener can bind the port on the address (null means any address).
        /// </summary>
        public static bool IsPortFree(ushort port, IPAddress address)
        {
            TcpListener listener = new TcpListener(address ?? IPAddress.Any, port);
            try
            {
                listener.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The address as it is written in a URL: IPv6 in brackets.
        /// </summary>
        public static string IpAddressToString(IPAddress address)
        {
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                return "[" + address.ToString() + "]";
            return address.ToString();
        }

        /// <summary>
        /// The unicast addresses of the machine's network interfaces that are up, loopback left out, by interface name.
        /// </summary>
        public static Dictionary<string, List<string>> GetMachineIPs()
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                List<string> ips = new List<string>();
                foreach (UnicastIPAddressInformation info in nic.GetIPProperties().UnicastAddresses)
                    if (!IPAddress.IsLoopback(info.Address))
                        ips.Add(IpAddressToString(info.Address));
                if (ips.Count > 0)
                    result[nic.Name] = ips;
            }
            return result;
        }
    }
}
