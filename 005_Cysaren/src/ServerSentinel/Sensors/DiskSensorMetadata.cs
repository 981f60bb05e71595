/*
 * Lays out a DiskSensor's settings in two groups: host data, with the host and its credential, and
 * location data, with the path.
 */
using Jam.Validation;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DiskSensorMetadata : SensorMetadata<DiskSensor>
    {
        public DiskSensorMetadata(DiskSensor pSensor) : base(pSensor)
        {
            Group(DiskSensorResources.Host_Data, host =>
            {
                host.Property(i => i.Host, i => {
                    // This HostSettings leaves AllowIpAddressesOnly unset and is paired with a
                    // hostname validator, unlike the DNS sensor's IP-only server field.
                    i.AdditionalSettings = new HostSettings();
                    i.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });

                host.Property(i => i.Credential, null);
            });

            Group(DiskSensorResources.Location_Data, location =>
            {
                location.Property(i => i.Path, null);
            });
        }
    }
}
