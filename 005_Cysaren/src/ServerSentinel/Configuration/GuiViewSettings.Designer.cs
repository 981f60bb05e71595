namespace Cysaren.ServerSentinel.Configuration {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class GuiViewSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiViewSettings defaultInstance = ((GuiViewSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GuiViewSettings())));

        public GuiViewSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;

            emulatedProvider.SettingsFileName = "View.GUI.settings";
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }
		
		public static GuiViewSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to show the action log.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowActionLog {
            get {
                return ((bool)(this["ShowActionLog"]));
            }
            set {
                this["ShowActionLog"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the refresh interval in minutes for the data.")]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DataRefreshInterval {
            get {
                return ((int)(this["DataRefreshInterval"]));
            }
            set {
                this["DataRefreshInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the amount of data to load.")]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int DataLimit {
            get {
                return ((int)(this["DataLimit"]));
            }
            set {
                this["DataLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to show relative description of data/time v" +
            "alues in the sensor view.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SensorsView_ShowRelativeDateTimeDescriptions {
            get {
                return ((bool)(this["SensorsView_ShowRelativeDateTimeDescriptions"]));
            }
            set {
                this["SensorsView_ShowRelativeDateTimeDescriptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value whether to use abbreviations for the relative data/time descri" +
            "ptions.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SensorsView_UseAbbreviationsInDescriptions {
            get {
                return ((bool)(this["SensorsView_UseAbbreviationsInDescriptions"]));
            }
            set {
                this["SensorsView_UseAbbreviationsInDescriptions"] = value;
            }
        }
    }
}
