namespace GARTARA.Explorer.WF.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1500")]
        public int HostsStatusCheckFrequencyMillisec {
            get {
                return ((int)(this["HostsStatusCheckFrequencyMillisec"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int MonitorServiceStatusCheckFrequencyMillisec {
            get {
                return ((int)(this["MonitorServiceStatusCheckFrequencyMillisec"]));
            }
            set {
                this["MonitorServiceStatusCheckFrequencyMillisec"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.microsoft.com/downloads/en/details.aspx?FamilyID=0a391abd-25c1-4fc0-9" +
            "19f-b21f31ab88b7")]
        public string Clr4DownloadLink {
            get {
                return ((string)(this["Clr4DownloadLink"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("List")]
        public global::LogicNP.FileViewControl.ViewStyles FileExplorerViewStyle {
            get {
                return ((global::LogicNP.FileViewControl.ViewStyles)(this["FileExplorerViewStyle"]));
            }
            set {
                this["FileExplorerViewStyle"] = value;
            }
        }
    }
}
