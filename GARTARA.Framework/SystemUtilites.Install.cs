using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace GARTARA.Framework
{
    // The machine facts and file-system steps that the installer tools use.
    public static partial class SystemUtilites
    {
        /// <summary>The product's installation folder, where its assemblies and redistributables lie.</summary>
        public static string GartaraRoot
        {
            get { return Path.GetDirectoryName(typeof(SystemUtilites).Assembly.Location); }
        }

        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>The Program Files folder as this process sees it (%ProgramFiles%).</summary>
        public static DirectoryInfo ProgramFilesDir
        {
            get { return new DirectoryInfo(Environment.GetEnvironmentVariable("ProgramFiles")); }
        }

        /// <summary>The Windows folder (%windir%).</summary>
        public static string WindowsDirectoryPath
        {
            get { return Environment.GetEnvironmentVariable("windir"); }
        }

        public static bool IsClr4Installed()
        {
            return Directory.Exists(Path.Combine(WindowsDirectoryPath, @"Microsoft.NET\Framework\v4.0.30319"));
        }

        /// <summary>
        /// Grants each of the accounts the rights on the folder, inherited by its subfolders and files.
        /// </summary>
        public static void AclFolder(string path, FileSystemRights rights, params WellKnownSidType[] sids)
        {
            DirectoryInfo folder = new DirectoryInfo(path);
            DirectorySecurity security = folder.GetAccessControl();
            foreach (WellKnownSidType sid in sids)
            {
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(sid, null), rights,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            }
            folder.SetAccessControl(security);
        }
    }
}
