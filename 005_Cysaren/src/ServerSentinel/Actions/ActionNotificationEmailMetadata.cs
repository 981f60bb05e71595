/*
 * Builds the editor metadata for the email notification action by registering three property
 * groups: connection, sending and advanced. Each property gets its display settings and
 * validators, and the SMTP port is rewired to follow changes to the encryption mode.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions {
	public class ActionNotificationEmailMetadata : ActionMetadata<ActionNotificationEmail> {
		public ActionNotificationEmailMetadata(ActionNotificationEmail pTargetObject) : base(pTargetObject) {
			AddGroupConnectionSettings();
			AddGroupSendingSettings();
			AddGroupAdvancedEmail();
		}

		private void AddGroupAdvancedEmail() {
			Group(ActionNotificationEmailResources.Group_AdvancedEmailSettings, i => {
				i.Property(m => m.PriorityEnum);
				i.Property(m => m.SensitivityEnum);
				// HostName is registered inside the DirectSMTPDelivery entry, so it is attached as
				// a child of that property rather than as a sibling.
				i.Property(m => m.DirectSMTPDelivery, j => j.Property(m => m.HostName));

				i.Property(m => m.AttachmentsList, j => j.AdditionalSettings = new AttachmentSettings());
			});
		}

		private void AddGroupSendingSettings() {
			Group(ActionNotificationEmailResources.Group_EmailSettings, i => {
				i.Property(m => m.MailFrom, j => {
					j.AdditionalSettings = new EmailSettings();
					j.AddValidation(Validators.EmailValidatorWithEmptyCheck, ValidationSeverity.Error);
				});
				i.Property(m => m.Recipients, j => {
					j.AdditionalSettings = new EmailSettings() { AllowMultipleAddresses = true };
					j.AddValidation(Validators.EmailValidatorWithEmptyCheck, ValidationSeverity.Error);
				});
				i.Property(m => m.RecipientsCC, j => {
					j.AdditionalSettings = new EmailSettings() { AllowMultipleAddresses = true };
					// Unlike MailFrom and Recipients, CC uses Validators.EmailValidator instead of
					// the WithEmptyCheck variant.
					j.AddValidation(Validators.EmailValidator, ValidationSeverity.Error);
				});
				i.Property(m => m.SubjectTemplate, j => {
					j.AdditionalSettings = new TextSettings() { UseTemplateEngine = true, Size = TextSize.Small };
					// Only the subject carries a custom validation message from resources. The
					// message body below has no validator at all.
					j.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ActionNotificationEmailResources.Validation_Subject_NotEmpty, ValidationSeverity.Error);
				});
				i.Property(m => m.MessageTemplate, j => j.AdditionalSettings = new TextSettings() { UseTemplateEngine = true, Size = TextSize.Large });
			});
		}

		private void AddGroupConnectionSettings() {
			Group(ActionNotificationEmailResources.Group_ConnectionSettings, i => {
				i.Property(m => m.SMTPServer, j => {
					j.AdditionalSettings = new HostSettings();
					j.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
				});
				i.Property(m => m.SMTPPort, j => {
					j.AddValidation(Validators.PortValidator, ValidationSeverity.Error);
					// Runs on each Encryption change, but rewrites the port only when it is 25 or
					// 465. For example, 25 becomes 465 when switching to SSL, 465 becomes 25 for
					// any other mode, and a custom port such as 587 is left unchanged.
					OnPropertyChanged(m => m.Encryption, encryption => {
						var port = j.Value;

						if (port == 25 || j.Value == 465)
							j.Value = encryption == LumiSoft.Net.SslMode.SSL ? 465 : 25;
					});
				});
				i.Property(m => m.Encryption);

				i.Property(m => m.Credential);
			});
		}
	}
}
