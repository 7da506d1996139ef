/*
 * Runs a fixed sequence of repair steps: COM re-registration of a configuration API assembly, a
 * conditional COM DLL install, firewall exceptions, deployment of prerequisite files for installer
 * authoring tools, a GAC install, a conditional web server replacement, and ASP.NET folder ACLs.
 * All the step outcomes go into one shared StringBuilder. A step that wraps its work in try/catch
 * writes the error text into the report and lets later steps run. An exception that escapes to
 * Main ends the sequence, marks the run failed and sets exit code 1. The finished report goes to
 * trace output, an appended log file beside the executable and the event log, and is shown in a
 * message box only when there are no command-line arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GARTARA.Configuration;

namespace GARTARA.Reg.Repair
{
    class Program
    {
        /// <summary>
        /// Used as the event source for every event log entry this program writes.
        /// </summary>
        internal const string EventLogName = "GARTARA.Reg.Repair";
        private const string LogFileName = "GARTARA.Installer.log.txt";
        /// <summary>
        /// Null until the first LogToFile call, which sets it to the log path; later calls reuse
        /// that path.
        /// </summary>
        private static string logFilePath = null;

        static void Main(string[] args)
        {
            // Any argument, whatever its value, suppresses the message box so a caller can run the
            // repair without user interaction.
            bool showMessageBox = args.Length == 0;
            bool success = true;
            StringBuilder sb = new StringBuilder();

            try
            {
                // Each step's label is written with Append, so the step's outcome text lands on
                // the same report line as its label.
                sb.Append("Registering Configuration API as COM typelib...");
                RegisterConfigApiComServer(sb);

                sb.Append("XEnroll COM component...");
                sb.AppendLine(RegisterXEnrollIfNecessary(sb));

                sb.Append("Creating Windows Firewall Exceptions...");
                sb.AppendLine(CreateWindowsFirewalException());


                sb.Append("Deploying GARTARA as setup prerequisite for installer authoring tools...");
                DeployGartaraSetupPrereqsForInstallerAuthoringTools(sb);
                // This "Done." is appended whatever the three sub-steps wrote, after their own
                // lines.
                sb.AppendLine("Done.");

                sb.Append("Re-registering Legacy Cassini API assembly in GAC...");
                RegisterLegacyCassiniApiInGAC(sb);
                sb.AppendLine("Done.");


                sb.Append("Replace Visual Studio WebDev.WebServer with GARTARA Interactive Host...");
                RestoreWebDevReplacementIfNecessary(sb);

                sb.Append("ACLing ASP.NET folders...");
                // Append rather than AppendLine, since this is the last line of the report.
                sb.Append(AclAspNetFoldersForNetworkServiceUser());

            }
            catch (Exception ex)
            {
                // Reached only by exceptions that steps do not catch themselves; every step after
                // the failing one is skipped.
                success = false;
                sb.AppendFormat("RegRepair Error: {0}\r\n\r\n", ex);
                System.Environment.ExitCode = 1;
            }

            string msg = sb.ToString();

            // The same full report goes to all three sinks, with a severity that follows the
            // success flag.
            if (success)
            {
                Trace.TraceInformation(msg);
                LogToFile(EventLogEntryType.Information, msg);
                EventLog.WriteEntry(EventLogName, msg, EventLogEntryType.Information);
            }
            else
            {
                Trace.TraceError(msg);
                LogToFile(EventLogEntryType.Error, msg);
                EventLog.WriteEntry(EventLogName, msg, EventLogEntryType.Error);
            }

            if (showMessageBox)
            {
                // A failed run shows a warning icon; the text already contains the exception
                // details.
                MessageBox.Show(msg, "GARTARA RegRepair", MessageBoxButtons.OK, (success ? MessageBoxIcon.Information : MessageBoxIcon.Warning));
            }
        }

        private static void LogToFile(EventLogEntryType entryType, string msg)
        {
            // Trailing CR/LF is trimmed and one CRLF is added back, and WriteLine then adds
            // another, so entries end up separated by a blank line.
            msg = string.Format("Reg.Repair: [{0}] {1}\r\n{2}\r\n", DateTime.Now, entryType, msg.TrimEnd('\r', '\n'));

            if (logFilePath == null)
            {
                // The log file sits in the folder of this program's assembly, not in the working
                // directory.
                DirectoryInfo appRoot = GetAppDirPath();
                logFilePath = Path.Combine(appRoot.FullName, LogFileName);
            }

            // Opened in append mode, so entries from earlier runs are kept and the file is created
            // if it does not exist.
            using (StreamWriter sw = new System.IO.StreamWriter(logFilePath, true))
            {
                sw.WriteLine(msg);
            }
        }

        private static System.IO.DirectoryInfo GetAppDirPath()
        {
            string gartaraRegRepairAssmPath = typeof(Program).Assembly.Location;
            return new FileInfo(gartaraRegRepairAssmPath).Directory;
        }


        private static string CreateWindowsFirewalException()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The returned port list is echoed into the report as is.
                string ports = GARTARA.Configuration.Metabase.CreateWindowsFirewallException();
                sb.AppendFormat("\r\nAdded exception for the following ports: {0}", ports);

                sb.AppendLine(" -- Done.");
            }
            catch (Exception ex)
            {
                // The exception is turned into report text, so a firewall failure does not stop
                // the remaining steps.
                sb.Append("Failed to create Windows Firewall Exception. GARTARA.Reg.Repair utility may need to be run later. Error:\r\n" + ex.ToString());
            }
            return sb.ToString();
        }

        private static void DeployGartaraSetupPrereqsForInstallerAuthoringTools(StringBuilder sb)
        {
            // The three tools are handled one after another, and each writes its own result lines.
            RegisterVisualStudioPrerequisite(sb);
            RegisterInstallShieldPrerequisites(sb);
            RegisterAdvancedInstallerPrerequisite(sb);
        }

        private static void RegisterVisualStudioPrerequisite(StringBuilder sb)
        {
            string NETFX4VSRedistFilesPluggableReferencePath;
            // The out value is the single target folder that every junction created below points
            // to.
            List<string> vsPrereqFolderPaths = RedistHelper.Redister.GetVisualStudioPrereqPaths(out NETFX4VSRedistFilesPluggableReferencePath);

            // An empty list means the tool was not found; the step reports this and returns
            // without error.
            if (vsPrereqFolderPaths.Count == 0)
            {
                sb.AppendLine("Visual Studio was not found on this system.");
                return;
            }

            foreach (string vsPrereqFolderPath in vsPrereqFolderPaths)
            {
                // Each prerequisite folder gets a junction with the same fixed name, and a failure
                // on one folder is recorded while the loop goes on to the next.
                string junctionPoint = Path.Combine(vsPrereqFolderPath, "ObnoRel Web Server Pro");
                try
                {
                    InstallHelper.JunctionPoint.Create(junctionPoint, NETFX4VSRedistFilesPluggableReferencePath, true);
                    sb.AppendFormat("Successfully created junction point \"{0}\" for folder \"{1}\".\r\n", junctionPoint, NETFX4VSRedistFilesPluggableReferencePath);
                }
                catch (Exception ex)
                {
                    sb.AppendFormat("Failed to create junction point \"{0}\" for folder \"{1}\" due to\r\n{2}.\r\n", junctionPoint, NETFX4VSRedistFilesPluggableReferencePath, ex);
                }
            }
        }

        private static void RegisterInstallShieldPrerequisites(StringBuilder sb)
        {
            string isDistr4DotNetProfileFilePath;
            // The out value is one source file, which is copied into every folder returned.
            List<string> iSPrereqFolderPaths = RedistHelper.Redister.GetInstallShieldPrereqPaths(out isDistr4DotNetProfileFilePath);

            if (iSPrereqFolderPaths.Count == 0)
            {
                sb.AppendLine("InstallShield was not found on this system.");
                return;
            }

            foreach (string iSPrereqFolderPath in iSPrereqFolderPaths)
            {
                CopyPrereqFile(isDistr4DotNetProfileFilePath, iSPrereqFolderPath, "InstallShiled", sb);
            }
        }

        private static void RegisterAdvancedInstallerPrerequisite(StringBuilder sb)
        {
            string aIDistr4DotNetProfileFilePath;

            string aIPrereqFolderPath = RedistHelper.Redister.GetAdvancedInstallerPrereqPath(out aIDistr4DotNetProfileFilePath);

            // Unlike the other two tools, there is no not-found check: the folder is created when
            // missing, and an exception from creating it is not caught here, so it reaches Main.
            if (!Directory.Exists(aIPrereqFolderPath))
            {
                Directory.CreateDirectory(aIPrereqFolderPath);
            }

            CopyPrereqFile(aIDistr4DotNetProfileFilePath, aIPrereqFolderPath, "Advanced Installer", sb);
        }

        private static void CopyPrereqFile(string sourceFilePath, string destFolderPath, string isntallerAuthoringToolName, StringBuilder sb)
        {
            FileInfo file = new FileInfo(sourceFilePath);
            // The destination keeps the source file name; for example, source "C:\a\p.prq" and
            // folder "D:\x" give "D:\x\p.prq".
            string destFilePath = Path.Combine(destFolderPath, file.Name);
            try
            {
                // Overwrite is true, so a rerun replaces a copy left by an earlier run.
                File.Copy(sourceFilePath, destFilePath, true);
                sb.AppendFormat("Successfully copied {2} prerequisite from \"{0}\" to \"{1}\".\r\n", sourceFilePath, destFilePath, isntallerAuthoringToolName);
            }
            catch (Exception ex)
            {
                sb.AppendFormat("Failed to copy {3} prerequisite \"{0}\" to \"{1}\" due to\r\n{2}.\r\n", sourceFilePath, destFilePath, ex, isntallerAuthoringToolName);
            }
        }

        private static void RegisterConfigApiComServer(StringBuilder sb)
        {
            try
            {
                InstallHelper.ComHelper.ReRegisterComServer(Metabase.ConfigApiAssembly);
                sb.AppendLine("Done.");
            }
            catch (Exception ex)
            {
                sb.AppendFormat("Failed due to\r\n{0}.\r\n", ex);
            }
        }

        private static void RegisterLegacyCassiniApiInGAC(StringBuilder sb)
        {
            DirectoryInfo appRoot = GetAppDirPath();

            const string CassiniApiFileName = "ObnoRelCassiniServerConfiguration.dll";
            string cassiniApiFilePath = System.IO.Path.Combine(appRoot.FullName, CassiniApiFileName);
            // A missing file is reported and the step is skipped without an exception.
            if (!File.Exists(cassiniApiFilePath))
            {
                sb.AppendFormat("\"{0}\" not found.\r\n", cassiniApiFilePath);
                return;
            }
            try
            {
                // On success nothing is appended here; Main appends "Done." after the call.
                new System.EnterpriseServices.Internal.Publish().GacInstall(cassiniApiFilePath);
            }
            catch (Exception ex)
            {
                sb.AppendFormat("Failed due to\r\n{0}.\r\n", ex);
            }
        }

        private static void RestoreWebDevReplacementIfNecessary(StringBuilder sb)
        {
            try
            {
                // A false return from ReplaceMsWebDevWithGARTARA after the check passed is
                // reported as an unexpected state, not as an exception.
                if (WebDevReplacer.WebDevMgr.NeedReplaceWebDevAfterInstallation())
                {
                    // The bitness answer is passed straight into the replacement call below.
                    bool x86 = WebDevReplacer.WebDevMgr.UseX86WhenReplacingWebDev();
                    bool replaced = WebDevReplacer.WebDevMgr.ReplaceMsWebDevWithGARTARA(x86, false);
                    if (replaced)
                    {
                        sb.AppendLine("Replaced.");
                    }
                    else
                    {
                        sb.AppendLine("Not necessary - should not happen.");
                    }
                }
                else
                {
                    sb.AppendLine("Not necessary.");
                }
            }
            catch (Exception ex)
            {
                sb.AppendFormat("Failed due to\r\n{0}.\r\n", ex);
            }
        }

        private static string RegisterXEnrollIfNecessary(StringBuilder sb)
        {
            try
            {
                // When the component is already installed, nothing is copied or registered.
                if (ObnoRel.Framework.CSR.XEnrollInstalled())
                {
                    return "already present and registered.";
                }
                else
                {
                    // The DLL is taken from the root folder returned by
                    // SystemUtilites.GartaraRoot.
                    string xenrollSourceFilePath = System.IO.Path.Combine(GARTARA.Framework.SystemUtilites.GartaraRoot, "xenroll.dll");
                    InstallHelper.ComHelper.CopyToSysFolderANdRegisterComDllIfNecessary(xenrollSourceFilePath);
                    return "Registered.";
                }

            }
            catch (Exception ex)
            {
                // The error is returned as the outcome text rather than thrown, so Main records it
                // and continues.
                return string.Format("failed COM registrations attempt due to\r\n{0}.\r\n", ex);
            }
        }


        public static string AclAspNetFoldersForNetworkServiceUser()
        {
            StringBuilder acledPaths = new StringBuilder();
            string msg;
            try
            {
                // Every value of the enum is passed to the helper, and only values for which it
                // returns true are named in the result.
                foreach (HostProcessClrAndBitness proc in Enum.GetValues(typeof(HostProcessClrAndBitness)))
                {
                    if (AppPoolRegistrationHelper.EnsureAspNetFoldersAccessForNetworkServiceUser(proc))
                    {
                        if (acledPaths.Length > 0)
                        {
                            acledPaths.Append(", ");
                        }
                        acledPaths.Append(proc.ToString());
                    }
                }
                // For example, two values returning true give "ACLed A, B", and none gives "None";
                // an exception discards the names collected so far.
                msg = acledPaths.Length == 0 ? "None" : string.Format("ACLed {0}", acledPaths.ToString());
            }
            catch (Exception ex)
            {
                msg = string.Format("Failed due to\r\n{0}.\r\n", ex);
            }

            return msg;

        }

    }
}
