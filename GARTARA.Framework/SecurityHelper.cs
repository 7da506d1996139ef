using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace GARTARA.Framework
{
    /// <summary>
    /// Grants and removes users' rights to listen on URLs: reservations in http.sys's URL ACL store, made with
    /// "netsh http add/delete urlacl".
    /// </summary>
    public static class SecurityHelper
    {
        // netsh's error numbers for a reservation that exists already and one that does not exist.
        const string ErrorAlreadyExists = "Error: 183";
        const string ErrorNotFound = "Error: 2";

        /// <summary>
        /// Reserves each URL for the user to listen on; a URL reserved already is left as it is.
        /// </summary>
        public static void AclListenUrls(string userName, string[] urls)
        {
            foreach ( string url in urls )
                RunNetsh(string.Format("http add urlacl url={0} user=\"{1}\" listen=yes", url, userName), ErrorAlreadyExists);
        }

        /// <summary>
        /// Removes each URL's reservation; a URL not reserved is skipped.
        /// </summary>
        public static void DeAclListenUrls(string userName, string[] urls)
        {
            foreach ( string url in urls )
                RunNetsh(string.Format("http delete urlacl url={0}", url), ErrorNotFound);
        }

        static void RunNetsh(string arguments, string toleratedError)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("netsh", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            using ( Process netsh = Process.Start(startInfo) )
            {
                string output = netsh.StandardOutput.ReadToEnd();
                netsh.WaitForExit();
                if ( netsh.ExitCode != 0 && !Regex.IsMatch(output, toleratedError + @"\b") )
                    throw new InvalidOperationException(string.Format("\"netsh {0}\" failed: {1}", arguments, output.Trim()));
            }
        }
    }
}
