/*
 * Attaches user-facing text and icons to ActionNotificationEmail. The constructor reads each
 * localized string or bitmap from ActionNotificationEmailResources and hands it to the
 * ResourceMapping base, first for the type itself and then once per property through Member. Every
 * value is fetched at construction time through the resource class's cached ResourceManager and
 * its Culture. The strings assigned here are therefore fixed by the culture in effect when the
 * mapping is created.
 */
using System.Windows.Controls;
using Jam.ResourceUtils;


namespace Cysaren.ServerSentinel.Actions
{
	public class ActionNotificationEmailResourceMapping : ResourceMapping<ActionNotificationEmail>
	{
		public ActionNotificationEmailResourceMapping()
		{
			// ResourceManager.GetString returns null for an unknown resource name, so a key
			// missing from the resource set leaves a null name or description here rather than
			// throwing.
			this.DisplayName = ActionNotificationEmailResources.Type_DisplayName;
			this.Description = ActionNotificationEmailResources.Type_Description;

			// Only the 16 and 32 pixel bitmaps are registered, in ascending size. The resource
			// class casts each looked-up object straight to Bitmap, so a resource of another type
			// under that name throws InvalidCastException here.
			this.AddIcon(ActionNotificationEmailResources.Type_Icon_16x);
			this.AddIcon(ActionNotificationEmailResources.Type_Icon_32x);


			// properties

			this.Member(x => x.MailFrom, x =>
				{
					// The second lambda's x is its own parameter, separate from the selector's x,
					// and receives the settings object for the selected property.
					x.DisplayName = ActionNotificationEmailResources.Property_MailFrom_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_MailFrom_Description;
				});

			this.Member(x => x.MailSender, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_MailSender_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_MailSender_Description;
				});

			this.Member(x => x.SMTPServer, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_SMTPServer_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_SMTPServer_Description;
				});

			this.Member(x => x.SMTPPort, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_SMTPPort_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_SMTPPort_Description;
				});

			this.Member(x => x.SslMode, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_SslMode_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_SslMode_Description;
				});

			this.Member(x => x.Credential, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_Credential_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_Credential_Description;
				});

			this.Member(x => x.DirectSMTPDelivery, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_DirectSMTPDelivery_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_DirectSMTPDelivery_Description;
				});

			// MailTo takes its text from the Recipients keys, not from a key named after the
			// property, so renaming either side means following this pairing.
			this.Member(x => x.MailTo, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_Recipients_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_Recipients_Description;
				});

			// MailCC is paired with the RecipientsCC keys, in the same way that MailTo uses
			// Recipients.
			this.Member(x => x.MailCC, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_RecipientsCC_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_RecipientsCC_Description;
				});

			// MailBcc is paired with the RecipientsBcc keys.
			this.Member(x => x.MailBcc, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_RecipientsBcc_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_RecipientsBcc_Description;
				});

			// The PriorityEnum keys are used here, not the plain Priority keys the resource class
			// also offers.
			this.Member(x => x.MailPriorityEnum, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_PriorityEnum_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_PriorityEnum_Description;
				});

			this.Member(x => x.SensitivityEnum, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_SensitivityEnum_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_SensitivityEnum_Description;
				});

			this.Member(x => x.SubjectTemplate, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_SubjectTemplate_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_SubjectTemplate_Description;
				});

			this.Member(x => x.MessageTemplate, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_MessageTemplate_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_MessageTemplate_Description;
				});

			// AttachmentsList uses its own AttachmentsList keys, which are distinct from the
			// Attachments keys.
			this.Member(x => x.AttachmentsList, x =>
				{
					x.DisplayName = ActionNotificationEmailResources.Property_AttachmentsList_DisplayName;
					x.Description = ActionNotificationEmailResources.Property_AttachmentsList_Description;
				});
		}
	}


}
