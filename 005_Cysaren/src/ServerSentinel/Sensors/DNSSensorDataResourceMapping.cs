/*
 * Gives DNSSensorData a localized display name and description, and labels its ConnectionOk,
 * DnsResponseCode and Records members. The strings come from DNSSensorDataResources. Each Member
 * call takes a lambda that selects the property, plus a callback that sets that property's name
 * and description.
 */
using Jam.Utils;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DNSSensorDataResourceMapping : ResourceMapping<DNSSensorData>
    {
        public DNSSensorDataResourceMapping()
        {
            // These are labels for the type as a whole, while the Member calls below set the same
            // pair of labels for each property.
            DisplayName = DNSSensorDataResources.DNSResult;
            Description = DNSSensorDataResources.DNSResult_Description;

            Member(i => i.ConnectionOk, member =>
            {
                member.DisplayName = DNSSensorDataResources.ConnectionOk;
                member.Description = DNSSensorDataResources.ConnectionOk_Description;
            });

            Member(i => i.DnsResponseCode, member => {
                member.DisplayName = DNSSensorDataResources.DnsResponseCode;
                member.Description = DNSSensorDataResources.DnsResponseCode_Description;
            });

            Member(i => i.Records, member =>
            {
                member.DisplayName = DNSSensorDataResources.Records;
                member.Description = DNSSensorDataResources.Records_Description;
            });
        }
    }
}
