/*
 * Maps two DeviceBase properties, Description and Name, to localized text: each Member call
 * selects a property by lambda and, in its callback, sets that property's display name and
 * description from DeviceBaseResources entries.
 */
using System.Linq.Expressions;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Devices
{
    public class DeviceBaseResourceMapping : ResourceMapping<DeviceBase>
    {
        public DeviceBaseResourceMapping()
        {
            Member(t => t.Description, r =>
                                       {
                                           r.DisplayName = DeviceBaseResources.Description;
                                           r.Description = DeviceBaseResources.Description_Description;
                                       });
            Member(t => t.Name, r =>
            {
                r.DisplayName = DeviceBaseResources.Name;
                r.Description = DeviceBaseResources.Name_Description;
            });
        }
    }
}
