namespace GARTARA.WinUICommons {
    using System;
    
    
    /// <summary>
    ///   Kľúč so silným typom na vyhľadávanie lokalizovaných reťazcov atď.
    /// </summary>
    // Táto trieda bola automaticky vygenerovaná triedou StronglyTypedResourceBuilder
    // pomocou nástroja ako ResGen alebo Visual Studio.
    // Ak chcete pridať alebo odstrániť člena, upravte súbor .ResX a potom znova spustite ResGen
    // so zadaným prepínačom /str alebo znova zostavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class clp {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal clp() {
        }
        
        /// <summary>
        ///   Vráti ukladaciu triedu ResourceManager, ktorá sa použila v tejto triede.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARTARA.WinUICommons.clp", typeof(clp).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepíše vlastnosť CurrentUICulture aktuálneho vlákna pre všetky
        ///   vyhľadania zdrojov pomocou tejto silne typovanej triedy zdrojov.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Indicates that unregistered applications may save from the ISAPI to disk.&lt;/description&gt;.
        /// </summary>
        internal static string allowsavingtounregapps {
            get {
                return ResourceManager.GetString("allowsavingtounregapps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Anonymous users are allowed to access the site for registration and poll codes.&lt;/description&gt;.
        /// </summary>
        internal static string anonymousauthentication {
            get {
                return ResourceManager.GetString("anonymousauthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Full path to AppHost.&lt;/description&gt;.
        /// </summary>
        internal static string apphost {
            get {
                return ResourceManager.GetString("apphost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Optional application description.&lt;/description&gt;.
        /// </summary>
        internal static string applicationdescription {
            get {
                return ResourceManager.GetString("applicationdescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Application identifier inside of AppHost. Server registers the application with this identifier. Clients then specify this name to identify the application to which they want to connect and from which they want to receive messages.&lt;/description&gt;.
        /// </summary>
        internal static string applicationid {
            get {
                return ResourceManager.GetString("applicationid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Optional name of an ASP.NET application. Only used when AppHost is running IIS (Internet Information Server) version 6 or a newer version.&lt;/description&gt;.
        /// </summary>
        internal static string applicationname {
            get {
                return ResourceManager.GetString("applicationname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Version of ASP.NET to use for this application. This tool scans the Microsoft .NET Framework folder for all available ASP.NET versions and then matches those with this part of the name of this parameter. Clients then specify this name to identify the application to which they want to connect and from which they want to receive messages.&lt;/description&gt;SETTINGS&gt;DefaultNameIndex&lt;0.
        /// </summary>
        internal static string aspnetversion {
            get {
                return ResourceManager.GetString("aspnetversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Based on this setting web browsers will be autmatically displayed the registration subsites.&lt;/description&gt;.
        /// </summary>
        internal static string autostart {
            get {
                return ResourceManager.GetString("autostart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Allow basic authentication when the password is sent to the server in clear-text.&lt;/description&gt;.
        /// </summary>
        internal static string basicauthentication {
            get {
                return ResourceManager.GetString("basicauthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Perform authentication against Windows users and passwords. Obtain the Windows user name and password in clear-text by using basic authentication. Then attempt to log on the user by to Windows; if successful, issue an access token for the Windows user.&lt;/description&gt;.
        /// </summary>
        internal static string basicauthenticationagainstwindows {
            get {
                return ResourceManager.GetString("basicauthenticationagainstwindows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Bypasses the application server when the URL causes the inetinfo.exe process to open a static text file or move a static file to the URLScan queue for processing.&lt;/description&gt;.
        /// </summary>
        internal static string bypassappserverforstaticcontent {
            get {
                return ResourceManager.GetString("bypassappserverforstaticcontent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Determines whether compression of data sent by the server to applications and clients is allowed.&lt;/description&gt;.
        /// </summary>
        internal static string compression {
            get {
                return ResourceManager.GetString("compression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;When creating shortcut file open link to the subsite giving you who might have submitted your registration code.&lt;/description&gt;.
        /// </summary>
        internal static string createshortcut {
            get {
                return ResourceManager.GetString("createshortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Optional default page for the URL. When IIS receives an ambiguous URL request, the server accesses the document that is specified in the default document list. By default, the order is as follows: default.asp, index.htm, iisstart.asp, and default.htm.&lt;/description&gt;.
        /// </summary>
        internal static string defaultdocument {
            get {
                return ResourceManager.GetString("defaultdocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Provides access to controllers and configuration files on IIS metabase. This provides a uniform framework for setting COM security on a server by enabling delegation requests and providing authentication. It also insures that the user impersonation level specified by the server application is accepted by the COM runtime system.This method Requires user name, password, and domain name associated with the request token. Authentication is provided by comparing the encrypted password in the  IIS metabase to the encrypted password submitted by the client. If both passwords are identical, access is granted. This method is designed to receive authentication  header information, which is not encrypted, through a proxy agent.&lt;/description&gt;.
        /// </summary>
        internal static string digestauthentication {
            get {
                return ResourceManager.GetString("digestauthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Allow users to browse the contents and folders within the URL.&lt;/description&gt;.
        /// </summary>
        internal static string directorybrowsing {
            get {
                return ResourceManager.GetString("directorybrowsing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Enables or disables execution of ASP pages. You must set dynamic extensions on for the server to respond to ASP object requests. DISABLING AN EXTENSION WILL ALSO DISABLE IIS FUNCTIONALITY SUCH AS ASP AND ADMINISTRATIVE SCRIPTS .&lt;/description&gt;.
        /// </summary>
        internal static string dynamicextensions {
            get {
                return ResourceManager.GetString("dynamicextensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;This is a setting of IIS and details can be found in the IIS documentation. Instructs the Windows on AMD64 and Intel EM64T machines to load the PE(x32) executable AppHost, instead of the PE (x64) executable AppHost. This is required when for example system performance counter DLLs are 32 bit only.&lt;/description&gt;.
        /// </summary>
        internal static string force32biton64 {
            get {
                return ResourceManager.GetString("force32biton64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Impersonates the Windows user account associated with an anonymous user when the ISAPI returns static content directly from Windows (and bypasses IIS).&lt;/description&gt;.
        /// </summary>
        internal static string impersonatewindowsuserforstaticcontent {
            get {
                return ResourceManager.GetString("impersonatewindowsuserforstaticcontent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;WindowsNtlmAuthentication gets a value indicating whether a  Uniform Resource Identifier (URI) is authenticated through NT LAN Manager (NTLM) or Kerberos authentication protocol. Get: Returns whether authentication is available for use, which is both server and proxy based, by using the NTLM or Kerberos authentication protocol; otherwise, false. Supports NTLM and Kerberos&lt;/description&gt;.
        /// </summary>
        internal static string integratedwindowsauth {
            get {
                return ResourceManager.GetString("integratedwindowsauth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Specifies the endpoints that the polling GARTARA should be listening on.&lt;/description&gt;.
        /// </summary>
        internal static string listenendpoints {
            get {
                return ResourceManager.GetString("listenendpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Physical path to the ASP.NET web site that contains Default.aspx and Web.config.&lt;/description&gt;.
        /// </summary>
        internal static string physicaldirectory {
            get {
                return ResourceManager.GetString("physicaldirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;This is a setting of IIS and details can be found in the IIS documentation. Sets the realm name to display in the user authentication dialog box if basic authentication is used.&lt;/description&gt;.
        /// </summary>
        internal static string realm {
            get {
                return ResourceManager.GetString("realm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Registers an application with AppHost and IIS (if available). It configures both to point to the web part of this tool.&lt;/description&gt;.
        /// </summary>
        internal static string register {
            get {
                return ResourceManager.GetString("register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;This is a setting of IIS and details can be found in the IIS documentation. Location to be used to ping this AppHost.&lt;/description&gt;.
        /// </summary>
        internal static string relativepingpath {
            get {
                return ResourceManager.GetString("relativepingpath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;IP address or hostname of the location of the AppHost to which websubsite registration requests should be sent.&lt;/description&gt;.
        /// </summary>
        internal static string shortcuthost {
            get {
                return ResourceManager.GetString("shortcuthost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;EXE file path for retrieving icon resources for shortcut file&lt;/description&gt;.
        /// </summary>
        internal static string shortcuticonfile {
            get {
                return ResourceManager.GetString("shortcuticonfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Indeks ikony zo zadaného súboru EXE&lt;/description&gt;.
        /// </summary>
        internal static string shortcuticonindex {
            get {
                return ResourceManager.GetString("shortcuticonindex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Full path to a new shortcut file / file where a new shortcut file should be created.&lt;/description&gt;.
        /// </summary>
        internal static string shortcutlocation {
            get {
                return ResourceManager.GetString("shortcutlocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;The path and query portion of URL to be invoked during registration (GET method) by browser application&lt;/description&gt;.
        /// </summary>
        internal static string shortcutpathnameandquerystring {
            get {
                return ResourceManager.GetString("shortcutpathnameandquerystring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Show setRegistration errors on AppHost console.&lt;/description&gt;
        ///killLocations&lt;iisMetaDataLocation&gt;Appropriate code needs to be implemented to kill IIS_Metabase site entry point if it exists. &lt;/iisMetaDataLocation&gt;
        ///&lt;ihostsLocation&gt;Appropriate code needs to be implemented to kill IHOST_Application site entry point if it exists.&lt;/ihostsLocation&gt;.
        /// </summary>
        internal static string showerrors {
            get {
                return ResourceManager.GetString("showerrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description /&gt;SETTINGS&gt;Host=hostname.
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description /&gt;SETTING&gt;Second command.
        /// </summary>
        internal static string unregister {
            get {
                return ResourceManager.GetString("unregister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;This is a setting of IIS and details can be found in the IIS documentation. Virtual directory to be used to compose final URL which will be used to register a new subsite in this AppHost.&lt;/description&gt;.
        /// </summary>
        internal static string vdir {
            get {
                return ResourceManager.GetString("vdir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;Turns on Windows authentication. Can be user account (username, password, for client biut impersonates LocalSystem account on server side, which might be unsafe) or NTLM (Windows NT challenge/response). Or certificate (that can be subject based on core key hash)&lt;/description&gt;.
        /// </summary>
        internal static string windowsauth {
            get {
                return ResourceManager.GetString("windowsauth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhľadá lokalizovaný reťazec podobný &lt;description&gt;WindowsNtlmAuthentication gets a value indicating whether a URI is authenticated through NT LAN Manager (NTLM) or Kerberos authentication protocol. Get: Returns whether authentication is available for use, which is both server and proxy based, using the NTLM or Kerberos authentication protocol; otherwise, false. Supports NTLM only and in both server and proxy based modes.&lt;/description&gt;.
        /// </summary>
        internal static string windowsntlmauth {
            get {
                return ResourceManager.GetString("windowsntlmauth", resourceCulture);
            }
        }
    }
}
