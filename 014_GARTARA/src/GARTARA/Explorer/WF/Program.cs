/*
 * Starts the desktop explorer. It stops with a message unless the elevation check passes. If any
 * argument matches "uninstall" it runs the uninstall flow; otherwise it registers a monitoring
 * remoting client channel and runs the main form until it closes. Settings are saved after either
 * path. Static fields hold the channel, the main form and a cached monitor proxy. GetMonitor
 * lazily connects the proxy, probes it with a test call and reconnects once if a cached proxy
 * fails. The uninstall flow looks up the installed version, may show a per-application form, asks
 * for confirmation and then launches msiexec.
 */
using System;
using System.Windows.Forms;
using ObnoRel.Framework.Interop;
using System.Diagnostics;
using GARTARA.Explorer.WF.Properties;
using GARTARA.Explorer.WF.Controls;
using GARTARA.Configuration;
using GARTARA.MonitoringCommons;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace GARTARA.Explorer.WF
{
    static class Program
    {
        static IChannel monitorCommChannel = null;
        static IMonitoringRemote monitor = null;
        public static Main mainForm = null;

        [STAThread]
        static void Main(string[] args)
        {
            // Passes when UAC may be present and is enabled, whether or not the user is in the
            // administrators group, or when the user is an administrator.
            bool runAsAdmin = (UacHelper.MayHaveUAC && UacHelper.IsUacEnabled) || UacHelper.IsAdminUser;

            if (!runAsAdmin)
            {
                MessageBox.Show(Resources.MustBeElevatedToRunMsg, Resources.Hmm, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return ;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (ArgsHave(args, FindUninstallArg))
            {
                RunUninstall();
            }
            else
            {
                ServeMainCourse();
            }

            // Runs after both paths, so the view style stored by ServeMainCourse is persisted.
            Settings.Default.Save();
        }

        static void ServeMainCourse()
        {
            // Kept in a static field so that later GetMonitor calls connect through the same
            // channel.
            monitorCommChannel = MonitoringRemote.RegisterMonitorClientChannel();

            mainForm = new Main();
            Application.Run(mainForm);

            // Application.Run blocks until the main form closes, so the view style is read only
            // after that. Null leaves the saved setting as it was.
            if (FileExplorerControl.GlobalViewStyle != null)
                Settings.Default.FileExplorerViewStyle = FileExplorerControl.GlobalViewStyle.Value;
        }

        public static IMonitoringRemote GetMonitor()
        {
            // Records whether this call made a fresh connection. A fresh proxy that fails the
            // probe is dropped at once, while a cached proxy gets one reconnect attempt.
            bool retried = false;

            if (monitor == null)
            {
                monitor = MonitoringRemote.GetRemoteMonitorInstanceSafely(monitorCommChannel);
                retried = true;
            }

            if (monitor != null)
            {
                try
                {
                    // The result is ignored; the call only checks that the remote side answers.
                    monitor.GetHostProcessIpcChannelName(Guid.Empty);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Failed to call Monitoring Services due to:\r\n" + ex.GetBaseException().ToString());
                    if (retried)
                        monitor = null;
                    else
                    {
                        monitor = MonitoringRemote.GetRemoteMonitorInstanceSafely(monitorCommChannel);
                        if (monitor != null)
                        {
                            try
                            {
                                monitor.GetHostProcessIpcChannelName(Guid.Empty);
                            }
                            catch
                            {
                                // After a second failure the method returns null, and the next
                                // call starts over with a new connection.
                                monitor = null;
                            }
                        }
                    }
                }
            }

            return monitor;
        }

        static bool ArgsHave(string[] args, Predicate<string> match)
        {
            if (args.Length <= 0)
                return false;

            return Array.FindIndex<string>(args, match) >= 0;
        }

        static bool FindUninstallArg(string arg)
        {
            return CompareArg(arg, "uninstall");
        }

        static bool CompareArg(string fact, string need)
        {
            if (fact == need)
                return true;

            // For example, "/Uninstall" or "--UNINSTALL" trims to "uninstall" and matches.
            // "-un-install" only trims to "un-install" and does not match, because only leading
            // and trailing slashes and dashes are removed.
            if (!String.IsNullOrEmpty(fact) && fact.Trim('/', '-').ToLower() == need.ToLower())
                return true;

            return false;
        }

        public static void RunUninstall()
        {
            string productCode = GARTARA.Configuration.MsiHelper.GetGartaraProductCode();
            string currVersion = GARTARA.Configuration.MsiHelper.GetProductVersion(productCode);

            // An empty version means the product lookup found no installation, so the method sets
            // exit code 1 and stops.
            if (String.IsNullOrEmpty(currVersion))
            {
                Environment.ExitCode = 1;
                MessageBox.Show(Resources.GartaraNotInstalledMsg, Resources.Hmm);
                return;
            }

            try
            {
                UninstallForm uninstallForm = new UninstallForm(currVersion);
                // The form is shown only when it lists applications; if the user does not choose
                // Uninstall there, the method stops. Errors from the form are shown, and the flow
                // still goes on to the confirmation prompt.
                if (uninstallForm.appListView.Items.Count > 0)
                {
                    Application.Run(uninstallForm);

                    if (!uninstallForm.Uninstall)
                        return;
                }
            }
            catch (Exception ex)
            {
                Utility.ShowErrorMsg("Runtime error: {0}", ex);
            }

            if (!Utility.AskAreYouSure(Resources.UninstallGartaraPrompt, currVersion))
                return;

            // /x removes the product by its product code, and /passive shows only a progress bar.
            // The exit code is 0 when StartProcess reports success and 1 otherwise.
            string msiArgs = String.Format("/x {0} /passive", productCode);
            Environment.ExitCode = Utility.StartProcess("msiexec.exe", msiArgs) ? 0 : 1;
        }
    }
}
