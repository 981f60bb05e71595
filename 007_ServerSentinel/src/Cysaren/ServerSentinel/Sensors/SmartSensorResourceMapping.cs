/*
 * Registers SmartSensor's display name, description and icons from SmartSensorResources, then
 * display names and descriptions for its DiskName and Host members.
 */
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
            DisplayName = SmartSensorResources.TypeDisplayName;
            Description = SmartSensorResources.TypeDescription;
            // The three icon resources, named for 48, 16 and 32 pixel sizes, are each registered
            // through a separate AddIcon call.
            AddIcon(SmartSensorResources.TypeIcon48x);
            AddIcon(SmartSensorResources.TypeIcon16x);
            AddIcon(SmartSensorResources.TypeIcon32x);

            // Only DiskName and Host get member text here; Credential has no member entry in this
            // mapping.
            Member(x => x.DiskName, mC =>
            {
                mC.DisplayName = SmartSensorResources.PropertyDiskNameDisplayName;
                mC.Description = SmartSensorResources.PropertyDiskNameDescription;
            });

            Member(x => x.Host, mC =>
            {
                mC.DisplayName = SmartSensorResources.PropertyHostDisplayName;
                mC.Description = SmartSensorResources.PropertyHostDescription;
            });
        }
        #endregion
    }
}
