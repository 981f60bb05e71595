/*
 * Gives DNSSensor its localized display name, description and three icons. It also labels the
 * QueryText, QueryType and ServerIps members that DNSSensorMetadata groups for editing.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DNSSensorResourceMapping : ResourceMapping<DNSSensor>
    {
        public DNSSensorResourceMapping()
        {
            DisplayName = DNSSensorResources.resMapping_DisplayName;

            Description = DNSSensorResources.resMapping_Description;
            AddIcon(DNSSensorResources.DnsResMappingIcon16);
            AddIcon(DNSSensorResources.DnsResMappingIcon32);
            AddIcon(DNSSensorResources.DnsResMappingIcon64);

            Member(i => i.QueryText, member => {
                member.DisplayName = DNSSensorResources.QueryText;
                member.Description = DNSSensorResources.QueryText_Description;
            });

            Member(i => i.QueryType, member => {
                member.DisplayName = DNSSensorResources.QueryType;
                member.Description = DNSSensorResources.QueryType_Description;
            });

            Member(i => i.ServerIps, member =>
            {
                // ServerIps takes its labels from the Servers resource pair, whose name does not
                // match the property's name.
                member.DisplayName = DNSSensorResources.Servers;
                member.Description = DNSSensorResources.Servers_Description;
            });
        }
    }
}
