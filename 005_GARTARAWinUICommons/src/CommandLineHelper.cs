/*
 * Turns the process's command line into a dictionary keyed by each recognized parameter's default
 * name, then applies that dictionary to a web application configuration entry. Two static tables
 * of CmdLineParam definitions drive parsing: commonArgs is always searched, and the caller adds
 * its own set, such as regOnlyCmdLineParms. Each argument is split into a name and a value, the
 * name is normalized, matched against the aliases, and the value is converted by its definition.
 * Parsing errors replace the whole bag with a single "ERROR" entry. InitAppEntrySettings then
 * reads the bag, while the typed getters and the usage-file writers reuse the same tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;

using GARTARA.Configuration;
using GARTARA.Framework;

namespace GARTARA.WinUICommons
{
  /// <summary>
  /// Static helper methods (most importantly: "ProcessAllCommandLineParams" method), supporting processing of command line arguments (command line parameters).
  /// Each recognized parameter has a default name and a list of aliases (synonyms).
  /// Parameter names are transformed to lower case prior to comparing. When values are stored in returned 
  /// "bag" they are stored only under default parameter name (field "DefaultName" in static objects defined below).
  /// Parameter-values (right hand sides of parameter names) have not been case-transformed to lower case in order to preserve file paths in parameters, right
  /// now all string values are stored in the bag unchanged.
  /// </summary>
  public static partial class CommandLineHelper
  {
    /// <summary>
    /// Name/value separators; the earliest of either one in an argument wins, so "path=C:\web"
    /// splits at '=' and keeps "C:\web" whole.
    /// </summary>
    static readonly char[] parmSperators;

    #region command line args

    /// <summary>
    /// Definitions recognized by every ProcessCommandLineParams call and listed first in usage
    /// output.
    /// </summary>
    static readonly CmdLineParam[] commonArgs;

    /// <summary>
    /// Registration parameters, passed as the additional set by ProcessAllCommandLineParams. The
    /// three shortcut groups reuse the same clp constants but carry distinct names per shortcut
    /// number, and InitAppEntrySettings skips any key containing "shortcut".
    /// </summary>
    public static readonly CmdLineParam[] regOnlyCmdLineParms;

    /// <summary>
    /// Fills the separator and parameter tables once, before any static method can use them.
    /// </summary>
    static CommandLineHelper()
    {
      parmSperators = new char[] { '=', ':' };
      commonArgs = new CmdLineParam[]
      {
        new DirPathCmdLineParam(WinUICommons.clp.physicaldirectory, nameof(clp.physicaldirectory), "path", "appfolder", "physicaldirectory", "folder", "applocation"),
        new CmdLineParam(WinUICommons.clp.vdir, nameof(clp.vdir), "vdir", "virtualdirectory", "vpath"),
        new CmdLineParam(WinUICommons.clp.defaultdocument, nameof(clp.defaultdocument), "ddoc", "defaultdoc", "defaultdocument", "appdefaultdoc"),
        new CmdLineParam(WinUICommons.clp.realm, nameof(clp.realm), "realm", "domain"),

        new CmdLineParam(WinUICommons.clp.compression, typeof(bool), nameof(clp.compression), "compress", "compression"),
        new CmdLineParam(WinUICommons.clp.directorybrowsing, typeof(bool), nameof(clp.directorybrowsing), "dirbrowsing", "folderbrowsing", "directorybrowsing"),
        new CmdLineParam(WinUICommons.clp.bypassappserverforstaticcontent, typeof(bool), nameof(clp.bypassappserverforstaticcontent), "bypass", "bypassappserverforstaticcontent"),
        new CmdLineParam(WinUICommons.clp.impersonatewindowsuserforstaticcontent, typeof(bool), nameof(clp.impersonatewindowsuserforstaticcontent), "impersonate", "impersonatewindowsuserforstaticcontent"),

        new CmdLineParam(WinUICommons.clp.anonymousauthentication, typeof(bool), nameof(clp.anonymousauthentication), "authanonymous", "anonymous", "anonymousauth", "anonymousauthentication"),
        new CmdLineParam(WinUICommons.clp.basicauthentication, typeof(bool), nameof(clp.basicauthentication), "authbasic", "basic", "basicauth", "basicauthentication"),
        new CmdLineParam(WinUICommons.clp.basicauthenticationagainstwindows, typeof(bool), nameof(clp.basicauthenticationagainstwindows), "authbasicwindows", "basicwindows", "basicwindowsauth", "basicauthagainstwindows", "basicauthenticationagainstwindows"),
        new CmdLineParam(WinUICommons.clp.digestauthentication, typeof(bool), nameof(clp.digestauthentication), "authdigest", "digest", "digestauth", "digestauthentication"),
        new CmdLineParam(WinUICommons.clp.windowsauth, typeof(bool), nameof(clp.windowsauth), "authnegotiate", "negotiate", "authwinsnegotiate", "authwindowsnegotiate", "negotiateauth", "winnegotiateauth", "windowsnegotiateauth", "windowsauth", "windows", "integratedwindowsauth", "integratedauth", "integrated", "windowsauth", "windowsauthentication", "integratedauthentication"),
        new CmdLineParam(WinUICommons.clp.windowsntlmauth, typeof(bool), nameof(clp.windowsntlmauth), "authntlm", "ntlm", "authwinsntlm", "authwindowsntlm", "ntlmauth", "winntlmauth", "windowsntlmauth"),
        new StringCollectionCmdLineParam(WinUICommons.clp.dynamicextensions, nameof(clp.dynamicextensions), "dynamicextensions", "dynamic", "dynext", "dynamicexts", "dynamicext"),
      };

      // The aspnetversion and apphost entries carry an explicit list of values, and these match
      // the value switches in InitAppEntrySettings.
      regOnlyCmdLineParms = new CmdLineParam[]
      {
        new CommandCmdLineParam(WinUICommons.clp.register, nameof(clp.register), "register", "reg", "r"),
        new CommandCmdLineParam(WinUICommons.clp.unregister, nameof(clp.unregister), "unregister", "unreg", "u"),
        new CmdLineParam(WinUICommons.clp.applicationid, typeof(Guid), nameof(clp.applicationid), "applicationid", "appid", "appguid", "aid"),
        new StringCollectionCmdLineParam(WinUICommons.clp.listenendpoints, nameof(clp.listenendpoints), "listenendpoints", "listenendpoint", "listento", "listenat", "urls", "endpoints", "url", "endpoint", "listenaddresses", "listenaddress"),
        new CmdLineParam(WinUICommons.clp.applicationname, nameof(clp.applicationname), "appname", "applicationname", "application", "name"),
        new CmdLineParam(WinUICommons.clp.applicationdescription, nameof(clp.applicationdescription), "applicationdescription", "description", "desc", "appdesc", "appdescription"),
        new CmdLineParam(WinUICommons.clp.relativepingpath, nameof(clp.relativepingpath), "relativepingpath", "pingpath", "keepalivepath", "keepalivepingpath", "ping"),
        new CmdLineParam(WinUICommons.clp.aspnetversion, new object[]{1,2,3,4}, typeof(int), nameof(clp.aspnetversion), "aspnetversion", "clr", "clrversion", "aspnet", "aspnetversion"),
        new CmdLineParam(WinUICommons.clp.force32biton64, typeof(bool), nameof(clp.force32biton64), "force32", "force32bit", "force32biton64", "32"),
        new CmdLineParam(WinUICommons.clp.apphost, new object[]{"SharedNetworkService", "SharedLocalSystem", "PrivateNetworkService", "PrivateLocalSystem"},
                         typeof(string), nameof(clp.apphost), "apphost", "apppool", "pool", "host"),
        new CmdLineParam(WinUICommons.clp.allowsavingtounregapps, typeof(bool), nameof(clp.allowsavingtounregapps), "allowsavingtounregapps", "saveunregapps", "savetounregapps"),
        new CmdLineParam(WinUICommons.clp.createshortcut, typeof(bool), nameof(clp.createshortcut), "createshortcut", "createsc", "createshortcuts"),
        new AutoStartCmdLineParam(WinUICommons.clp.autostart, nameof(clp.autostart), "autostart", "start", "run", "browse", "browseto", "navigateto", "launch"),

        new CmdLineParam(WinUICommons.clp.shortcutlocation, "shortcut1location", "shortcut1location", "shortcut1", "shortcut1path", "sc1path"),
        new CmdLineParam(WinUICommons.clp.shortcuthost, "shortcut1host", "shortcut1host", "shortcut1hostname", "sc1host"),
        new CmdLineParam(WinUICommons.clp.shortcutpathnameandquerystring, "shortcut1pathnameandquerystring", "shortcut1pathnameandquerystring", "shortcut1pnqs", "sc1pnqs"),
        new CmdLineParam(WinUICommons.clp.shortcuticonfile, "shortcut1iconfile", "shortcut1iconfile", "shortcut1iconpath", "shortcut1icon", "sc1icon"),
        new CmdLineParam(WinUICommons.clp.shortcuticonindex, typeof(ushort), "shortcut1iconindex", "shortcut1iconindex", "sc1iconindex", "sc1iindex"),


        new CmdLineParam(WinUICommons.clp.shortcutlocation, "shortcut2location", "shortcut2location", "shortcut2", "shortcut2path", "sc2path"),
        new CmdLineParam(WinUICommons.clp.shortcuthost, "shortcut2host", "shortcut2host", "shortcut2hostname", "sc2host"),
        new CmdLineParam(WinUICommons.clp.shortcutpathnameandquerystring, "shortcut2pathnameandquerystring", "shortcut2pathnameandquerystring", "shortcut2pnqs", "sc2pnqs"),
        new CmdLineParam(WinUICommons.clp.shortcuticonfile, "shortcut2iconfile", "shortcut2iconfile", "shortcut2iconpath", "shortcut2icon", "sc2icon"),
        new CmdLineParam(WinUICommons.clp.shortcuticonindex, typeof(ushort), "shortcut2iconindex", "shortcut2iconindex", "sc2iconindex", "sc2iindex"),

        new CmdLineParam(WinUICommons.clp.shortcutlocation, "shortcut3location", "shortcut3location", "shortcut3", "shortcut3path", "sc3path"),
        new CmdLineParam(WinUICommons.clp.shortcuthost, "shortcut3host", "shortcut3host", "shortcut3hostname", "sc3host"),
        new CmdLineParam(WinUICommons.clp.shortcutpathnameandquerystring, "shortcut3pathnameandquerystring", "shortcut3pathnameandquerystring", "shortcut3pnqs", "sc3pnqs"),
        new CmdLineParam(WinUICommons.clp.shortcuticonfile, "shortcut3iconfile", "shortcut3iconfile", "shortcut3iconpath", "shortcut3icon", "sc3icon"),
        new CmdLineParam(WinUICommons.clp.shortcuticonindex, typeof(ushort), "shortcut3iconindex", "shortcut3iconindex", "sc3iconindex", "sc3iindex"),
      };
    }
    #endregion command line args

    /// <summary>
    /// Returns {name, value}, or null when the name is empty. "/Path=C:\web" gives {"path",
    /// "C:\web"}, "--compress" gives {"compress", ""}, and "-=x" gives null. Only the name is
    /// trimmed of '/' and '-' and lower-cased; the value keeps its case and spacing.
    /// </summary>
    internal static string[] SplitParmNameValuePair(string parm)
    {
      // Later separators stay inside the value, so "vdir=/a:b" yields the value "/a:b".
      int ix = parm.IndexOfAny(parmSperators);
      string name, value = string.Empty;

      if (ix < 0)
      {
        name = parm;
        value = string.Empty;
      }
      else
      {
        name = parm.Substring(0, ix);
        value = parm.Substring(ix + 1);
      }

      name = name.Trim('/', '-').ToLowerInvariant();

      if (name.Length == 0)
        return null;

      return new string[] { name.ToLowerInvariant(), value };
    }

    /// <summary>
    /// Appends each parameter's doc text followed by a blank line, common parameters first; a null
    /// additional set is allowed here.
    /// </summary>
    public static void GetParameterUsageInfo(StringBuilder sb, ICollection<CmdLineParam> additionalParams)
    {
      var allParams = new List<CmdLineParam>(commonArgs);
      if (additionalParams != null)
        allParams.AddRange(additionalParams);

      foreach (var p in allParams)
      {
        sb.AppendLine(p.GetParamDocDescription());
        sb.AppendLine();
      }
    }

    /// <summary>
    /// Returns parsed command line parameter bag.
    /// </summary>
    /// <param name="additionalKnownParams">Additional CmdLine parameters (aside of common ones) application is capable of understanding.</param>
    /// <param name="defaultParameters">Default params, not recognized from environment.</param>
    public static Dictionary<string, object> ProcessCommandLineParams(ICollection<CmdLineParam> additionalKnownParams, ICollection<string> defaultParameters)
    {
      // additionalKnownParams must not be null here, since List.AddRange rejects null.
      var allKnownParams = new List<CmdLineParam>(commonArgs);
      allKnownParams.AddRange(additionalKnownParams);

      // Element 0 is the program itself, so fewer than two elements means no user arguments and
      // the result is null, not an empty bag, even when defaultParameters are given.
      var args = Environment.GetCommandLineArgs();
      if (args.Length < 2)
        return null;

      var pList = new List<string>(args);
      pList.RemoveAt(0);

      // Each default is inserted at the front, which reverses their order: defaults {"a","b"}
      // become "b", "a", then the user arguments. Because later duplicates overwrite earlier ones,
      // user arguments override defaults.
      if (defaultParameters != null)
        foreach (var s in defaultParameters)
          pList.Insert(0, s);

      var pBag = new Dictionary<string, object>();

      // The first malformed or unknown argument stops parsing, and ReturnError discards the values
      // collected so far.
      foreach (string s in pList)
      {
        string[] pair = SplitParmNameValuePair(s);
        if (pair == null)
        {
          return ReturnError(pBag, Resources.InvalidCmdLineParmMsg, s);
        }

        string parm = pair[0];
        string parmValue = pair[1];
        bool isParmRecognized = false;
        // The first definition whose ItsMe accepts the name wins, so the order of the tables
        // matters if aliases ever overlap.
        foreach (var cmd in allKnownParams)
        {
          if (cmd.ItsMe(parm))
          {
            isParmRecognized = true;
            parm = cmd.DefaultName;
            object val = cmd.ConvertValue(parmValue);
            object existing;
            if (pBag.TryGetValue(parm, out existing))
            {
              Trace.TraceWarning("CmdLine Prams: existing parameter \"{0}\" value \"{1}\" is replaced with \"{2}\".", parm, existing, val);
            }
            // Every alias stores under the definition's default name, so "compress" and
            // "compression" write the same key and the last one given wins.
            pBag[parm] = val; // alias independent
            break;
          }
        }

        if (!isParmRecognized)
        {
          // No definition matched, so parm still holds the lower-cased name as typed, and the
          // error reports that name.
          return ReturnError(pBag, Resources.UnknownParameterMsg, parm);
        }
      }
      return pBag;
    }

    /// <summary>
    /// Applies bag values to appEntry and to the out parameters, starting from v2 runtime, no
    /// 32-bit forcing, a shared pool and NetworkService. It returns null on success or an error
    /// message on the first bad key or value. Results can depend on the bag's enumeration order,
    /// for example when both force32biton64 and aspnetversion=1 are present.
    /// </summary>
    public static string InitAppEntrySettings(Dictionary<string,object> pBag, WebAppConfigEntry appEntry, out RuntimeVersion runtime, out bool force32on64, out bool useSharedPool, out GARTARA.Framework.ProcessIdentity poolUser)
    {
      runtime = RuntimeVersion.v2;
      force32on64 = false;
      useSharedPool = true;
      poolUser = Framework.ProcessIdentity.NetworkService;

      // A bag produced by ReturnError holds only "ERROR", which reaches the default case and
      // returns the unknown-parameter message.
      foreach (string s in pBag.Keys)
      {
        object val = pBag[s];
        // str is null for non-string values and bVal stays null for non-bool values, so each case
        // relies on the type its definition converts to.
        string str = val as string;
        bool? bVal = null;
        if (val is bool)
          bVal = (bool)val;

        switch (s)
        {
          //controls
          case CommandLineHelper.clp.register:
          case CommandLineHelper.clp.unregister:
            break;
          // The switch compares exactly, so the stored value must match one of these four names in
          // case as well.
          case CommandLineHelper.clp.apphost:
            switch (str)
            {
              case "SharedNetworkService":
                useSharedPool = true;
                poolUser = Framework.ProcessIdentity.NetworkService;
                break;
              case "SharedLocalSystem":
                useSharedPool = true;
                poolUser = Framework.ProcessIdentity.LocalSystem;
                break;
              case "PrivateNetworkService":
                useSharedPool = false;
                poolUser = Framework.ProcessIdentity.NetworkService;
                break;
              case "PrivateLocalSystem":
                useSharedPool = false;
                poolUser = Framework.ProcessIdentity.LocalSystem;
                break;
              default:
                return FormatParamError(s, str, Resources.EnumMustBe + "SharedNetworkService, PrivateNetworkService, PrivateLocalSystem");
            }//switch(value) AppPool
            break;
          case CommandLineHelper.clp.force32biton64:
            // Direct cast; relies on the typeof(bool) definition having stored a boxed bool.
            force32on64 = (bool)val;
            break;
          case CommandLineHelper.clp.aspnetversion:
            // Unboxing requires a boxed int, which the typeof(int) definition provides. Version 1
            // also forces 32-bit on 64-bit; versions 2 and 3 both map to v2.
            switch ((int)val)
            {
              case 1:
                force32on64 = true;
                runtime = RuntimeVersion.v2;
                break;
              case 2:
              case 3:
                runtime = RuntimeVersion.v2;
                break;
              case 4:
                runtime = RuntimeVersion.v4;
                break;
              default:
                return FormatParamError(s, str, Resources.EnumMustBe + "1, 2, 3, 4");
            }//switch(value) ASP.NET version
            break;
          case CommandLineHelper.clp.applicationid:
            appEntry.ID = (Guid)val;
            break;
          case CommandLineHelper.clp.applicationname:
            appEntry.ApplicationName = str;
            break;
          case CommandLineHelper.clp.applicationdescription:
            appEntry.ApplicationDescription = str;
            break;
          case CommandLineHelper.clp.listenendpoints:
            appEntry.ListenAddresses.AddAddresses((string[])val);
            break;
          case CommandLineHelper.clp.relativepingpath:
            appEntry.RelativePingPath = str;
            break;
          case CommandLineHelper.clp.physicaldirectory:
            // DirPathCmdLineParam stores a DirectoryInfo, and FullName turns a relative path into
            // an absolute one.
            var dirInfo = (DirectoryInfo)val;

            appEntry.PhysicalDirectory = dirInfo.FullName;
            break;
          case CommandLineHelper.clp.vdir:
            // An empty vdir value becomes the site root "/".
            appEntry.VirtualDirectory = str.Length > 0 ? str : "/";
            break;
          case CommandLineHelper.clp.defaultdocument:
            appEntry.DefaultDocument = str;
            break;
          case CommandLineHelper.clp.realm:
            appEntry.BasicAndDigestRealm = str;
            break;
          case CommandLineHelper.clp.compression:
            appEntry.CompressResponseIfPossible = bVal.Value;
            break;
          case CommandLineHelper.clp.directorybrowsing:
            appEntry.AllowDirectoryListing = bVal.Value;
            break;
          case CommandLineHelper.clp.bypassappserverforstaticcontent:
            appEntry.BypassAppServerForStaticContent = bVal.Value;
            break;
          case CommandLineHelper.clp.impersonatewindowsuserforstaticcontent:
            appEntry.ImpersonateWindowsIdentityForStaticContent = bVal.Value;
            break;
          case CommandLineHelper.clp.anonymousauthentication:
            // True replaces the whole mode with this single scheme, while false clears only its
            // bit. With mode Basic|Digest, digest=false leaves Basic, and a later basic=true after
            // anonymous=true leaves only Basic.
            if (bVal.Value)
              appEntry.AuthenicationMode = AuthenticationSchemes.Anonymous;
            else
              appEntry.AuthenicationMode = appEntry.AuthenicationMode & (~AuthenticationSchemes.Anonymous);
            break;
          case CommandLineHelper.clp.basicauthentication:
            if (bVal.Value)
              appEntry.AuthenicationMode = AuthenticationSchemes.Basic;
            else
              appEntry.AuthenicationMode = appEntry.AuthenicationMode & (~AuthenticationSchemes.Basic);
            break;
          case CommandLineHelper.clp.basicauthenticationagainstwindows:
            appEntry.BasicAuthAgainstWindows = bVal.Value;
            break;
          case CommandLineHelper.clp.digestauthentication:
            if (bVal.Value)
              appEntry.AuthenicationMode = AuthenticationSchemes.Digest;
            else
              appEntry.AuthenicationMode = appEntry.AuthenicationMode & (~AuthenticationSchemes.Digest);
            break;
          case CommandLineHelper.clp.windowsauth:
          // Both the negotiate and the NTLM parameters set or clear the same
          // IntegratedWindowsAuthentication flag.
          case CommandLineHelper.clp.windowsntlmauth:
            if (bVal.Value)
              appEntry.AuthenicationMode = AuthenticationSchemes.IntegratedWindowsAuthentication;
            else
              appEntry.AuthenicationMode = appEntry.AuthenicationMode & (~AuthenticationSchemes.IntegratedWindowsAuthentication);
            break;
          case CommandLineHelper.clp.allowsavingtounregapps:
            appEntry.AllowSavingToUninstalledAppSection = bVal.Value;
            break;

          case CommandLineHelper.clp.dynamicextensions:
            appEntry.AddDynamicExtensions((string[])val);
            break;

          // Accepted without changing the entry or the out values.
          case CommandLineHelper.clp.autostart:
            break;

          // Matches any remaining key containing "shortcut", such as "shortcut2host", so the
          // shortcut parameters pass without error.
          case string shortcutKey when shortcutKey.IndexOf("shortcut") >= 0:
            break;

          default:
            // Any key without a case here is rejected, including keys from additional definitions
            // that this method does not handle.
            return string.Format(Resources.UnknownParameterMsg, s);
        }//switch
      }
      return null;
    }

    /// <summary>
    /// Builds a new FileInfo for the entry assembly's file on every access.
    /// </summary>
    public static FileInfo ExeFileInfo { get { return new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location); } }

    /// <summary>
    /// Writes the usage file, then opens it with the shell.
    /// </summary>
    public static void ShowUsageInfo(string usageFileName, string usageStart, ICollection<CmdLineParam> additionalParams)
    {
      string path = SaveUsageInfoFile(usageFileName, usageStart, additionalParams);
      SystemUtilites.OpenWithShell(path);
    }

    public static string SaveUsageInfoFile(string usageFileName, string usageStart, ICollection<CmdLineParam> additionalParams)
    {
      // The file sits in Metabase.ConfigFileFolder and is overwritten on each call, because
      // StreamWriter(path) creates or truncates it.
      string path = System.IO.Path.Combine(Metabase.ConfigFileFolder, usageFileName);

      StringBuilder sbUsage = new StringBuilder();
      // usageStart is a format string whose {0} receives the executable's file name, for example
      // "MyApp.exe".
      sbUsage.AppendFormat(usageStart, ExeFileInfo.Name);
      // The explicit "\r\n" plus AppendLine's own newline leaves a blank line after the heading.
      sbUsage.AppendLine("\r\n");
      sbUsage.AppendLine(Resources.ParameterInfo);

      GetParameterUsageInfo(sbUsage, additionalParams);

      using (StreamWriter sw = new StreamWriter(path))
      {
        sw.Write(sbUsage.ToString());
      }

      return path;
    }

    /// <summary>
    /// Parses common plus registration parameters with no defaults; like ProcessCommandLineParams
    /// it returns null when no arguments were given.
    /// </summary>
    public static Dictionary<string, object> ProcessAllCommandLineParams()
    {
      return ProcessCommandLineParams(regOnlyCmdLineParms, null);
    }

    #region get arg

    /// <summary>
    /// Returns false with default(T) when the key is absent. The name is lower-cased before lookup,
    /// so it matches only lower-case bag keys. A null or empty name throws.
    /// </summary>
    public static bool TryGetValue<T>(Dictionary<string, object> pBag, string argName, out T retval)
    {
      retval = default(T);

      if (string.IsNullOrEmpty(argName))
        throw new ArgumentNullException("argName must be specified");

      argName = argName.ToLowerInvariant();
      object val;
      if (!pBag.TryGetValue(argName, out val))
        return false;

      try
      {
        // Object-to-T cast only unboxes or converts references, with no numeric widening: a boxed
        // ushort asked for as int throws, and the failure is wrapped in an ApplicationException
        // naming the parameter.
        retval = (T)val;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(string.Format("Failed to get value for command line parameter \"{0}\" because \"{1}\".", argName, ex.Message), ex);
      }
      return true;
    }

    /// <summary>
    /// Returns parameter value by parameter name, or the supplied default when the parameter is missing.
    /// </summary>
    public static T GetArg<T>(Dictionary<string, object> pBag, string parameterName, T defaultIfMissing)
    {
      // A missing key yields defaultIfMissing, but a value of the wrong type still throws through
      // TryGetValue.
      T retval;
      if (!TryGetValue<T>(pBag, parameterName, out retval))
        return defaultIfMissing;

      return retval;
    }
    #endregion //get arg

    /// <summary>
    /// Null when no application id was given; otherwise the Guid stored by the typeof(Guid)
    /// definition.
    /// </summary>
    public static Guid? GetAppID(Dictionary<string, object> pBag)
    {
      Guid guid;
      if (!TryGetValue(pBag, CommandLineHelper.clp.applicationid, out guid))
        return null;

      return guid;
    }

    /// <summary>
    /// Only the presence of the key counts; its value is ignored.
    /// </summary>
    public static bool IsUnregistering(Dictionary<string, object> pBag)
    {
      return pBag.ContainsKey(CommandLineHelper.clp.unregister);
    }

    /// <summary>
    /// Clears the caller's bag instance, or creates one, and leaves only "ERROR" with the message.
    /// The format is used verbatim when there are no args, so braces in it are not parsed.
    /// </summary>
    private static Dictionary<string, object> ReturnError(Dictionary<string, object> pBag, string format, params object[] args)
    {
      string s;
      if (args == null || args.Length == 0)
        s = format;
      else
        s = string.Format(format, args);

      if (pBag == null)
        pBag = new Dictionary<string, object>();
      else
        pBag.Clear();
      pBag["ERROR"] = s;

      return pBag;
    }

    /// <summary>
    /// Formats the valid-range text, trims its trailing periods and reports it through ReturnError
    /// in the invalid-value message.
    /// </summary>
    private static Dictionary<string, object> ReportInvaliadParameterValue(Dictionary<string, object> pBag, string paramName, string paramValue, string paramValidRange, params object[] args)
    {
      string s;
      if (args == null || args.Length == 0)
        s = paramValidRange;
      else
        s = string.Format(paramValidRange, args);

      return ReturnError(pBag, Resources.InvalidParamValueFormat, paramName, paramValue, s.TrimEnd('.'));
    }

    /// <summary>
    /// Returns the message as a string rather than a bag, which matches the return type of
    /// InitAppEntrySettings.
    /// </summary>
    private static string FormatParamError(string paramName, object paramValue, string additionalMsg)
    {
      return string.Format(Resources.InvalidParamValueFormat, paramName, paramValue, additionalMsg);
    }
  }
}
