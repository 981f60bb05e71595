namespace Cysaren.ServerSentinel.Configuration {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class GuiLogSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiLogSettings defaultInstance = ((GuiLogSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GuiLogSettings())));

        private GuiLogSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;

            emulatedProvider.SettingsFileName = "LogSettings.GUI.settings";
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }
		
		public static GuiLogSettings Default {
            get {
                return defaultInstance;
            }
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
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum number of log files to keep for the common log.")]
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
        [global::System.Configuration.SettingsDescription("Gets or sets the log level for the NHibernate logger.")]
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
        [global::System.Configuration.SettingsDescription("Gets or sets the log level for the NHibernate SQL logger.")]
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
        [global::System.Configuration.SettingsDescription("Gets or sets the maximum file size for the NHibernate log files.")]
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
