using System;
using System.Diagnostics;
using System.Windows.Forms;
using GARTARA.Explorer.WF.Properties;
using GARTARA.Framework;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Message boxes, process start and error-mark helpers shared by the Explorer's forms.
    /// </summary>
    public static class Utility
    {
        public static void ShowErrorMsg(string format, params object[] args)
        {
            string msg = String.Format(format, args);
            Trace.TraceError(msg);
            MessageBox.Show(msg, Resources.ErrorMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static bool AskAreYouSure(string format, params object[] args)
        {
            string msg = String.Format(format, args);
            return DialogResult.Yes == MessageBox.Show(msg, Resources.AreYouSureQuerstion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Opens a document or URL with the system's opener, or runs a program with arguments. Reports a failure and returns false.
        /// </summary>
        public static bool StartProcess(string fileOrUrl, string arguments)
        {
            try
            {
                if (arguments == null)
                    SystemUtilites.OpenWithShell(fileOrUrl);
                else
                    Process.Start(new ProcessStartInfo(fileOrUrl, arguments) { UseShellExecute = false });
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Failed to start \"{0}\": {1}", fileOrUrl, ex);
                MessageBox.Show(String.Format(Resources.FailedToStartProgramMsg, fileOrUrl + ": " + ex.Message),
                    Resources.FailedToStartProgramCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Removes the error marks that the container's provider shows. (Setting an empty error on
        /// every control instead would give each one an error window of its own under Mono.)
        /// </summary>
        public static void ClearErrors(Control container, ErrorProvider provider)
        {
            provider.Clear();
        }

        /// <summary>
        /// The days-to-expiry cell: unknown, expired, or in N days.
        /// </summary>
        public static string FormatCertDaysToExpire(int? daysToExpire)
        {
            if (daysToExpire == null)
                return Resources.Unknown;
            if (daysToExpire.Value < 0)
                return Resources.CertExpiredCellText;
            return String.Format(Resources.InNdays, daysToExpire.Value);
        }
    }
}
