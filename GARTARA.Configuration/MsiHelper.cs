using System;
using Microsoft.Win32;

namespace GARTARA.Configuration
{
    /// <summary>
    /// Reads the product's record that Windows Installer keeps under the Uninstall key of the
    /// local machine's registry (one subkey per product code).
    /// </summary>
    public static class MsiHelper
    {
        public const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        public const string ProductName = "ObnoRel Web Server Pro";

        /// <summary>
        /// The product code ("{GUID}") of the installed product, or null when it is not installed.
        /// </summary>
        public static string GetGartaraProductCode()
        {
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(UninstallKeyPath))
            {
                if (uninstall == null)
                    return null;
                foreach (string code in uninstall.GetSubKeyNames())
                    using (RegistryKey product = uninstall.OpenSubKey(code))
                        if (product != null && ProductName.Equals(product.GetValue("DisplayName") as string, StringComparison.OrdinalIgnoreCase))
                            return code;
            }
            return null;
        }

        /// <summary>
        /// The installed version of the product, or null when no product has this code.
        /// </summary>
        public static string GetProductVersion(string productCode)
        {
            if (String.IsNullOrEmpty(productCode))
                return null;
            using (RegistryKey product = Registry.LocalMachine.OpenSubKey(UninstallKeyPath + "\\" + productCode))
                return product == null ? null : product.GetValue("DisplayVersion") as string;
        }
    }
}
