/*
 * Gives SmartSensorData a type display name and description. Both are read from the
 * SmartSensorDataResources strings when the mapping is constructed, and are handed to the base
 * ResourceMapping.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Resource mapping for <see cref="SmartSensorData"/>.
    /// </summary>
    public class SmartSensorDataResourceMapping : ResourceMapping<SmartSensorData>
    {
        #region Constructor
        public SmartSensorDataResourceMapping()
        {
            DisplayName = SmartSensorDataResources.Type_DisplayName;
            Description = SmartSensorDataResources.Type_Description;
        }
        #endregion
    }
}
