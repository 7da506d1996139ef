/*
 * Reserves and releases listen URLs for a user through SecurityHelper and keeps a text record of
 * which process asked for which URL, so reservations can be released once that process is gone.
 * Each call opens the record file exclusively and reads it into a map from process ID to user name
 * to URL list. It then updates the map and rewrites the whole file while still holding it open.
 * Reading also checks each recorded process and releases the URLs of any that has stopped, so
 * every AclUrl or DeAclUrl call cleans up after callers that are gone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GARTARA.Configuration;
using GARTARA.Framework;

namespace GARTARA.HighPrivilegeUtilities
{
    /// <summary>
    /// This class is used for ACLing/De-ACLing URLs.
    /// It persists information about ACLed URL(s) on the disk for the case of crash/restart.
    /// Whenever the persisted data is read, component tests if all the registered processes are still alive. 
    /// In the event that certain process is no longer running (could not be found running), the component De-ACLs URLs associated with that process.
    /// </summary>
    public static class TemporaryUrlACLer
    {
        const string tempoACLedUrlFileName = "TemporaryACLedUrls.txt";
        static readonly string filePath = Path.Combine(Metabase.ConfigFileFolder, tempoACLedUrlFileName);

        /// <summary>
        /// Record fields are joined with separators[0], the same string used to split them on
        /// reading, so it must not occur inside a user name or URL.
        /// </summary>
        static readonly string[] separators = new string[] { "  -~GARTARA~-  " };

        public static void AclUrl(int callerProcessID, string[] urls, string userName)
        {
            using (var file = OpenExclusive(250))
            {
                // The record is read first: a URL is reserved only when it can be recorded for its clean-up.
                var urlsInfo = ReadUrlData(file);
                SecurityHelper.AclListenUrls(userName, urls);
                AddUrlsToInfo(urlsInfo, callerProcessID, userName, urls);
                SaveUrlData(urlsInfo, file);
            }
        }

        public static void DeAclUrl(int callerProcessID, string[] urls, string userName)
        {
            // The reservations are released before the file is opened, so this step does not
            // depend on the record. The record is then updated under the exclusive lock.
            SecurityHelper.DeAclListenUrls(userName, urls);
            using (var file = OpenExclusive(250))
            {
                var urlsInfo = ReadUrlData(file);
                RemoveUrlsFromInfo(urlsInfo, callerProcessID, userName, urls);
                SaveUrlData(urlsInfo, file);
            }
        }
        #region Auxiliary file/data helpers
        

        /// <summary>
        /// Retries every 10 ms until the file opens or more than millisecondsToKeepTrying has
        /// passed, then returns null; a negative budget retries forever. FileShare.None makes
        /// concurrent calls, from this process or another, wait on each other here.
        /// </summary>
        private static FileStream OpenExclusive(int millisecondsToKeepTrying)
        {
            var start = DateTime.UtcNow;
            while (true)
            {
                try
                {
                    return File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Failed to open file \"{0}\" due to \"{1}\".", filePath, ex.GetBaseException().Message);
                }
                Thread.Sleep(10);

                if ((millisecondsToKeepTrying >= 0) && ((DateTime.UtcNow - start).TotalMilliseconds > millisecondsToKeepTrying))
                {
                    break;
                }
            }

            return null;
        }

        private static Dictionary<int, Dictionary<string, List<string>>> ReadUrlData(FileStream file)
        {
            var urlInfo = new Dictionary<int, Dictionary<string, List<string>>>();
            var sr = new StreamReader(file);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Each line is expected to split into process ID, user and URL. A line with fewer
                // parts or a non-numeric ID, an empty line included, throws inside the try and is
                // skipped, and any parts after the third are ignored.
                var parts = line.Split(separators, StringSplitOptions.None);
                try
                {
                    int processId = int.Parse(parts[0]);
                    string user = parts[1].ToLowerInvariant();
                    string url = parts[2];
                    AddUrlsToInfo(urlInfo, processId, user, url);
                }
                catch { }
            }
            // Entries of processes that are no longer running are released and dropped here, so
            // the caller's later save removes them from the file.
            SanitazeUrlInfo(urlInfo);

            return urlInfo;
        }

        /// <summary>
        /// URLs already listed for the same process and user are skipped, so adding "a" and "b" to
        /// a list holding "a" leaves ["a", "b"].
        /// </summary>
        private static void AddUrlsToInfo(Dictionary<int, Dictionary<string, List<string>>> info, int processID, string userName, params string[] urlsToAdd)
        {
            Dictionary<string, List<string>> majorInfo;
            if (!info.TryGetValue(processID, out majorInfo))
            {
                majorInfo = new Dictionary<string, List<string>>();
                info[processID] = majorInfo;
            }

            List<string> urlList;
            if (!majorInfo.TryGetValue(userName, out urlList))
            {
                urlList = new List<string>();
                majorInfo[userName] = urlList;
            }

            foreach (var url in urlsToAdd)
            {
                if (!urlList.Contains(url))
                {
                    urlList.Add(url);
                }
            }
        }

        /// <summary>
        /// Empty groups are pruned. Removing a user's only URL drops that user, and dropping a
        /// process's last user drops the process, so no empty group is saved.
        /// </summary>
        private static void RemoveUrlsFromInfo(Dictionary<int, Dictionary<string, List<string>>> info, int processID, string userName, params string[] urlsToRemove)
        {
            Dictionary<string, List<string>> majorInfo;
            if (!info.TryGetValue(processID, out majorInfo))
            {
                return;
            }

            // The lookup uses the lower-cased name, the form in which ReadUrlData stores user
            // names.
            userName = userName.ToLowerInvariant();
            List<string> urlList;
            if (!majorInfo.TryGetValue(userName, out urlList))
            {
                return;
            }

            foreach (var url in urlsToRemove)
            {
                if (urlList.Contains(url))
                {
                    urlList.Remove(url);
                }
            }

            if (urlList.Count > 0)
            {
                return;
            }

            // remove urlList for userName:
            majorInfo.Remove(userName);
            if (majorInfo.Count == 0)
            {
                info.Remove(processID);
            }
        }

        private static void SaveUrlData(Dictionary<int, Dictionary<string, List<string>>> info, FileStream file)
        {
            file.Seek(0, SeekOrigin.Begin);

            using (var sw = new StreamWriter(file))
            {
                foreach (var processId in info.Keys)
                {
                    var majorInfo = info[processId];
                    foreach (var userName in majorInfo.Keys)
                    {
                        var urlList = majorInfo[userName];
                        foreach (var url in urlList)
                        {
                            // Argument 0 is the separator, so each line reads process ID,
                            // separator, user, separator, URL.
                            sw.WriteLine("{1}{0}{2}{0}{3}", separators[0], processId, userName, url);
                        }
                    }
                }

                sw.Flush();
                // The file is rewritten from its start and then cut at the new end. Without
                // SetLength, a record that shrank from three lines to one would keep the tail of
                // the old content.
                file.SetLength(file.Position);
            }
        }

        private static void SanitazeUrlInfo(Dictionary<int, Dictionary<string, List<string>>> info)
        {
            var currentPidsToDelete = new List<int>();
            foreach (int processId in info.Keys)
            {
                var stillRunning = false;
                try
                {
                    // GetProcessById throws when no process has that ID. The empty catch then
                    // leaves stillRunning false, and the entry is treated as dead.
                    var process = Process.GetProcessById(processId);
                    if (process != null && !process.HasExited)
                    {
                        stillRunning = true;
                    }
                }
                catch { }

                if (!stillRunning)
                {
                    var majorInfo = info[processId];
                    foreach (var userName in majorInfo.Keys)
                    {
                        var urlList = majorInfo[userName];
                        SecurityHelper.DeAclListenUrls(userName, urlList.ToArray());
                    }
                    currentPidsToDelete.Add(processId);
                }
            }

            // Removals are collected first and applied after the loop because a Dictionary cannot
            // be changed while its Keys are being enumerated.
            foreach (var pid in currentPidsToDelete)
            {
                info.Remove(pid);
            }
        }

 	#endregion

    }
}
