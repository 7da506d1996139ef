namespace GARTARA.WinUICommons {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARTARA.WinUICommons.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to      Allowed values: .
        /// </summary>
        internal static string AcceptableValuesDoc {
            get {
                return ResourceManager.GetString("AcceptableValuesDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to command (no value).
        /// </summary>
        internal static string CommandTypeName {
            get {
                return ResourceManager.GetString("CommandTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value must be one of: .
        /// </summary>
        internal static string EnumMustBe {
            get {
                return ResourceManager.GetString("EnumMustBe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder "{0}" does not exist..
        /// </summary>
        internal static string FolderDoesntExistMsg {
            get {
                return ResourceManager.GetString("FolderDoesntExistMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid command line parameter "{0}"..
        /// </summary>
        internal static string InvalidCmdLineParmMsg {
            get {
                return ResourceManager.GetString("InvalidCmdLineParmMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid value "{1}" of command line parameter "{0}". {2}..
        /// </summary>
        internal static string InvalidParamValueFormat {
            get {
                return ResourceManager.GetString("InvalidParamValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No description..
        /// </summary>
        internal static string MissingParmDescription {
            get {
                return ResourceManager.GetString("MissingParmDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string NoSecondaryParamNames {
            get {
                return ResourceManager.GetString("NoSecondaryParamNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} ({1})     {2}.     Aliases: {3}.{4}.
        /// </summary>
        internal static string ParameterDocFormat {
            get {
                return ResourceManager.GetString("ParameterDocFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters are written as /name:value, /name=value, -name:value or --name=value; names are not case-sensitive. A yes/no parameter given without a value means yes. .
        /// </summary>
        internal static string ParameterInfo {
            get {
                return ResourceManager.GetString("ParameterInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown command line parameter "{0}"..
        /// </summary>
        internal static string UnknownParameterMsg {
            get {
                return ResourceManager.GetString("UnknownParameterMsg", resourceCulture);
            }
        }
    }
}
