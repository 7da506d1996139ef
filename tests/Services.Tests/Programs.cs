using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Services.Tests
{
    /// <summary>Starts the built programs as a user would, and finds and ends what they leave running.</summary>
    static class Programs
    {
        /// <summary>
        /// The built programs sit beside the test assembly, so every program path is taken from
        /// here.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string NetshStandIn = Path.GetFullPath(Path.Combine(Bin, "../../../../stubs/netsh"));

        public static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "services-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static Process Mono(string exe, string args)
        {
            // The program path is quoted so it stays one argument, but args are passed on
            // unquoted.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Path.Combine(Bin, exe), args));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        /// <summary>A service in its console mode, on a terminal of its own ("script" gives it one); a key stops it.</summary>
        public static Process Console(string exe)
        {
            // "script" runs the command on its own terminal so the service's console mode can read
            // a key. -e passes on the child's exit code, -f flushes output at once, and the
            // typescript goes to /dev/null.
            ProcessStartInfo info = new ProcessStartInfo("script", string.Format("-qfec \"mono {0}\" /dev/null", Path.Combine(Bin, exe)));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        /// <summary>A service under mono-service; returns the file that holds its process id.</summary>
        public static string MonoService(string exe)
        {
            string lockFile = Path.Combine(NewTempFolder(), exe + ".lock");
            ProcessStartInfo info = new ProcessStartInfo("mono-service", string.Format("-l:{0} -d:{1} {2}", lockFile, Bin, exe));
            info.UseShellExecute = false;
            // The starter can exit before the service has written its id, so the lock file is
            // polled until it holds text.
            using ( Process starter = Process.Start(info) )
                starter.WaitForExit();
            Assert(WaitFor(() => File.Exists(lockFile) && File.ReadAllText(lockFile).Trim().Length > 0, 10000), "mono-service did not start " + exe);
            return lockFile;
        }

        public static int PidIn(string lockFile)
        {
            return int.Parse(File.ReadAllText(lockFile).Trim());
        }

        /// <summary>
        /// A condition that throws counts as not yet met, for example while its file does not
        /// exist. It is checked at least once, even when the time is zero.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while ( true )
            {
                try
                {
                    if ( condition() )
                        return true;
                }
                catch ( Exception )
                {
                }
                if ( DateTime.UtcNow > end )
                    return false;
                Thread.Sleep(200);
            }
        }

        public static bool IsRunning(int pid)
        {
            // Linux only. An id that has since been given to another process still counts as
            // running.
            return File.Exists(string.Format("/proc/{0}/cmdline", pid));
        }

        /// <summary>Ids of the running processes whose command line holds the text.</summary>
        public static int[] ProcessesWith(string text)
        {
            return Directory.GetDirectories("/proc")
                .Select(d => Path.GetFileName(d))
                .Where(name => name.All(char.IsDigit) && name != Process.GetCurrentProcess().Id.ToString())
                .Where(name => { try { return File.ReadAllText("/proc/" + name + "/cmdline").Contains(text); } catch { return false; } })
                .Select(int.Parse).ToArray();
        }

        public static void Kill(int pid)
        {
            // Ids that are unknown or already ended are ignored.
            try { Process.GetProcessById(pid).Kill(); } catch ( Exception ) { }
        }

        public static void Kill(Process process)
        {
            // The process may end between the check and the kill, so that throw is ignored.
            // Dispose runs either way.
            try { if ( !process.HasExited ) process.Kill(); } catch ( Exception ) { }
            process.Dispose();
        }

        static void Assert(bool condition, string message)
        {
            if ( !condition )
                throw new Exception(message);
        }
    }
}
