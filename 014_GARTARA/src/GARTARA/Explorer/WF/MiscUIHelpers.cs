using System;
using System.Diagnostics;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF
{
    public static class MiscUIHelpers
    {
        /// <summary>
        /// Null until the first probe; afterwards it holds the cached answer for the life of the
        /// process.
        /// </summary>
        private static bool? canUsePerfCounters;

        /// <summary>
        /// True when the "Process" category has both counters the host pane reads.
        /// </summary>
        public static bool CanUsePerfCountersForCpuAndMemoryUsage
        {
            get
            {
                if (canUsePerfCounters == null)
                {
                    try
                    {
                        // The && chain checks the counters only after the category is found, so a
                        // missing category gives false, not an exception.
                        canUsePerfCounters = PerformanceCounterCategory.Exists("Process") &&
                            PerformanceCounterCategory.CounterExists("Working Set - Private", "Process") &&
                            PerformanceCounterCategory.CounterExists("% Processor Time", "Process");
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceWarning("Performance counters are not available: {0}", ex.Message);
                        // A failed probe is cached as false too, so it is never retried.
                        canUsePerfCounters = false;
                    }
                }
                return canUsePerfCounters.Value;
            }
        }

        /// <summary>
        /// The "Process" counter instance of the process, or null when none is found.
        /// </summary>
        public static string GetHostPerfCounterInstance(int processId)
        {
            PerformanceCounterCategory category = new PerformanceCounterCategory("Process");
            string pid = processId.ToString();
            string processName;
            // A process that has exited or never existed makes GetProcessById throw, which here
            // means there is no instance.
            try { processName = Process.GetProcessById(processId).ProcessName; }
            catch (ArgumentException) { return null; }
            foreach (string instance in category.GetInstanceNames())
            {
                // Instances are named "pid/name" on Mono and "name#N" on Windows.
                if (instance == pid || instance.StartsWith(pid + "/"))
                    return instance;
                // StartsWith also matches longer names, so each candidate is confirmed by its ID
                // Process counter before it is returned.
                if (!instance.StartsWith(processName))
                    continue;
                using (PerformanceCounter idCounter = new PerformanceCounter("Process", "ID Process", instance, true))
                    if ((int)idCounter.RawValue == processId)
                        return instance;
            }
            return null;
        }

        public static bool AreYouSure(IWin32Window owner, string format, params object[] args)
        {
            return Confirm(owner, Resources.AreYouSureQuerstion, format, args);
        }

        public static bool Confirm(IWin32Window owner, string title, string format, params object[] args)
        {
            return DialogResult.Yes == MessageBox.Show(owner, String.Format(format, args), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
