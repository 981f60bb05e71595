namespace Cysaren.ServerSentinel.Configuration {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    [global::System.Configuration.SettingsProvider(typeof(XmlFileSettingsProvider))]
    public sealed class ServiceLogSettings : global::System.Configuration.ApplicationSettingsBase {
        private static ServiceLogSettings defaultInstance = ((ServiceLogSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ServiceLogSettings())));

        private ServiceLogSettings() {
            var provider = Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "Cysaren.ServerSentinel.Service.Logs.config";
            provider.UseProgramData = true;
            if (System.IO.File.Exists(provider.SettingsFile) == false) {
                global::Cysaren.ExtensionMethods.SettingsBaseExtensions.Save(this, true);
            }
        }
        
        public static ServiceLogSettings Default {
            get { return defaultInstance; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the log level for the common logger.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Warn")]
        public global::Cysaren.ServerSentinel.Logging.LogLevel CommonLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Logging.LogLevel)(this["CommonLogLevel"]));
            }
            set {
                this["CommonLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum file size for the common log files.")]
        [global::System.Configuration.DefaultSettingValueAttribute("5242880")]
        public long CommonLogFileSize {
            get {
                return ((long)(this["CommonLogFileSize"]));
            }
            set {
                this["CommonLogFileSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum number of files to keep for the common log.")]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CommonLogBackups {
            get {
                return ((int)(this["CommonLogBackups"]));
            }
            set {
                this["CommonLogBackups"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the log level of the NHibernate logger.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Warn")]
        public global::Cysaren.ServerSentinel.Logging.LogLevel NHibernateLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Logging.LogLevel)(this["NHibernateLogLevel"]));
            }
            set {
                this["NHibernateLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the log level of the NHibernate SQL logger.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Warn")]
        public global::Cysaren.ServerSentinel.Logging.LogLevel NHibernateSqlLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Logging.LogLevel)(this["NHibernateSqlLogLevel"]));
            }
            set {
                this["NHibernateSqlLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum size for the NHibernate log files.")]
        [global::System.Configuration.DefaultSettingValueAttribute("5242880")]
        public long NHibernateLogFileSize {
            get {
                return ((long)(this["NHibernateLogFileSize"]));
            }
            set {
                this["NHibernateLogFileSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum number of files to keep for the NHibernate log.")]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int NHibernateLogBackups {
            get {
                return ((int)(this["NHibernateLogBackups"]));
            }
            set {
                this["NHibernateLogBackups"] = value;
            }
        }
    }
}
