namespace GARTARA.WinUICommons
{
  public static partial class CommandLineHelper
  {
    /// <summary>
    /// Switch names: each is the default name of a switch and its key in the parsed bag. The
    /// descriptions of the switches are in the resource class GARTARA.WinUICommons.clp.
    /// </summary>
    public static class clp
    {
      /// <summary>
      /// Each value equals its constant's name and serves as both the switch name and the key in
      /// the parsed bag. Changing a value therefore renames the switch on the command line and the
      /// key that readers of the bag look up.
      /// </summary>
      public const string physicaldirectory = "physicaldirectory";
      public const string vdir = "vdir";
      public const string defaultdocument = "defaultdocument";
      public const string realm = "realm";
      public const string compression = "compression";
      public const string directorybrowsing = "directorybrowsing";
      public const string bypassappserverforstaticcontent = "bypassappserverforstaticcontent";
      public const string impersonatewindowsuserforstaticcontent = "impersonatewindowsuserforstaticcontent";
      public const string anonymousauthentication = "anonymousauthentication";
      public const string basicauthentication = "basicauthentication";
      public const string basicauthenticationagainstwindows = "basicauthenticationagainstwindows";
      public const string digestauthentication = "digestauthentication";
      public const string windowsauth = "windowsauth";
      public const string windowsntlmauth = "windowsntlmauth";
      public const string dynamicextensions = "dynamicextensions";
      /// <summary>
      /// register and unregister are two separate keys, so the bag can hold both at once. Nothing
      /// in this class makes them exclusive.
      /// </summary>
      public const string register = "register";
      public const string unregister = "unregister";
      public const string applicationid = "applicationid";
      public const string listenendpoints = "listenendpoints";
      public const string applicationname = "applicationname";
      public const string applicationdescription = "applicationdescription";
      public const string relativepingpath = "relativepingpath";
      public const string aspnetversion = "aspnetversion";
      public const string force32biton64 = "force32biton64";
      public const string apphost = "apphost";
      public const string allowsavingtounregapps = "allowsavingtounregapps";
      public const string createshortcut = "createshortcut";
      public const string autostart = "autostart";
      public const string shortcutlocation = "shortcutlocation";
      public const string shortcuthost = "shortcuthost";
      public const string shortcutpathnameandquerystring = "shortcutpathnameandquerystring";
      public const string shortcuticonfile = "shortcuticonfile";
      public const string shortcuticonindex = "shortcuticonindex";
    }
  }
}
