using System;
using System.Collections.Generic;
using System.Net;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// An SSL binding that uses a certificate: its address and port, and the registered
    /// application or redirection it belongs to.
    /// </summary>
    public class CertUsageItem
    {
        public readonly Guid appId;
        public readonly IPAddress address;
        public readonly ushort port;
        public readonly string certSubject;
        /// <summary>The application's or redirection's name; a binding of no registered one says so.</summary>
        public readonly string appUiName;

        public CertUsageItem(Guid appId, IPAddress address, ushort port, string certSubject, List<HostProcessConfigEntry> metabaseData)
        {
            this.appId = appId;
            this.address = address;
            this.port = port;
            this.certSubject = certSubject;
            this.appUiName = Resources.NonGartaraAppCertUsageItem;
            foreach (HostProcessConfigEntry host in metabaseData)
            {
                WebAppConfigEntry app = host.Applications.Find(a => a.ID == appId);
                if (app != null)
                    this.appUiName = app.UIApplicationName;
                RedirectionConfigEntry redirection = host.Redirections.Find(r => r.ID == appId);
                if (redirection != null)
                    this.appUiName = redirection.RedirectTo;
            }
        }

        /// <summary>"https://address:port/ name", as the certificate's context menu lists it.</summary>
        public override string ToString()
        {
            var binding = new HttpConfig.SslConfigItem { Address = address, Port = port };
            return string.Format("https://{0}/ {1}", binding.IpPort.Replace("0.0.0.0", "*"), appUiName);
        }
    }
}
