namespace Cysaren.ServerSentinel.Configuration {
    using System;
    using Jam.Configuration;
    using Cysaren.ExtensionMethods;
    
    
    /// <summary>
    /// Represents a collection of general configuration values regarding the service.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class ServiceGeneralSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ServiceGeneralSettings defaultInstance = ((ServiceGeneralSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ServiceGeneralSettings())));
        
        public static ServiceGeneralSettings Default {
            get {
                return defaultInstance;
            }
        }

        public ServiceGeneralSettings()
        {
            XmlFileSettingsProvider provider = Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            
            provider.SettingsFileName = "LocalSettings.xml";

            provider.UseProgramData = true;

            if (System.IO.File.Exists(provider.SettingsFile) == false) {
                // Create the settings file if it doesn't exist yet
                this.Save(true);
            }
        }
        
        /// <summary>
        /// Gets or sets the thread interval in milliseconds.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the thread interval in milliseconds.")]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int ThreadInterval {
            get {
                return ((int)(this["ThreadInterval"]));
            }
            set {
                this["ThreadInterval"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the MIB parser interval in milliseconds.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the MIB parser interval in milliseconds.")]
        [global::System.Configuration.DefaultSettingValueAttribute("1800000")]
        public int MibParserInterval {
            get {
                return ((int)(this["MibParserInterval"]));
            }
            set {
                this["MibParserInterval"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether to use global signal light notifications.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets a value indicating whether to use global signal light notifications.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SignalLightNotification {
            get {
                return ((bool)(this["SignalLightNotification"]));
            }
            set {
                this["SignalLightNotification"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the sensors to use when signal light notification mode is user selected.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the sensors to use when signal light notification mode is user sel" +
            "ected.")]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfGuid xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Generic.HashSet<global::System.Guid> SensorsForSignalLight {
            get {
                return ((global::System.Collections.Generic.HashSet<global::System.Guid>)(this["SensorsForSignalLight"]));
            }
            set {
                this["SensorsForSignalLight"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the signal light notification mode.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the signal light notification mode.")]
        [global::System.Configuration.DefaultSettingValueAttribute("AllSensors")]
        public global::Cysaren.ServerSentinel.Configuration.GlobalNotificationMode SignalLightNotificationMode {
            get {
                return ((global::Cysaren.ServerSentinel.Configuration.GlobalNotificationMode)(this["SignalLightNotificationMode"]));
            }
            set {
                this["SignalLightNotificationMode"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the timespan before the service is restarted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the timespan before the service is restarted.")]
        [global::System.Configuration.DefaultSettingValueAttribute("12:00:00")]
        public global::System.TimeSpan RestartThresholdTime {
            get {
                return ((global::System.TimeSpan)(this["RestartThresholdTime"]));
            }
            set {
                this["RestartThresholdTime"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the memory threshold in megabytes before the service is restarted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the memory threshold in megabytes before the service is restarted.")]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public int RestartThresholdSize {
            get {
                return ((int)(this["RestartThresholdSize"]));
            }
            set {
                this["RestartThresholdSize"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the version of the service.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the version of the service.")]
        public global::System.Version Version {
            get {
                return ((global::System.Version)(this["Version"]));
            }
            set {
                this["Version"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the path of the backup directory.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescriptionAttribute("Gets or sets the path of the backup directory.")]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BackupDirectoryPath {
            get {
                return ((string)(this["BackupDirectoryPath"]));
            }
            set {
                this["BackupDirectoryPath"] = value;
            }
        }
    }
}
