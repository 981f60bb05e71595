using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Resource mapping for <see cref="SmartSensor"/>.
    /// </summary>
    public class SmartSensorResourceMapping : ResourceMapping<SmartSensor>
    {
        #region Constructor
        public SmartSensorResourceMapping()
        {
            DisplayName = SmartSensorResources.SmartSensorResourceMappingDisplayName;
            Description = SmartSensorResources.SmartSensorResourceMappingDescription;
            // Registers three icons, in order; the two smart icons are named for 16 and 32 sizes.
            AddIcon(SmartSensorResources.physicsDiskDriveIcon);
            AddIcon(SmartSensorResources.smartIcon16);
            AddIcon(SmartSensorResources.smartIcon32);

            // Only DiskName and Host get their own labels here; other members keep their default
            // labels.
            Member(x => x.DiskName, mC =>
            {
                mC.DisplayName = SmartSensorResources.smartSensorResourceDiskName;
                mC.Description = SmartSensorResources.smartSensorResourceDiskNameDescription;
            });

            Member(x => x.Host, mC =>
            {
                mC.DisplayName = SmartSensorResources.smartSensorHoste;
                mC.Description = SmartSensorResources.smartSensorHostePescription;
            });
        }
        #endregion
    }
}
