/*
 * Declares the editable settings of a WMI query sensor in one management group: host, credential,
 * management path and query. The host, path and query each carry a validator with CannotExecute
 * severity, and the credential field follows the locality of the host.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiSensorMetadata : SensorMetadata<WmiSensor>
    {
        public WmiSensorMetadata(WmiSensor pSensor)
            : base(pSensor) {
            this.Group(WmiSensorResources.Group_ManagementSettings, m =>
                {
                    m.Property(x => x.UncHost, p =>
                        {
                            p.AdditionalSettings = new HostSettings();
                            p.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.CannotExecute);
                        });

                    m.Property(x => x.Credential, p =>
                        {
                            // The credential is disabled whenever the new UncHost value is judged
                            // local, the same rule the process sensor uses.
                            OnPropertyChanged(z => z.UncHost, s => p.IsEnabled = !Jam.Net.Network.IsLocalHost(s, true));
                        });

                    // ManagementPath and Query are only checked for being non-empty; their content
                    // is not validated here.
                    m.Property(x => x.ManagementPath,
                               p => { p.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ValidationSeverity.CannotExecute); });

                    m.Property(x => x.Query, p =>
                        {
                            p.AdditionalSettings = new TextSettings { Size = TextSize.Small };
                            p.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ValidationSeverity.CannotExecute);
                        });
                });
        }
    }
}
