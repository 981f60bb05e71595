namespace Cysaren.ServerSentinel.Configuration {
    using Cysaren.ExtensionMethods;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.6.0.0")]
    public sealed partial class TemplateSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static TemplateSettings defaultInstance = ((TemplateSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TemplateSettings())));

        public TemplateSettings() {
            XmlFileSettingsProvider emulatedProvider
                = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;

            emulatedProvider.UseProgramData = true;
            emulatedProvider.SettingsFileName = "Templates.settings";
            if (!System.IO.File.Exists(emulatedProvider.SettingsFile)) {
                this.Save(true);
            }
        }
		
		public static TemplateSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[$ShortSensor$]\r\n[$ShortSensorData$]      ")]
        [global::System.Configuration.SettingsDescription("Gets or sets the notification body template.")]
        public string NotificationBodyTemplate {
            get {
                return ((string)(this["NotificationBodyTemplate"]));
            }
            set {
                this["NotificationBodyTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[ServerSentinel] [$Name$] [$ConditionMatched$]")]
        [global::System.Configuration.SettingsDescription("Gets or sets the notification subject template.")]
        public string NotificationSubjectTemplate {
            get {
                return ((string)(this["NotificationSubjectTemplate"]));
            }
            set {
                this["NotificationSubjectTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescription("Gets or sets the default email recipients.")]
        public string EmailRecipients {
            get {
                return ((string)(this["EmailRecipients"]));
            }
            set {
                this["EmailRecipients"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ServerSentinel <serversentinel@example.com>")]
        [global::System.Configuration.SettingsDescription("Gets or sets the default email sender.")]
        public string EmailFrom {
            get {
                return ((string)(this["EmailFrom"]));
            }
            set {
                this["EmailFrom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mail")]
        [global::System.Configuration.SettingsDescription("Gets or sets the default SMTP server.")]
        public string SmtpServer {
            get {
                return ((string)(this["SmtpServer"]));
            }
            set {
                this["SmtpServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        [global::System.Configuration.SettingsDescription("Gets or sets the default SMTP server port.")]
        public int SmtpPort {
            get {
                return ((int)(this["SmtpPort"]));
            }
            set {
                this["SmtpPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TLS")]
        [global::System.Configuration.SettingsDescription("Gets or sets the default SMTP server encryption mode.")]
        public global::LumiSoft.Net.SslMode SmtpEncryptionMode {
            get {
                return ((global::LumiSoft.Net.SslMode)(this["SmtpEncryptionMode"]));
            }
            set {
                this["SmtpEncryptionMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to add the no process header to emails.")]
        public bool NoProcessHeader {
            get {
                return ((bool)(this["NoProcessHeader"]));
            }
            set {
                this["NoProcessHeader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to add the no backup header to emails.")]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NoBackupHeader {
            get {
                return ((bool)(this["NoBackupHeader"]));
            }
            set {
                this["NoBackupHeader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets a value indicating whether to add the generator header to emails.")]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GeneratorHeader {
            get {
                return ((bool)(this["GeneratorHeader"]));
            }
            set {
                this["GeneratorHeader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsDescription("Gets or sets the id of the default smtp credentials to use.")]
        public long? SmtpCredentialId {
            get {
                return ((long?)(this["SmtpCredentialId"]));
            }
            set {
                this["SmtpCredentialId"] = value;
            }
        }
    }
}
