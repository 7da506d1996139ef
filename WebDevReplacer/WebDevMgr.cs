using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GARTARA.Framework;

namespace WebDevReplacer
{
    /// <summary>
    /// Puts GARTARA's Interactive Host in the place of Visual Studio's development web server
    /// (WebDev.WebServer*.exe in the DevServer folders of Common Files). Visual Studio's own server
    /// is kept beside it with the ".ms" suffix, which also marks a server as replaced once.
    /// </summary>
    public static class WebDevMgr
    {
        const string InteractiveHostFileName = "GARTARA.InteractiveHost.exe";
        const string InteractiveHostX86FileName = "GARTARA.InteractiveHost.x86.exe";
        const string OriginalSuffix = ".ms";

        static IEnumerable<string> WebDevServers()
        {
            var commonFiles = new[] { Environment.SpecialFolder.CommonProgramFiles, Environment.SpecialFolder.CommonProgramFilesX86 }
                .Select(Environment.GetFolderPath).Where(f => f.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase);
            foreach (string folder in commonFiles)
            {
                var devServer = new DirectoryInfo(Path.Combine(folder, @"Microsoft Shared\DevServer"));
                if (!devServer.Exists)
                    continue;
                foreach (FileInfo server in devServer.GetFiles("WebDev.WebServer*.exe", SearchOption.AllDirectories))
                    yield return server.FullName;
            }
        }

        static bool IsInteractiveHost(string server)
        {
            string hostFolder = SystemUtilites.GartaraRoot;
            byte[] content = File.ReadAllBytes(server);
            return new[] { InteractiveHostFileName, InteractiveHostX86FileName }.Select(f => Path.Combine(hostFolder, f))
                .Any(host => File.Exists(host) && File.ReadAllBytes(host).SequenceEqual(content));
        }

        /// <summary>
        /// True when a server that was replaced once is Visual Studio's again, as after Visual
        /// Studio was updated or repaired.
        /// </summary>
        public static bool NeedReplaceWebDevAfterInstallation()
        {
            return WebDevServers().Any(s => File.Exists(s + OriginalSuffix) && !IsInteractiveHost(s));
        }

        /// <summary>Visual Studio's server runs as a 32-bit process; the host then must too.</summary>
        public static bool UseX86WhenReplacingWebDev()
        {
            return WebDevServers().Select(s => File.Exists(s + OriginalSuffix) && IsInteractiveHost(s) ? s + OriginalSuffix : s)
                .Any(s => AssemblyName.GetAssemblyName(s).ProcessorArchitecture == ProcessorArchitecture.X86);
        }

        /// <summary>
        /// Puts the Interactive Host (its x86 build when x86) in the place of the servers replaced
        /// once that are Visual Studio's again, or of every server when replaceAll; false when none
        /// was replaced.
        /// </summary>
        public static bool ReplaceMsWebDevWithGARTARA(bool x86, bool replaceAll)
        {
            string host = Path.Combine(SystemUtilites.GartaraRoot, x86 ? InteractiveHostX86FileName : InteractiveHostFileName);
            bool replaced = false;
            foreach (string server in WebDevServers().ToList())
            {
                if (IsInteractiveHost(server) || !(replaceAll || File.Exists(server + OriginalSuffix)))
                    continue;
                File.Copy(server, server + OriginalSuffix, true);
                File.Copy(host, server, true);
                replaced = true;
            }
            return replaced;
        }
    }
}
