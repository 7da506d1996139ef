/*
 * Builds the list of .NET Framework version folders under the Windows directory, then makes sure a
 * named subfolder exists in each one. For each subfolder it calls SystemUtilites.AclFolder with
 * Modify rights for the Network Service and Local System SIDs. Every result is written to the
 * caller's StringBuilder. A failure on one folder is traced, logged and sent to the event log, and
 * the loop moves on to the next folder.
 */
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Security.AccessControl;
using GARTARA.Framework;
using System;
using System.Text;
using System.Security.Principal;

namespace GARTARA.Reg.Repair {
  public static class TempAspNetFolderHelper {



    public const string aspNetTempFilesFolder = "Temporary ASP.NET Files";
    public const string aspNetClientFilesFolder = "asp.netclientfiles";

    /// <summary>
    /// Paths come in a fixed order: 32-bit v2, 64-bit v2, 32-bit v4, 64-bit v4. A 64-bit OS with
    /// CLR 4 yields four paths; a 32-bit OS without it yields one.
    /// </summary>
    private static ICollection<string> GetFrameworkPaths() {


      string frameworkFolder = Path.Combine(SystemUtilites.WindowsDirectoryPath, @"Microsoft.NET\Framework");
      // Appending "64" gives the sibling Framework64 folder.
      string framework64Folder =  frameworkFolder + "64";


      List<string> frameworkPaths =new List <string>();

      frameworkPaths.Add(Path.Combine(frameworkFolder, @"v2.0.50727"));
      if (SystemUtilites.Is64BitOperatingSystem) {
        frameworkPaths.Add(Path.Combine(framework64Folder, @"v2.0.50727"));
      }
      if (SystemUtilites.IsClr4Installed()) {
        frameworkPaths.Add(Path.Combine(frameworkFolder, @"v4.0.30319"));
        if (SystemUtilites.Is64BitOperatingSystem) {
          frameworkPaths.Add(Path.Combine(framework64Folder, @"v4.0.30319"));
        }
      }
      return frameworkPaths;
    }


    /// <summary>
    /// Writes a blank line to the log first. AclFolder runs whether or not the folder was just
    /// created.
    /// </summary>
    internal static void CreateAspNetFolders(StringBuilder log, string aspNetFolder) {
      log.AppendLine();
      foreach (string path in GetFrameworkPaths()) {
        string foldrPath = Path.Combine(path, aspNetFolder);
        
        try {
          if (!Directory.Exists(foldrPath)) {
            Directory.CreateDirectory(foldrPath);
            log.AppendFormat("Successfully created folder\"{0}\".\r\n", foldrPath);
          }
          else {
            log.AppendFormat("Folder \"{0}\" already exists.\r\n", foldrPath);
          }
          // ACL folder:
          SystemUtilites.AclFolder(foldrPath, FileSystemRights.Modify, WellKnownSidType.NetworkServiceSid, WellKnownSidType.LocalSystemSid);
          log.AppendFormat("Successfully ACLed folder\"{0}\".\r\n", foldrPath);
        }
        catch (Exception ex) {
          // The exception is formatted in full, so the message includes its type, text and stack
          // trace.
          string msg = string.Format("Failed to create of ACL folder \"{0}\" due to exception \"{1}\".", foldrPath, ex);
          Trace.TraceError(msg);
          log.AppendLine(msg);
          // Writes to the "GARTARA.Reg.Repair" event source; if that fails too, the failure is
          // already in the log and the trace, and the loop goes on.
          try {
            EventLog.WriteEntry("GARTARA.Reg.Repair", msg, EventLogEntryType.Error);
          }
          catch (Exception) {
          }
        }
      }
      



    }
  }
}
