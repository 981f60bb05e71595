/*
 * Gives DiskSensor its localized display name and description, adds three icon resources and
 * labels the Host and Path members.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DiskSensorResourceMapping : ResourceMapping<DiskSensor>
    {
        public DiskSensorResourceMapping()
        {
            DisplayName = DiskSensorResources.resMapping_DisplayName;
            Description = DiskSensorResources.resMapping_Description;

            // The three icons are added in order of the 16, 32 and 64 suffixes in their resource
            // names.
            AddIcon(DiskSensorResources.DiskResMappingIcon16);
            AddIcon(DiskSensorResources.DiskResMappingIcon32);
            AddIcon(DiskSensorResources.DiskResMappingIcon64);

            // Only Host and Path are labeled here, and Credential, which DiskSensorMetadata shows
            // for editing, has no entry in this mapping.
            Member(i => i.Host, member => {
                member.DisplayName = DiskSensorResources.host_DisplayName;
                member.Description = DiskSensorResources.host_Description;
            });

            Member(i => i.Path, member => {
                member.DisplayName = DiskSensorResources.path_DisplayName;
                member.Description = DiskSensorResources.path_Description;
            });
        }
    }
}
