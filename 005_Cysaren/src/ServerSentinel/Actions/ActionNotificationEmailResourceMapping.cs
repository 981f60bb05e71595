/*
 * Attaches localized display names, descriptions and icons to the ActionNotificationEmail type and
 * to sixteen of its properties, all read from the ActionNotificationEmailResources class. All the
 * work happens in the parameterless constructor. It first sets the type-level name, description
 * and icons. It then makes one Member call per property, pairing a lambda that selects the
 * property with a callback that assigns that property's two resource strings.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// The generic argument binds this mapping to ActionNotificationEmail, so every member lambda
    /// below is typed against that class and each selected property must exist on it for this file
    /// to compile.
    /// </summary>
    public class ActionNotificationEmailResourceMapping : ResourceMapping<ActionNotificationEmail>
    {
        #region " Constructors "

        /// <summary>
        /// The base constructor runs before any assignment here, so the type-level values and
        /// member definitions are applied to an already constructed mapping.
        /// </summary>
        public ActionNotificationEmailResourceMapping() : base()
        {
            // Type-level text comes from the same resource class as the member text, so the type
            // and its properties are localized together.
            this.DisplayName = ActionNotificationEmailResources.Type_DisplayName;
            this.Description = ActionNotificationEmailResources.Type_Description;
            // Three icon sizes are registered with separate AddIcon calls in ascending order: 16,
            // 32, then 48.
            this.AddIcon(ActionNotificationEmailResources.Type_Icon_16x);
            this.AddIcon(ActionNotificationEmailResources.Type_Icon_32x);
            this.AddIcon(ActionNotificationEmailResources.Type_Icon_48x);

            // Member definitions ...

            this.Member(
                e => e.Attachments,
                config =>
                {
                    // Resource entries follow the pattern Property_<PropertyName>_DisplayName and
                    // Property_<PropertyName>_Description; each callback sets only these two
                    // values on config and leaves its other settings untouched.
                    config.DisplayName = ActionNotificationEmailResources.Property_Attachments_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_Attachments_Description;
                }
            );

            // Attachments and AttachmentsList are mapped separately, each with its own pair of
            // resource entries, so changing the text of one does not affect the other.
            this.Member(
                e => e.AttachmentsList,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_AttachmentsList_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_AttachmentsList_Description;
                }
            );

            this.Member(
                e => e.Credential,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_Credential_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_Credential_Description;
                }
            );

            // DirectSMTPDelivery, HostName, SMTPPort and SMTPServer each get their own Member
            // call, so each shows its own text even where the settings relate to the same mail
            // delivery.
            this.Member(
                e => e.DirectSMTPDelivery,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_DirectSMTPDelivery_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_DirectSMTPDelivery_Description;
                }
            );

            this.Member(
                e => e.Encryption,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_Encryption_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_Encryption_Description;
                }
            );

            this.Member(
                e => e.HostName,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_HostName_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_HostName_Description;
                }
            );

            this.Member(
                e => e.MailFrom,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_MailFrom_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_MailFrom_Description;
                }
            );

            this.Member(
                e => e.Priority,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_Priority_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_Priority_Description;
                }
            );

            // PriorityEnum is mapped apart from Priority with its own resource keys, so the two
            // properties can carry different labels.
            this.Member(
                e => e.PriorityEnum,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_PriorityEnum_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_PriorityEnum_Description;
                }
            );

            // Recipients, RecipientsBcc and RecipientsCC are described by three independent
            // resource pairs; note that the key suffix follows each property's exact casing, as in
            // RecipientsCC.
            this.Member(
                e => e.Recipients,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_Recipients_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_Recipients_Description;
                }
            );

            this.Member(
                e => e.RecipientsBcc,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_RecipientsBcc_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_RecipientsBcc_Description;
                }
            );

            this.Member(
                e => e.RecipientsCC,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_RecipientsCC_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_RecipientsCC_Description;
                }
            );

            // Only SensitivityEnum is mapped for sensitivity, using the same key pattern as the
            // other members.
            this.Member(
                e => e.SensitivityEnum,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_SensitivityEnum_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_SensitivityEnum_Description;
                }
            );

            this.Member(
                e => e.SMTPPort,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_SMTPPort_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_SMTPPort_Description;
                }
            );

            this.Member(
                e => e.SMTPServer,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_SMTPServer_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_SMTPServer_Description;
                }
            );

            // A property added to ActionNotificationEmail gets no display name or description from
            // this class until a Member call like these is added for it, together with its two
            // resource entries.
            this.Member(
                e => e.SubjectTemplate,
                config =>
                {
                    config.DisplayName = ActionNotificationEmailResources.Property_SubjectTemplate_DisplayName;
                    config.Description = ActionNotificationEmailResources.Property_SubjectTemplate_Description;
                }
            );

        }

        #endregion

    }
}
