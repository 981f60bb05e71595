/*
 * Registers a localized display name and description for VDSSensorData and its Health property,
 * taken from VDSSensorDataResources.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

namespace Cysaren.ServerSentinel.Sensors
{
    public class VDSSensorDataResourceMapping : ResourceMapping<VDSSensorData>
    {
        public VDSSensorDataResourceMapping()
        {
            DisplayName = VDSSensorDataResources.TypeDisplayName;
            Description = VDSSensorDataResources.TypeDescription;

            // Health gets its own label and description, so it can be shown beside the type.
            Member(x => x.Health, c =>
            {
                c.DisplayName = VDSSensorDataResources.PropertyHealthDisplayName;
                c.Description = VDSSensorDataResources.PropertyHealthDescription;
            });
        }
    }
}
