using System.Diagnostics;

namespace GARTARA.Framework
{
    public static partial class SystemUtilites
    {
        /// <summary>
        /// Starts the program with the command line, with no window and no shell, and returns its process id.
        /// </summary>
        public static int StartNonInteractiveProcess(string exePath, string commandLine)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(exePath, commandLine);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            using ( Process process = Process.Start(startInfo) )
            {
                return process.Id;
            }
        }
    }
}
