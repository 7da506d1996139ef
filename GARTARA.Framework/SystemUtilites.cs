using System;
using System.Diagnostics;

namespace GARTARA.Framework
{
    public static partial class SystemUtilites
    {
        /// <summary>
        /// Opens a document or URL with the system's opener, as the shell does on Windows. Mono's
        /// shell execute never reaches xdg-open, so elsewhere xdg-open is started directly.
        /// </summary>
        public static void OpenWithShell(string documentOrUrl)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start(documentOrUrl);
            else
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + documentOrUrl + "\"") { UseShellExecute = false });
        }
    }
}
