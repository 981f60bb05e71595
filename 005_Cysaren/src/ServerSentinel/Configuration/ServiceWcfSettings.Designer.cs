namespace Cysaren.ServerSentinel.Configuration {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.7.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed partial class ServiceWcfSettings : global::System.Configuration.ApplicationSettingsBase {

      private static ServiceWcfSettings defaultInstance = ((ServiceWcfSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ServiceWcfSettings())));
        
        public ServiceWcfSettings() {
            XmlFileSettingsProvider provider = (XmlFileSettingsProvider)(this.Providers[typeof(XmlFileSettingsProvider).FullName]);
            provider.SettingsFileName = "SettingsService.Wcf.xml";
            provider.UseProgramData = true;

            if (!System.IO.File.Exists(provider.SettingsFile))
              global::Cysaren.ExtensionMethods.SettingsBaseExtensions.Save(this, true);
        }
        
        public static ServiceWcfSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50200")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the port on which the configuration test service awaits connections.")]
        public int ConfigTestTcpPort {
            get {
                return ((int)(this["ConfigTestTcpPort"]));
            }
            set {
                this["ConfigTestTcpPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("com/jam/serversentinel/configtest")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the URL under which the configuration test service can be reached.")]
        public string ConfigTestUrlPath {
            get {
                return ((string)(this["ConfigTestUrlPath"]));
            }
            set {
                this["ConfigTestUrlPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("com/jam/serversentinel/configtesteventbased")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the URL under which the configuration test service for event based obj" +
            "ects can be reached.")]
        public string ConfigTestEventbasedUrlPath {
            get {
                return ((string)(this["ConfigTestEventbasedUrlPath"]));
            }
            set {
                this["ConfigTestEventbasedUrlPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the user name of the first account that may log on with a user name to the service.")]
        public string UserName1 {
            get {
                return ((string)(this["UserName1"]));
            }
            set {
                this["UserName1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the password of the first account that may log on with a user name to the service.")]
        public string Password1 {
            get {
                return ((string)(this["Password1"]));
            }
            set {
                this["Password1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the user name of the second account that may log on with a user name to the service.")]
        public string UserName2 {
            get {
                return ((string)(this["UserName2"]));
            }
            set {
                this["UserName2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the password of the second account that may log on with a user name to the service.")]
        public string Password2 {
            get {
                return ((string)(this["Password2"]));
            }
            set {
                this["Password2"] = value;
            }
        }
    }
}
