/*
 * Builds the editing layout for the SMS notification action, with four properties in one settings
 * group. Device and Recipients carry Error-level validators. Price and MessageTemplate only
 * receive editor settings: currency steps for the price and template-enabled medium text for the
 * message.
 */
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionNotificationSmsMetadata: ActionMetadata<ActionNotificationSms>
	{
		public ActionNotificationSmsMetadata(ActionNotificationSms pAction): base(pAction)
		{
			Group(ActionNotificationSmsResources.Group_SmsSettings, exp =>
				{
					exp.Property(y => y.Device, export =>
						{
							// The lambda checks only for null, so any non-null device passes.
							export.AddValidation(z => (z != null), ActionNotificationSmsResources.Validation_Device_NotNull, Jam.Observables.ValidationSeverity.Error);
						});
					
					exp.Property(y => y.Recipients, export =>
						{
							export.AdditionalSettings = new PhoneNumberSettings();
							// Recipients is validated as a string, so a null or empty value fails
							// even though phone number settings are attached.
							export.AddValidation(Jam.Validation.Validators.StringIsNotNullOrEmptyValidator, ActionNotificationSmsResources.Validation_Recipients_NullOrEmpty, Jam.Observables.ValidationSeverity.Error);
						});
					
					exp.Property(y => y.Price, export =>
						{
							export.AdditionalSettings = new NumericSettings()
								{
									Increment = 0.01M,
									IsCurrency = true
								};
						});
					
					exp.Property(y => y.MessageTemplate, export =>
						{
							export.AdditionalSettings = new TextSettings()
								{
									UseTemplateEngine = true,
									Size = TextSize.Medium
								};
						});
				});
		}
	}
}
