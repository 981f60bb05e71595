/*
 * Supplies the localized display name, description and three icon sizes for the WMI process sensor
 * type. It also supplies the display name and description of the ProcessName property, all read
 * from WmiProcessSensorResources.
 */
using System.Resources;

namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiProcessSensorResourceMapping : Jam.ResourceUtils.ResourceMapping<WmiProcessSensor>
    {
        public WmiProcessSensorResourceMapping() {
            DisplayName = WmiProcessSensorResources.Type_DisplayName;
            Description = WmiProcessSensorResources.Type_Description;
            AddIcon(WmiProcessSensorResources.Type_Icon_16x);
            AddIcon(WmiProcessSensorResources.Type_Icon_32x);
            AddIcon(WmiProcessSensorResources.Type_Icon_48x);
            Member(x => x.ProcessName, c => {
                c.DisplayName = WmiProcessSensorResources.Property_ProcessName_DisplayName;
                c.Description = WmiProcessSensorResources.Property_ProcessName_Description;
            });
        }
    }
}
