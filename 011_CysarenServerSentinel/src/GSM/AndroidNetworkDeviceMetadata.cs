/*
 * Sets up the AndroidNetworkDevice editor: the constructor puts Host, Port and Credit in one group
 * titled "Application Settings". Host gets host-specific settings and a hostname validator, Port
 * gets a port validator, both at Error severity, and Credit is marked as a currency number.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Jam.Observables;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;


namespace Cysaren.ServerSentinel.GSM
{
    [SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
    public class AndroidNetworkDeviceMetadata : DeviceMetadata<AndroidNetworkDevice>
    {
        #region Methods

        public AndroidNetworkDeviceMetadata(AndroidNetworkDevice pEditObject)
            : base(pEditObject)
        {
            Group("Application Settings", g =>
            {
                g.Property(y => y.Host, d =>
                {
                    d.AdditionalSettings = new HostSettings();
                    d.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
                });
                g.Property(y => y.Port, d => d.AddValidation(Validators.PortValidator, ValidationSeverity.Error));
                // Credit gets display settings only and no validator.
                g.Property(y => y.Credit, d => d.AdditionalSettings = new NumericSettings { IsCurrency = true });
            });
        }

        #endregion
    }
}
