/*
 * Attaches a localized display name, description and three icon sizes to the MailFlowSensor type,
 * then a display name and description to each of nine of its settings: the incoming mail server,
 * the sender and recipient addresses, and the outgoing SMTP server. Every text and image is read
 * from MailFlowSensorResources while the constructor runs. That class's culture is unset by
 * default, so the current UI culture of the constructing thread picks the language.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using System.Drawing;
	using Jam.ResourceUtils;
	using Cysaren.ServerSentinel.Sensors;
	using NHibernate.Mapping.ByCode.Conformist;

	public class MailFlowSensorResourceMapping : ResourceMapping<MailFlowSensor>
	{
		public MailFlowSensorResourceMapping()
		{
			DisplayName = MailFlowSensorResources.Type_DisplayName;
			Description = MailFlowSensorResources.Type_Description;
			// Bitmap derives from Image, so these casts only change the static type that AddIcon
			// receives; the icons are added in 16x, 32x, 48x order.
			AddIcon((Image)MailFlowSensorResources.Type_Icon_16x);
			AddIcon((Image)MailFlowSensorResources.Type_Icon_32x);
			AddIcon((Image)MailFlowSensorResources.Type_Icon_48x);
			
			// Each Member call names a property through a lambda, so renaming a property on
			// MailFlowSensor turns into a compile error here rather than a silently lost label.
			Member(x => x.IncomingMailServerProtocol, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_IncomingMailServerProtocol_DisplayName;
				x.Description = MailFlowSensorResources.Property_IncomingMailServerProtocol_Description;
			});
			
			Member(x => x.IncomingMailServerSslMode, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_IncomingMailServerSslMode_DisplayName;
				x.Description = MailFlowSensorResources.Property_IncomingMailServerSslMode_Description;
			});

			Member(x => x.IncomingMailServerTimeout, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_IncomingMailServerTimeout_DisplayName;
				x.Description = MailFlowSensorResources.Property_IncomingMailServerTimeout_Description;
			});

			Member(x => x.RecipientEmailAddress, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_RecipientEmailAddress_DisplayName;
				x.Description = MailFlowSensorResources.Property_RecipientEmailAddress_Description;
			});

			Member(x => x.SenderEmailAddress, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_SenderEmailAddress_DisplayName;
				x.Description = MailFlowSensorResources.Property_SenderEmailAddress_Description;
			});

			Member(x => x.SmtpHost, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_SmtpHost_DisplayName;
				x.Description = MailFlowSensorResources.Property_SmtpHost_Description;
			});

			Member(x => x.SmtpNetworkCredentials, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_SmtpNetworkCredentials_DisplayName;
				x.Description = MailFlowSensorResources.Property_SmtpNetworkCredentials_Description;
			});

			Member(x => x.SmtpPort, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_SmtpPort_DisplayName;
				x.Description = MailFlowSensorResources.Property_SmtpPort_Description;
			});

			Member(x => x.SmtpSslMode, x =>
			{
				x.DisplayName = MailFlowSensorResources.Property_SmtpSslMode_DisplayName;
				x.Description = MailFlowSensorResources.Property_SmtpSslMode_Description;
			});
		}
	}
}
