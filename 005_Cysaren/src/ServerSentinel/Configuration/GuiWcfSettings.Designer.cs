namespace Cysaren.ServerSentinel.Configuration {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.7.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed partial class GuiWcfSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiWcfSettings defaultInstance = ((GuiWcfSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GuiWcfSettings())));
        
        public GuiWcfSettings() {
            XmlFileSettingsProvider provider = (XmlFileSettingsProvider)(this.Providers[typeof(XmlFileSettingsProvider).FullName]);
            provider.SettingsFileName = "SettingsGUI.Wcf.xml";

            if (!System.IO.File.Exists(provider.SettingsFile))
              global::Cysaren.ExtensionMethods.SettingsBaseExtensions.Save(this, true);
        }
        
        public static GuiWcfSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:50200/com/jam/serversentinel/configtesteventbased")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the URI of the endpoint used to test the configuration of event based obj" +
            "ects.")]
        public string ConfigTestEventbasedUri {
            get {
                return ((string)(this["ConfigTestEventbasedUri"]));
            }
            set {
                this["ConfigTestEventbasedUri"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:50200/com/jam/serversentinel/configtest")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the URI of the endpoint used to test the configuration.")]
        public string ConfigTestUri {
            get {
                return ((string)(this["ConfigTestUri"]));
            }
            set {
                this["ConfigTestUri"] = value;
            }
        }
    }
}
