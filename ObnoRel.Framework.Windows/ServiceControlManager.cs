using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObnoRel.Framework.Windows
{
    /// <summary>
    /// Settings of installed services that ServiceController does not offer, through advapi32.
    /// </summary>
    public static class ServiceControlManager
    {
        const int SC_MANAGER_ALL_ACCESS = 0xF003F;
        const int SERVICE_ALL_ACCESS = 0xF01FF;
        const int SERVICE_CONFIG_FAILURE_ACTIONS = 2;
        const int SC_ACTION_RESTART = 1;
        /// <summary>
        /// 86,400 seconds: the failure count starts over after a day with no failures.
        /// </summary>
        const int ResetFailureCountAfterSeconds = 24 * 60 * 60;

        /// <summary>
        /// Field order and widths must match the native SC_ACTION: two 32-bit ints, 8 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SC_ACTION
        {
            public int Type;
            public int Delay;
        }

        /// <summary>
        /// Mirrors the native struct field for field; the Unicode charset makes the two strings
        /// marshal as wide strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct SERVICE_FAILURE_ACTIONS
        {
            public int dwResetPeriod;
            public string lpRebootMsg;
            public string lpCommand;
            public int cActions;
            public IntPtr lpsaActions;
        }

        /// <summary>
        /// SetLastError lets the parameterless Win32Exception read the error code of the failed
        /// call.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr OpenSCManager(string machineName, string databaseName, int desiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr OpenService(IntPtr scManager, string serviceName, int desiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool ChangeServiceConfig2(IntPtr service, int infoLevel, ref SERVICE_FAILURE_ACTIONS info);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool CloseServiceHandle(IntPtr handle);

        /// <summary>
        /// Makes the service control manager restart the service at once after each of its failures.
        /// </summary>
        /// <exception cref="Win32Exception">The manager, the service or the setting could not be reached.</exception>
        public static void SetServiceImmediateAutorestartRecovery(string serviceName)
        {
            IntPtr manager = IntPtr.Zero, service = IntPtr.Zero, actions = IntPtr.Zero;
            try
            {
                manager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
                if ( manager == IntPtr.Zero )
                    throw new Win32Exception();
                service = OpenService(manager, serviceName, SERVICE_ALL_ACCESS);
                if ( service == IntPtr.Zero )
                    throw new Win32Exception();

                // First, second and subsequent failures: restart with no delay.
                int actionSize = Marshal.SizeOf(typeof(SC_ACTION));
                // Three actions of 8 bytes each, 24 bytes in all.
                actions = Marshal.AllocHGlobal(actionSize * 3);
                // fDeleteOld is false because the fresh block holds no earlier structures to free.
                for ( int i = 0; i < 3; i++ )
                    Marshal.StructureToPtr(new SC_ACTION { Type = SC_ACTION_RESTART, Delay = 0 }, actions + i * actionSize, false);

                SERVICE_FAILURE_ACTIONS failureActions = new SERVICE_FAILURE_ACTIONS
                {
                    dwResetPeriod = ResetFailureCountAfterSeconds,
                    cActions = 3,
                    lpsaActions = actions
                };
                if ( !ChangeServiceConfig2(service, SERVICE_CONFIG_FAILURE_ACTIONS, ref failureActions) )
                    throw new Win32Exception();
            }
            finally
            {
                // Freed only after ChangeServiceConfig2 has returned, since the native call reads
                // the actions through lpsaActions.
                if ( actions != IntPtr.Zero )
                    Marshal.FreeHGlobal(actions);
                // Handles are closed in reverse order of opening, and only those that were
                // actually opened.
                if ( service != IntPtr.Zero )
                    CloseServiceHandle(service);
                if ( manager != IntPtr.Zero )
                    CloseServiceHandle(manager);
            }
        }
    }
}
