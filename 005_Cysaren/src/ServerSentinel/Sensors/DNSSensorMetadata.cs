/*
 * Describes the editable settings of a DNSSensor as one group titled by the DNS server resource.
 * The group holds server IPs, query type and query text, and the IP and text fields get
 * validators.
 */
using Jam.Validation;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Metadata;
using LumiSoft.Net.DNS;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DNSSensorMetadata : SensorMetadata<DNSSensor>
    {
        public DNSSensorMetadata(DNSSensor pSensor) : base(pSensor)
        {
            Group(DNSSensorResources.dnsservername, dnsServer =>
            {
                dnsServer.Property(i => i.ServerIps, i =>
                {
                    // Setting AllowIpAddressesOnly marks the server field as taking IP addresses
                    // rather than host names, in line with the multi-IP validator below.
                    i.AdditionalSettings = new HostSettings
                    {
                        AllowIpAddressesOnly = true
                    };
                    i.AddValidation(Validators.MultiIPAddressValidatorWithEmptyCheck);

                });

                // QueryType gets a null configuration callback, so no validator is attached to it
                // here.
                dnsServer.Property(i => i.QueryType, null);
                dnsServer.Property(i => i.QueryText, i =>
                {
                    i.AddValidation(Validators.StringIsNotNullOrEmptyValidator);
                });
            });
        }
    }
}
