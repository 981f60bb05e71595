/*
 * Builds the editing metadata for a WmiCpuSensor and puts UncHost and Credential in a
 * management-settings group. UncHost gets host settings and a hostname check at error severity.
 * Credential is enabled only when UncHost is not the local host, and this is checked again on each
 * UncHost change.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.Net;
    using Cysaren.ServerSentinel.Metadata;

    public class WmiCpuSensorMetadata
        : SensorMetadata<WmiCpuSensor>
    {
        public WmiCpuSensorMetadata(WmiCpuSensor pSensor)
            : base(pSensor)
        {
            this.Group(WmiCpuSensorResources.Group_ManagementSettings, add =>
            {
                add.Property(y => y.UncHost, x =>
                {
                    x.AdditionalSettings = new HostSettings();
                    x.AddValidation(Jam.Validation.Validators.HostnameValidatorWithEmptyCheck, Jam.Observables.ValidationSeverity.Error);
                });

                add.Property(y => y.Credential, x =>
                {
                    // The handler is registered inside Credential's configuration so that the
                    // lambda captures x and can toggle it later.
                    this.OnPropertyChanged(z => z.UncHost, value =>
                    {
                        x.IsEnabled = !Network.IsLocalHost(value, true);
                    });
                });
            });
        }
    }
}
