/*
 * Gives Pop3SensorData a localized type name and description, then labels four of its members,
 * including the message count and total size that Pop3SensorDataMapping persists; each string
 * comes from Pop3SensorDataResources.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using Jam.ResourceUtils;
	using Cysaren.ServerSentinel.Sensors;

	public class Pop3SensorDataResourceMapping : ResourceMapping<Pop3SensorData>
	{
		public Pop3SensorDataResourceMapping()
		{
			DisplayName = Pop3SensorDataResources.Type_DisplayName;
			Description = Pop3SensorDataResources.Type_Description;

			Member(x => x.ExtendedCapabilities, x =>
			{
				x.DisplayName = Pop3SensorDataResources.Property_ExtendedCapabilities_DisplayName;
				x.Description = Pop3SensorDataResources.Property_ExtendedCapabilities_Description;
			});

			Member(x => x.GreetingsText, x =>
			{
				x.DisplayName = Pop3SensorDataResources.Property_GreetingsText_DisplayName;
				x.Description = Pop3SensorDataResources.Property_GreetingsText_Description;
			});

			// The text is resolved once, when this mapping is constructed, so a later change of UI
			// culture does not alter the labels it already holds.
			Member(x => x.NumberOfMessagesTotal, x =>
			{
				x.DisplayName = Pop3SensorDataResources.Property_NumberOfMessagesTotal_DisplayName;
				x.Description = Pop3SensorDataResources.Property_NumberOfMessagesTotal_Description;
			});

			Member(x => x.SizeMessagesTotal, x =>
			{
				x.DisplayName = Pop3SensorDataResources.Property_SizeMessagesTotal_DisplayName;
				x.Description = Pop3SensorDataResources.Property_SizeMessagesTotal_Description;
			});
		}
	}
}
