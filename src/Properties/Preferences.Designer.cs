namespace PaperManagementApplication.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Preferences : global::System.Configuration.ApplicationSettingsBase {
        
        private static Preferences defaultInstance = ((Preferences)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Preferences())));
        
        public Preferences() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }

        public void CloneFrom(object propsNew)
        {
            if (propsNew.GetType() != this.GetType()) return;

            System.Reflection.PropertyInfo[] pis = propsNew.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                if (pi.CanWrite && pi.CanRead && pi.PropertyType.Name != "Object")
                {
                    pi.SetValue(this, pi.GetValue(propsNew, null), null);
                }
            }
        }
        
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Binary)]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Generic.List<Device> MSeries_DeviceSetup_DeviceList {
            get {
                if (((global::System.Collections.Generic.List<Device>)(this["MSeries_DeviceSetup_DeviceList"])) == null) {
                    this["MSeries_DeviceSetup_DeviceList"] = new global::System.Collections.Generic.List<Device>();
                }
                return ((global::System.Collections.Generic.List<Device>)(this["MSeries_DeviceSetup_DeviceList"]));
            }
            set {
                this["MSeries_DeviceSetup_DeviceList"] = value;
            }
        }
        
        public static Preferences Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("NoPPDStartupFile")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.UserScopedSetting()]
        public PSU_Startup_Mode Monochrome_Startup_PsuStartupMode {
            get {
                return ((PSU_Startup_Mode)(this["Monochrome_Startup_PsuStartupMode"]));
            }
            set {
                this["Monochrome_Startup_PsuStartupMode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("LastOpenedFile")]
        public PCU_Startup_Mode Monochrome_Startup_PcuStartupMode {
            get {
                return ((PCU_Startup_Mode)(this["Monochrome_Startup_PcuStartupMode"]));
            }
            set {
                this["Monochrome_Startup_PcuStartupMode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("LastOpenedFile")]
        public SubstrateCatalog_Startup_Mode MSeries_Startup_SubstrateCatalogStartupMode {
            get {
                return ((SubstrateCatalog_Startup_Mode)(this["MSeries_Startup_SubstrateCatalogStartupMode"]));
            }
            set {
                this["MSeries_Startup_SubstrateCatalogStartupMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool General_MonochromeEnabled {
            get {
                return ((bool)(this["General_MonochromeEnabled"]));
            }
            set {
                this["General_MonochromeEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool General_MseriesEnabled {
            get {
                return ((bool)(this["General_MseriesEnabled"]));
            }
            set {
                this["General_MseriesEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Monochrome_Startup_PcuUserDefFile {
            get {
                return ((string)(this["Monochrome_Startup_PcuUserDefFile"]));
            }
            set {
                this["Monochrome_Startup_PcuUserDefFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Monochrome_Startup_PsuUserDefFile {
            get {
                return ((string)(this["Monochrome_Startup_PsuUserDefFile"]));
            }
            set {
                this["Monochrome_Startup_PsuUserDefFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MSeries_Startup_UserDefFile {
            get {
                return ((string)(this["MSeries_Startup_UserDefFile"]));
            }
            set {
                this["MSeries_Startup_UserDefFile"] = value;
            }
        }
    }
}
