using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;

namespace ObnoRel.Framework.Interop
{
    /// <summary>
    /// User Account Control and administrator checks. Outside Windows there is no UAC, and the
    /// administrator is root (uid 0).
    /// </summary>
    public static class UacHelper
    {
        static bool IsWindows { get { return Environment.OSVersion.Platform == PlatformID.Win32NT; } }

        /// <summary>UAC exists from Windows Vista (NT 6.0) on.</summary>
        public static bool MayHaveUAC
        {
            get { return IsWindows && Environment.OSVersion.Version.Major >= 6; }
        }

        public static bool IsUacEnabled
        {
            get
            {
                if (!MayHaveUAC)
                    return false;
                object lua = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "EnableLUA", 0);
                return lua is int && (int)lua != 0;
            }
        }

        public static bool IsAdminUser
        {
            get
            {
                if (!IsWindows)
                    return geteuid() == 0;
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Under UAC an administrator's token holds the Administrators role only when elevated, so
        /// the role check tells elevation as well.
        /// </summary>
        public static bool IsProcessElevated
        {
            get { return IsAdminUser; }
        }

        [DllImport("libc")]
        static extern uint geteuid();
    }
}
