/*
 * Registers or unregisters a web application from command-line parameters, and can create URL
 * shortcuts and open the app in a browser. Main shows usage text when there are no arguments.
 * Otherwise DoIt parses the arguments into a property bag and either unregisters the application
 * ID or fills in the app entry, builds its shortcuts, registers it and optionally launches it. A
 * false result or any exception sets exit code 1. Exceptions are also traced, written to the
 * Application Event Log and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;
using ObnoRel.Framework.Interop;
using GARTARA.Configuration;
using GARTARA.Framework;
using GARTARA.WinUICommons;
using System.IO;
using System.Diagnostics;

namespace GARTARA.RegApp
{
    static class Program
    {
        /// <summary>
        /// Event Log source name used only when an exception reaches Main's catch block.
        /// </summary>
        const string EventSource = "GARTARA.AppReg.exe";

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Trace.TraceInformation("\r\n---------------- Starting ----------------------");
            // Placeholders are out of argument order: {0} is the identity name, {1} the elevation
            // flag, and {2}\{3} the domain and user name.
            Trace.TraceInformation("User security context: {0} ({2}\\{3}), Elevated: {1}.", 
                WindowsIdentity.GetCurrent().Name, 
                UacHelper.IsProcessElevated, Environment.UserDomainName, Environment.UserName);

            Dictionary<string, object> pBag = null;

            try
            {
                // With no arguments only the usage text is shown, and the exit code stays at its
                // default of 0.
                if (args.Length == 0)
                {
                    CommandLineHelper.ShowUsageInfo("GARTARA.RegApp Usage and Parameters.txt",
                        Properties.Resources.UsageStart,
                        CommandLineHelper.regOnlyCmdLineParms);

                    return;
                }

                // DoIt returns false only when parsing yields no bag; every other failure arrives
                // as an exception in the catch block.
                if (!DoIt(ref pBag))
                {
                    Environment.ExitCode = 1;
                    Trace.TraceInformation("Failed to register or unregister an application with command line:\r\n{0}",
                        Environment.CommandLine);
                    return;
                }

                Trace.TraceInformation("Successfully registered or unregistered an application with command line:\r\n{0}",
                    Environment.CommandLine);
            }
            catch (Exception ex)
            {
                Environment.ExitCode = 1;

                // The message combines the exception and the full command line so the failing
                // invocation can be reproduced.
                string message = string.Format(Properties.Resources.ExceptionError,
                    ex, Environment.CommandLine);
                Trace.TraceError(message);

                // Try to write to the Application Event Log in case this application was started by some other process
                // and could not display the error MessageBox, and thus the error might not be visible to the user.
                EventLog.WriteEntry(EventSource, message, EventLogEntryType.Error);

                MessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Trace.TraceInformation("\r\n---------------- Finished ----------------------");
            }
        }

        /// <summary>
        /// Returns true once unregistration or registration has finished, and false when no
        /// parameters were parsed. The parsed bag is handed back to the caller through the ref
        /// parameter.
        /// </summary>
        static bool DoIt(ref Dictionary<string, object> pBag)
        {
            pBag = CommandLineHelper.ProcessAllCommandLineParams();

            if (pBag == null)
            {
                Trace.TraceInformation("No command line arguments supplied. Exiting.");
                return false; // bail out, as no command line arguments have been supplied
            }

            // A bag holding only an "ERROR" entry marks a parse failure, and its text becomes the
            // message the user sees.
            if (pBag.Count == 1 && pBag.ContainsKey("ERROR"))
                throw new ApplicationException((string)pBag["ERROR"]);

            Guid? appID = CommandLineHelper.GetAppID(pBag);
            if (!appID.HasValue)
                throw new ApplicationException(string.Format(
                    "Cannot proceed with application registration or de-registration because application ID parameter is not specified"));

            if (CommandLineHelper.IsUnregistering(pBag))
            {
                // No more parameters are necessary for application unregistration at this point as all the 
                // application entry info is already present in Metabase.
                Metabase.UnregisterApplication(appID.Value);

                return true; // Unregistered OK
            }

            // Get the existing WebAppConfigEntry object from the Metabase or, if none found, initialize a new one with default values:
            bool allowsaving = CommandLineHelper.GetArg<bool>(pBag, "allowsavingtounregapps", true);
            WebAppConfigEntry appEntry = Metabase.GetWebAppEntry(appID.Value, allowsaving);

            RuntimeVersion ver;
            ProcessIdentity processIdentity;
            bool force32on64;
            bool useSharedPool;
            // Parsed settings are applied to appEntry. Any accumulated error text aborts the run
            // before anything is registered.
            string errors = CommandLineHelper.InitAppEntrySettings(pBag, appEntry,
                out ver, out force32on64, out useSharedPool, out processIdentity);

            if (!string.IsNullOrEmpty(errors))
                throw new ApplicationException(errors);

            // Shortcuts are built before registration because RegisterApplication takes them; the
            // array may be null.
            AppShortcut[] appShortcuts = HerdTheShortcuts(appEntry, pBag);            

            Metabase.RegisterApplication(ver, force32on64, useSharedPool, processIdentity, appEntry, appShortcuts);

            // The browser launch is attempted only after RegisterApplication has returned without
            // throwing.
            LaunchTheAppIfNecessary(appID.Value, pBag);

            return true; // registered OK
        }

        static void LaunchTheAppIfNecessary(Guid appID, Dictionary<string, object> pBag)
        {
            // Without an autostart parameter nothing is launched.
            var asi = CommandLineHelper.GetArg<AutoStartCmdLineParam.AutoStartInfo>(pBag, "autostart", null);
            if (asi == null)
                return;

            Metabase.LaunchTheAppInTheBrowser(appID, asi.pathAndQuerString, asi.timeout);
        }

        /// <summary>
        /// Turns a zero-based slot into a one-based parameter name, for example index 0 with "host"
        /// gives "shortcut1host".
        /// </summary>
        static string MakeScArg(int index, string argEnding)
        {
            return string.Format("shortcut{0}{1}", index + 1, argEnding);
        }

        internal class ShortcutCmdLineArgs
        {
            internal string location, host, pathnameAndQs, iconfile;
        }

        /// <summary>
        /// Slots are created lazily, so a null slot later means none of its string parameters was
        /// supplied.
        /// </summary>
        static ShortcutCmdLineArgs GetScArg(ShortcutCmdLineArgs[] scargs, int index)
        {
            if (scargs[index] == null)
                scargs[index] = new ShortcutCmdLineArgs();
            return scargs[index];
        }

        /// <summary>
        /// Returns null for the legacy explorer app ID or when createshortcut is false (it defaults
        /// to true). Otherwise it returns at least one shortcut.
        /// </summary>
        static AppShortcut[] HerdTheShortcuts(WebAppConfigEntry appEntry, Dictionary<string,object> pBag)
        {
            if (appEntry.ID == AppPoolRegistrationHelper.LegacyCassiniExplorerAppID)
                return null;

            if (!CommandLineHelper.GetArg<bool>(pBag, "createshortcut", true))
                return null;

            List<AppShortcut> scs = new List<AppShortcut>();

            int index = 0;
            // Only shortcut1 through shortcut3 are read; parameters with higher numbers are
            // ignored.
            const int noOfShortcutParams = 3;
            ShortcutCmdLineArgs[] scArgs = new ShortcutCmdLineArgs[noOfShortcutParams];
            ushort[] iconIndices = new ushort[noOfShortcutParams];
            string location = null, host = null, pathnameAndQs = null, iconfile = null;
            while(index < scArgs.Length)
            {
                if (CommandLineHelper.TryGetValue<string>(pBag, MakeScArg(index, "location"), out location))
                    GetScArg(scArgs, index).location = location;
                if (CommandLineHelper.TryGetValue<string>(pBag, MakeScArg(index, "host"), out host))
                    GetScArg(scArgs, index).host = host;
                if (CommandLineHelper.TryGetValue<string>(pBag, MakeScArg(index, "pathnameandquerystring"), out pathnameAndQs))
                    GetScArg(scArgs, index).pathnameAndQs = pathnameAndQs;
                if (CommandLineHelper.TryGetValue<string>(pBag, MakeScArg(index, "iconfile"), out iconfile))
                    GetScArg(scArgs, index).iconfile = iconfile;
                // The icon index is read for every slot and defaults to 0, but on its own it does
                // not create a slot.
                iconIndices[index] = CommandLineHelper.GetArg<ushort>(pBag, MakeScArg(index,
                    "iconindex"), 0);

                index++;
            }

            index = 0;
            while (index < scArgs.Length)
            {
                ShortcutCmdLineArgs scArg = scArgs[index];
                if (scArg != null)
                {
                    FileInfo fi = AppShortcut.LocationToFileInto(appEntry.UIApplicationName, scArg.location);

                    // An empty or nonexistent icon path is cleared, so the generated file content
                    // gets no icon file.
                    if (string.IsNullOrEmpty(scArg.iconfile) || !File.Exists(scArg.iconfile))
                        scArg.iconfile = null;

                    // The shortcut targets a redirect link built from the app ID, host, path and
                    // query, and the entry's port order, rather than a direct URL.
                    string redirectUrl = Metabase.CreateAppRedirectLink(appEntry.ID,
                        scArg.host, scArg.pathnameAndQs, AppShortcut.PortOrderFromAppEntry(appEntry));

                    string content = AppShortcut.GenerateUrlFileContent(redirectUrl, 
                        scArg.iconfile, iconIndices[index]);
                    scs.Add(new AppShortcut(fi, content));
                }
                index++;
            }

            // When no shortcut parameters were given, one default shortcut is instantiated from
            // the app entry alone.
            if (scs.Count == 0)
                scs.Add(AppShortcut.Instantiate(appEntry, null, null, null));

            return scs.ToArray();
        }
    }
}
