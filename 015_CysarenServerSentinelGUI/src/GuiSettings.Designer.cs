namespace Cysaren.ServerSentinel.GUI {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Cysaren.ServerSentinel.Configuration.XmlFileSettingsProvider))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed class GuiSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiSettings defaultInstance = ((GuiSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GuiSettings())));
        
        public GuiSettings() {
            global::Cysaren.ServerSentinel.Configuration.XmlFileSettingsProvider xmlFileSettingsProvider =
                Providers[typeof(global::Cysaren.ServerSentinel.Configuration.XmlFileSettingsProvider).FullName] as global::Cysaren.ServerSentinel.Configuration.XmlFileSettingsProvider;
            xmlFileSettingsProvider.SettingsFileName = "guiSettings.xml";
            bool FileExists = System.IO.File.Exists(xmlFileSettingsProvider.SettingsFile);

            
            if (!FileExists) {
                this.Save(true);
            }
        }
        
        public static GuiSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the number of decimals to show.")]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int NumberOfDecimals {
            get {
                return ((int)(this["NumberOfDecimals"]));
            }
            set {
                this["NumberOfDecimals"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the view type of the sensors view.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Tree")]
        public global::Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView.ViewType SensorViewType {
            get {
                return ((global::Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView.ViewType)(this["SensorViewType"]));
            }
            set {
                this["SensorViewType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the size unit to use.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Automatic")]
        public ByteUnit SizeUnit {
            get {
                return ((ByteUnit)(this["SizeUnit"]));
            }
            set {
                this["SizeUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the time unit to use.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Automatic")]
        public TimeUnit TimeUnit {
            get {
                return ((TimeUnit)(this["TimeUnit"]));
            }
            set {
                this["TimeUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the close operation to use.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Ask")]
        public global::Cysaren.DevExpressComponents.Behaviors.CloseOperation CloseOperation {
            get {
                return ((global::Cysaren.DevExpressComponents.Behaviors.CloseOperation)(this["CloseOperation"]));
            }
            set {
                this["CloseOperation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the recently used sensor types as CSV.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedSensors {
            get {
                return ((string)(this["RecentlyUsedSensors"]));
            }
            set {
                this["RecentlyUsedSensors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the recently used action types as CSV.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedActions {
            get {
                return ((string)(this["RecentlyUsedActions"]));
            }
            set {
                this["RecentlyUsedActions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether the sensor detail view is visible.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsSensorDetailViewVisible {
            get {
                return ((bool)(this["IsSensorDetailViewVisible"]));
            }
            set {
                this["IsSensorDetailViewVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether the action detail view is visible.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsActionDetailViewVisible {
            get {
                return ((bool)(this["IsActionDetailViewVisible"]));
            }
            set {
                this["IsActionDetailViewVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether the device detail view is visible.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsDeviceDetailViewVisible {
            get {
                return ((bool)(this["IsDeviceDetailViewVisible"]));
            }
            set {
                this["IsDeviceDetailViewVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value whether to use software rendering.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSoftwareRendering {
            get {
                return ((bool)(this["UseSoftwareRendering"]));
            }
            set {
                this["UseSoftwareRendering"] = value;
            }
        }
    }
}
