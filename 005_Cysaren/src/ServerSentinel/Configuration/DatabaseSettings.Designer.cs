namespace Cysaren.ServerSentinel.Configuration {
    using System;
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class DatabaseSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DatabaseSettings defaultInstance = ((DatabaseSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DatabaseSettings())));

        private DatabaseSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            
            emulatedProvider.SettingsFileName = "Database.settings";
            emulatedProvider.UseProgramData = true;
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }
        
        public static DatabaseSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the driver class for the database.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DriverClass {
            get {
                return ((string)(this["DriverClass"]));
            }
            set {
                this["DriverClass"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the connection string for the database.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConnectionString {
            get {
                return ((string)(this["ConnectionString"]));
            }
            set {
                this["ConnectionString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the database dialect.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Dialect {
            get {
                return ((string)(this["Dialect"]));
            }
            set {
                this["Dialect"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to log the generated SQL statements.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowSql {
            get {
                return ((bool)(this["ShowSql"]));
            }
            set {
                this["ShowSql"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to format the generated SQL statement .")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FormatSql {
            get {
                return ((bool)(this["FormatSql"]));
            }
            set {
                this["FormatSql"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets after how many days the collected data will be purged.")]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int PurgeOlderThanXDays {
            get {
                return ((int)(this["PurgeOlderThanXDays"]));
            }
            set {
                this["PurgeOlderThanXDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the date when the last database purge has been performed.")]
        public global::System.DateTime LastPurgeDate {
            get {
                return ((global::System.DateTime)(this["LastPurgeDate"]));
            }
            set {
                this["LastPurgeDate"] = value;
            }
        }
    }
}
