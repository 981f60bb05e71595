/*
 * Gives the WmiCpuSensor type a localized display name and description, and registers three icon
 * resources with one AddIcon call each.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;

    public class WmiCpuSensorResourceMapping : ResourceMapping<WmiCpuSensor>
    {
        public WmiCpuSensorResourceMapping()
        {
            this.DisplayName = WmiCpuSensorResources.Type_DisplayName;
            this.Description = WmiCpuSensorResources.Type_Description;
            this.AddIcon(WmiCpuSensorResources.Type_Icon_16x);
            this.AddIcon(WmiCpuSensorResources.Type_Icon_32x);
            this.AddIcon(WmiCpuSensorResources.Type_Icon_48x);
        }

    }
}
