namespace Cysaren.ServerSentinel.Actions {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActionNotificationEmailResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionNotificationEmailResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionNotificationEmailResources", typeof(ActionNotificationEmailResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test Settings ähnelt.
        /// </summary>
        public static string Button_TestSettings {
            get {
                return ResourceManager.GetString("Button_TestSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Account Information ähnelt.
        /// </summary>
        public static string Caption_AcountInformation {
            get {
                return ResourceManager.GetString("Caption_AcountInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Advanced Email Options ähnelt.
        /// </summary>
        public static string Caption_AdvancedEmailOptions {
            get {
                return ResourceManager.GetString("Caption_AdvancedEmailOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Attachment ähnelt.
        /// </summary>
        public static string Caption_Attachment {
            get {
                return ResourceManager.GetString("Caption_Attachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notification Sent ähnelt.
        /// </summary>
        public static string Caption_NotificationTemplate {
            get {
                return ResourceManager.GetString("Caption_NotificationTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recipient ähnelt.
        /// </summary>
        public static string Caption_Recipient {
            get {
                return ResourceManager.GetString("Caption_Recipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sender Information ähnelt.
        /// </summary>
        public static string Caption_SenderInformation {
            get {
                return ResourceManager.GetString("Caption_SenderInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Server Information ähnelt.
        /// </summary>
        public static string Caption_ServerInformation {
            get {
                return ResourceManager.GetString("Caption_ServerInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test Settings ähnelt.
        /// </summary>
        public static string Caption_TestSettings {
            get {
                return ResourceManager.GetString("Caption_TestSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Direct SMTP Delivery&quot; ähnelt.
        /// </summary>
        public static string Checkbox_DirectSMTPDelivery {
            get {
                return ResourceManager.GetString("Checkbox_DirectSMTPDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Advanced Email Settings ähnelt.
        /// </summary>
        public static string Group_AdvancedEmailSettings {
            get {
                return ResourceManager.GetString("Group_AdvancedEmailSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connection Settings ähnelt.
        /// </summary>
        public static string Group_ConnectionSettings {
            get {
                return ResourceManager.GetString("Group_ConnectionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail Settings ähnelt.
        /// </summary>
        public static string Group_EmailSettings {
            get {
                return ResourceManager.GetString("Group_EmailSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die john.doe@domain.com ähnelt.
        /// </summary>
        public static string Hint_EmailAddress {
            get {
                return ResourceManager.GetString("Hint_EmailAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Attachment:&quot; ähnelt.
        /// </summary>
        public static string Label_Attachment {
            get {
                return ResourceManager.GetString("Label_Attachment", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;E-Mail Address:&quot; ähnelt.
        /// </summary>
        public static string Label_EmailAddress {
            get {
                return ResourceManager.GetString("Label_EmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Host Name:&quot; ähnelt.
        /// </summary>
        public static string Label_HostName {
            get {
                return ResourceManager.GetString("Label_HostName", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Password:&quot; ähnelt.
        /// </summary>
        public static string Label_Password {
            get {
                return ResourceManager.GetString("Label_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Port:&quot; ähnelt.
        /// </summary>
        public static string Label_Port {
            get {
                return ResourceManager.GetString("Label_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Priority:&quot; ähnelt.
        /// </summary>
        public static string Label_Priority {
            get {
                return ResourceManager.GetString("Label_Priority", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Recipient:&quot; ähnelt.
        /// </summary>
        public static string Label_Recipient {
            get {
                return ResourceManager.GetString("Label_Recipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Recipient CC:&quot; ähnelt.
        /// </summary>
        public static string Label_RecipientCC {
            get {
                return ResourceManager.GetString("Label_RecipientCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sender:&quot; ähnelt.
        /// </summary>
        public static string Label_Sender {
            get {
                return ResourceManager.GetString("Label_Sender", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sensitivity:&quot; ähnelt.
        /// </summary>
        public static string Label_Sensitivity {
            get {
                return ResourceManager.GetString("Label_Sensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mail Server:&quot; ähnelt.
        /// </summary>
        public static string Label_Server {
            get {
                return ResourceManager.GetString("Label_Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Encryption:&quot; ähnelt.
        /// </summary>
        public static string Label_SslMode {
            get {
                return ResourceManager.GetString("Label_SslMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Subject: ähnelt.
        /// </summary>
        public static string Label_Subject {
            get {
                return ResourceManager.GetString("Label_Subject", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Test Settings:&quot; ähnelt.
        /// </summary>
        public static string Label_TestSettings {
            get {
                return ResourceManager.GetString("Label_TestSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Username:&quot; ähnelt.
        /// </summary>
        public static string Label_Username {
            get {
                return ResourceManager.GetString("Label_Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets a list of file path that are attach to every notification mail. ähnelt.
        /// </summary>
        public static string Property_Attachments_Description {
            get {
                return ResourceManager.GetString("Property_Attachments_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Attachment ähnelt.
        /// </summary>
        public static string Property_Attachments_DisplayName {
            get {
                return ResourceManager.GetString("Property_Attachments_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets the list of file attachments of this instance. This list can be extended with the AddAttachment(AttachmentFile) method. ähnelt.
        /// </summary>
        public static string Property_AttachmentsList_Description {
            get {
                return ResourceManager.GetString("Property_AttachmentsList_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AttachmentsList ähnelt.
        /// </summary>
        public static string Property_AttachmentsList_DisplayName {
            get {
                return ResourceManager.GetString("Property_AttachmentsList_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The credential to authenticate. ähnelt.
        /// </summary>
        public static string Property_Credential_Description {
            get {
                return ResourceManager.GetString("Property_Credential_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Credential ähnelt.
        /// </summary>
        public static string Property_Credential_DisplayName {
            get {
                return ResourceManager.GetString("Property_Credential_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets a value indicating whether the mail gets send directly to the recipients mail server. If this option is enabled the Hostname, Port, Username, Password and Encryption options will be ignored. ähnelt.
        /// </summary>
        public static string Property_DirectSMTPDelivery_Description {
            get {
                return ResourceManager.GetString("Property_DirectSMTPDelivery_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DirectSMTPDelivery ähnelt.
        /// </summary>
        public static string Property_DirectSMTPDelivery_DisplayName {
            get {
                return ResourceManager.GetString("Property_DirectSMTPDelivery_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the encryption one should use to connect to the Host. ähnelt.
        /// </summary>
        public static string Property_Encryption_Description {
            get {
                return ResourceManager.GetString("Property_Encryption_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Encryption ähnelt.
        /// </summary>
        public static string Property_Encryption_DisplayName {
            get {
                return ResourceManager.GetString("Property_Encryption_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the Host name of the smtp server e.g smtp.gmail.com. ähnelt.
        /// </summary>
        public static string Property_HostName_Description {
            get {
                return ResourceManager.GetString("Property_HostName_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HostName ähnelt.
        /// </summary>
        public static string Property_HostName_DisplayName {
            get {
                return ResourceManager.GetString("Property_HostName_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the email address to use for sending the notification. If the MailSender is empty the MailFrom will be assigned to the MailSender. ähnelt.
        /// </summary>
        public static string Property_MailFrom_Description {
            get {
                return ResourceManager.GetString("Property_MailFrom_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MailFrom ähnelt.
        /// </summary>
        public static string Property_MailFrom_DisplayName {
            get {
                return ResourceManager.GetString("Property_MailFrom_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the email address from the sender of the sent mail message. Auch bekannt als Absenderadresse. ähnelt.
        /// </summary>
        public static string Property_MailSender_Description {
            get {
                return ResourceManager.GetString("Property_MailSender_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MailSender ähnelt.
        /// </summary>
        public static string Property_MailSender_DisplayName {
            get {
                return ResourceManager.GetString("Property_MailSender_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the template for the email body message. ähnelt.
        /// </summary>
        public static string Property_MessageTemplate_Description {
            get {
                return ResourceManager.GetString("Property_MessageTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notification Template ähnelt.
        /// </summary>
        public static string Property_MessageTemplate_DisplayName {
            get {
                return ResourceManager.GetString("Property_MessageTemplate_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the priority of the mail. ähnelt.
        /// </summary>
        public static string Property_Priority_Description {
            get {
                return ResourceManager.GetString("Property_Priority_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Priority ähnelt.
        /// </summary>
        public static string Property_Priority_DisplayName {
            get {
                return ResourceManager.GetString("Property_Priority_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the priority of the mail. ähnelt.
        /// </summary>
        public static string Property_PriorityEnum_Description {
            get {
                return ResourceManager.GetString("Property_PriorityEnum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PriorityEnum ähnelt.
        /// </summary>
        public static string Property_PriorityEnum_DisplayName {
            get {
                return ResourceManager.GetString("Property_PriorityEnum_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the recipients email address of the sent mail message. ähnelt.
        /// </summary>
        public static string Property_Recipients_Description {
            get {
                return ResourceManager.GetString("Property_Recipients_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recipients ähnelt.
        /// </summary>
        public static string Property_Recipients_DisplayName {
            get {
                return ResourceManager.GetString("Property_Recipients_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the recipients (bcc) email address of the sent mail message. bcc means blind carbon copy. ähnelt.
        /// </summary>
        public static string Property_RecipientsBcc_Description {
            get {
                return ResourceManager.GetString("Property_RecipientsBcc_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RecipientsBcc ähnelt.
        /// </summary>
        public static string Property_RecipientsBcc_DisplayName {
            get {
                return ResourceManager.GetString("Property_RecipientsBcc_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the recipients (cc) email address of the sent mail message. CC means carbon copy. ähnelt.
        /// </summary>
        public static string Property_RecipientsCC_Description {
            get {
                return ResourceManager.GetString("Property_RecipientsCC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RecipientsCC ähnelt.
        /// </summary>
        public static string Property_RecipientsCC_DisplayName {
            get {
                return ResourceManager.GetString("Property_RecipientsCC_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets  the sensitivity of the mail. ähnelt.
        /// </summary>
        public static string Property_SensitivityEnum_Description {
            get {
                return ResourceManager.GetString("Property_SensitivityEnum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SensitivityEnum ähnelt.
        /// </summary>
        public static string Property_SensitivityEnum_DisplayName {
            get {
                return ResourceManager.GetString("Property_SensitivityEnum_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the Mail Server-Port. Default value is 465. ähnelt.
        /// </summary>
        public static string Property_SMTPPort_Description {
            get {
                return ResourceManager.GetString("Property_SMTPPort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTPPort ähnelt.
        /// </summary>
        public static string Property_SMTPPort_DisplayName {
            get {
                return ResourceManager.GetString("Property_SMTPPort_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the Mail Server host address. e.g. mail.contoso.com. ähnelt.
        /// </summary>
        public static string Property_SMTPServer_Description {
            get {
                return ResourceManager.GetString("Property_SMTPServer_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTPServer ähnelt.
        /// </summary>
        public static string Property_SMTPServer_DisplayName {
            get {
                return ResourceManager.GetString("Property_SMTPServer_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the security options used for the SMTP session. If the server supports STARTTLS, automatic can be used to have it activated automatically. ähnelt.
        /// </summary>
        public static string Property_SslMode_Description {
            get {
                return ResourceManager.GetString("Property_SslMode_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SslMode ähnelt.
        /// </summary>
        public static string Property_SslMode_DisplayName {
            get {
                return ResourceManager.GetString("Property_SslMode_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gets or sets the notification email subject template. ähnelt.
        /// </summary>
        public static string Property_SubjectTemplate_Description {
            get {
                return ResourceManager.GetString("Property_SubjectTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Subject Template ähnelt.
        /// </summary>
        public static string Property_SubjectTemplate_DisplayName {
            get {
                return ResourceManager.GetString("Property_SubjectTemplate_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sends an email. ähnelt.
        /// </summary>
        public static string String_ExecuteDescription {
            get {
                return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sends an email. ähnelt.
        /// </summary>
        public static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Email ähnelt.
        /// </summary>
        public static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Must not be empty ähnelt.
        /// </summary>
        public static string Validation_Subject_NotEmpty {
            get {
                return ResourceManager.GetString("Validation_Subject_NotEmpty", resourceCulture);
            }
        }
    }
}
