/*
 * Gives sensor groups one display name: the localized global group name string.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Group
{
    public class SensorGroupResourceMapping : ResourceMapping<SensorGroup>
    {
        public SensorGroupResourceMapping()
        {
            this.DisplayName = SensorGroupResources.StrGlobalGroupName;
        }
    }
}
