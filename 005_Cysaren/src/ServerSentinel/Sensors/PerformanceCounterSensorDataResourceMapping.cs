/*
 * Supplies the localized display name and description for PerformanceCounterSensorData and for its
 * Result member. It does this by assigning strings from PerformanceCounterSensorDataResources
 * through the ResourceMapping base's DisplayName, Description and Member settings.
 */
using System.Linq.Expressions;

using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class PerformanceCounterSensorDataResourceMapping : ResourceMapping<PerformanceCounterSensorData>
    {
        public PerformanceCounterSensorDataResourceMapping()
        {
            DisplayName = PerformanceCounterSensorDataResources.PerformanceCounterSensorData;
            Description = PerformanceCounterSensorDataResources.PerformanceCounterSensorDataDescription;

            Member(h => h.Result, m =>
            {
                m.DisplayName = PerformanceCounterSensorDataResources.Result;
                m.Description = PerformanceCounterSensorDataResources.ResultDescription;
            });
        }
    }
}
