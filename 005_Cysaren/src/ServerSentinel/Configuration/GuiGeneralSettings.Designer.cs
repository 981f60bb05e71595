namespace Cysaren.ServerSentinel.Configuration {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class GuiGeneralSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiGeneralSettings defaultInstance = ((GuiGeneralSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GuiGeneralSettings())));

        private GuiGeneralSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;

            emulatedProvider.SettingsFileName = "General.GUI.settings";
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }
		
		public static GuiGeneralSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to show balloon tips.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowBalloonTips {
            get {
                return ((bool)(this["ShowBalloonTips"]));
            }
            set {
                this["ShowBalloonTips"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the interval in milliseconds for the sensor tree update thread.")]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int SensorTreeThreadInterval {
            get {
                return ((int)(this["SensorTreeThreadInterval"]));
            }
            set {
                this["SensorTreeThreadInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the interval in milliseconds for the background thread.")]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int ThreadInterval {
            get {
                return ((int)(this["ThreadInterval"]));
            }
            set {
                this["ThreadInterval"] = value;
            }
        }
    }
}
