/*
 * Gives SnmpRequestSensor its user-facing texts and icons from SnmpRequestSensorResources, with
 * all the work done in the constructor. It sets the sensor's own display name and description,
 * then registers three bitmaps. Each Member call then picks one property of the sensor and assigns
 * it a localized caption and description.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class SnmpRequestSensorResourceMapping : ResourceMapping<SnmpRequestSensor>
	{
		public SnmpRequestSensorResourceMapping()
		{
			DisplayName = SnmpRequestSensorResources.LocalizedText28;
			Description = SnmpRequestSensorResources.LocalizedText27;
			AddIcon(SnmpRequestSensorResources.ResourceBitmap01);
			AddIcon(SnmpRequestSensorResources.ResourceBitmap02);
			AddIcon(SnmpRequestSensorResources.ResourceBitmap03);

			// Member takes a property selector and a callback that fills that member's DisplayName
			// and Description.
			Member(x => x.Community, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText08; y.Description = SnmpRequestSensorResources.LocalizedText07;});

			Member(x => x.IP, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText16; y.Description = SnmpRequestSensorResources.LocalizedText15;});
			Member(x => x.Port, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText20; y.Description = SnmpRequestSensorResources.LocalizedText19;});
			Member(x => x.SnmpVersion, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText24; y.Description = SnmpRequestSensorResources.LocalizedText23;});
			Member(x => x.OIDListToString, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText18; y.Description = SnmpRequestSensorResources.LocalizedText17;});
			// Oids reuses the same two resource texts as OIDListToString, so both members show an
			// identical caption and description.
			Member(x => x.Oids, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText18; y.Description = SnmpRequestSensorResources.LocalizedText17;});
			Member(x => x.Credential, y => {y.DisplayName = SnmpRequestSensorResources.LocalizedText12; y.Description = SnmpRequestSensorResources.LocalizedText11;});
		}
	}
}
