using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using GARTARA.Framework;

namespace GARTARA.Configuration
{
    public static partial class AppPoolRegistrationHelper
    {
        const string AspNetTempFilesFolder = "Temporary ASP.NET Files";

        /// <summary>
        /// Gives Network Service, the host processes' default identity, modify rights on the ASP.NET
        /// temporary files folder of the framework that this host flavour runs on, creating the
        /// folder when missing. False when that framework is not installed.
        /// </summary>
        public static bool EnsureAspNetFoldersAccessForNetworkServiceUser(HostProcessClrAndBitness hostFlavour)
        {
            string windows = SystemUtilites.WindowsDirectoryPath;
            if (string.IsNullOrEmpty(windows))
                return false;

            string version = hostFlavour == HostProcessClrAndBitness.A_ClrV1_x86 ? "v1.1.4322"
                : hostFlavour == HostProcessClrAndBitness.B_ClrV2_AnyCpu || hostFlavour == HostProcessClrAndBitness.C_ClrV2_x86 ? "v2.0.50727"
                : "v4.0.30319";
            bool runs64Bit = SystemUtilites.Is64BitOperatingSystem
                && (hostFlavour == HostProcessClrAndBitness.B_ClrV2_AnyCpu || hostFlavour == HostProcessClrAndBitness.D_ClrV4_AnyCpu);
            string frameworkFolder = Path.Combine(windows, runs64Bit ? @"Microsoft.NET\Framework64" : @"Microsoft.NET\Framework", version);
            if (!Directory.Exists(frameworkFolder))
                return false;

            string tempFilesFolder = Path.Combine(frameworkFolder, AspNetTempFilesFolder);
            Directory.CreateDirectory(tempFilesFolder);
            SystemUtilites.AclFolder(tempFilesFolder, FileSystemRights.Modify, WellKnownSidType.NetworkServiceSid);
            return true;
        }
    }
}
