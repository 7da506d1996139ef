using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GARTARA.Configuration
{
    /// <summary>An Internet shortcut (.url file) to an application, written when the application is registered.</summary>
    public class AppShortcut
    {
        public readonly FileInfo Location;
        public readonly string Content;

        public AppShortcut(FileInfo location, string content)
        {
            Location = location;
            Content = content;
        }

        public void Save()
        {
            Location.Directory.Create();
            File.WriteAllText(Location.FullName, Content);
        }

        /// <summary>
        /// The shortcut file for a location: a .url file path as given, otherwise a folder (the
        /// desktop when blank) that gets "&lt;application name&gt;.url".
        /// </summary>
        public static FileInfo LocationToFileInto(string uiAppName, string location)
        {
            if (string.IsNullOrEmpty(location))
                location = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (Directory.Exists(location) || !location.EndsWith(".url", StringComparison.OrdinalIgnoreCase))
                location = Path.Combine(location, uiAppName + ".url");
            return new FileInfo(location);
        }

        /// <summary>The application's root URLs, one per listen address, in the order listed.</summary>
        public static Uri[] PortOrderFromAppEntry(WebAppConfigEntry appEntry)
        {
            var urls = new List<Uri>();
            string vdir = (appEntry.VirtualDirectory ?? "/").Trim('/');
            foreach (ListenAddress la in appEntry.ListenAddresses)
            {
                string hostNameSlash;
                Uri root = la.GetUri(out hostNameSlash);
                urls.Add(vdir.Length == 0 ? root : new Uri(root, vdir + "/"));
            }
            return urls.ToArray();
        }

        public static string GenerateUrlFileContent(string url, string iconFile, ushort iconIndex)
        {
            var sb = new StringBuilder();
            sb.Append("[InternetShortcut]\r\n");
            sb.AppendFormat("URL={0}\r\n", url);
            if (!string.IsNullOrEmpty(iconFile))
                sb.AppendFormat("IconFile={0}\r\nIconIndex={1}\r\n", iconFile, iconIndex);
            return sb.ToString();
        }

        /// <summary>A shortcut to the application at location (the desktop when null), through host and pathAndQs when given.</summary>
        public static AppShortcut Instantiate(WebAppConfigEntry appEntry, string location, string host, string pathAndQs)
        {
            string url = Metabase.CreateAppRedirectLink(appEntry.ID, host, pathAndQs, PortOrderFromAppEntry(appEntry));
            return new AppShortcut(LocationToFileInto(appEntry.UIApplicationName, location), GenerateUrlFileContent(url, null, 0));
        }
    }
}
