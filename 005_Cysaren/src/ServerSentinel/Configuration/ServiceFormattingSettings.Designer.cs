namespace Cysaren.ServerSentinel.Configuration {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class ServiceFormattingSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ServiceFormattingSettings defaultInstance = ((ServiceFormattingSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ServiceFormattingSettings())));

        public string FileName
        {
            get { return fileName; }
        }
        private readonly string fileName = "FormattingSettings.Service.settings";

        public ServiceFormattingSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;

            emulatedProvider.UseProgramData = true;
            emulatedProvider.SettingsFileName = FileName;
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }

		public static ServiceFormattingSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the number formatting mode.")]
        [global::System.Configuration.DefaultSettingValueAttribute("Automatic")]
        public global::Jam.Text.FormattingMode GeneralNumberFormattingMode {
            get {
                return ((global::Jam.Text.FormattingMode)(this["GeneralNumberFormattingMode"]));
            }
            set {
                this["GeneralNumberFormattingMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the target byte unit when target unit formatting mode is used.")]
        [global::System.Configuration.DefaultSettingValueAttribute("MB")]
        public global::Jam.Text.ByteUnit TargetByteUnit {
            get {
                return ((global::Jam.Text.ByteUnit)(this["TargetByteUnit"]));
            }
            set {
                this["TargetByteUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the target time unit when target unit formatting mode is used.")]
        [global::System.Configuration.DefaultSettingValueAttribute("ms")]
        public global::Jam.Text.TimeUnit TargetTimeUnit {
            get {
                return ((global::Jam.Text.TimeUnit)(this["TargetTimeUnit"]));
            }
            set {
                this["TargetTimeUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the threshold for the next higher unit when threshold formatting mode i" +
            "s used.")]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int FormattingThreshold {
            get {
                return ((int)(this["FormattingThreshold"]));
            }
            set {
                this["FormattingThreshold"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the number of decimals.")]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int NumberOfDecimals {
            get {
                return ((int)(this["NumberOfDecimals"]));
            }
            set {
                this["NumberOfDecimals"] = value;
            }
        }
    }
}
