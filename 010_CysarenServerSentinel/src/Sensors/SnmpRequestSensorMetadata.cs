/*
 * Builds the editor metadata for an SNMP request sensor as two property groups, each property
 * given validation, editor settings or a list of choices. The primary group covers host, port,
 * community, protocol version and credential. The secondary group holds the OIDs. A version-change
 * handler ties the credential to the chosen version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.SNMP;
using Cysaren.ServerSentinel.SNMP.Enum;
using Cysaren.ServerSentinel.Validation;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class SnmpRequestSensorMetadata : SensorMetadata<SnmpRequestSensor>
    {
        /// <summary>
        /// A single instance, shared so the version handler can switch whether the credential
        /// property may be null.
        /// </summary>
        private readonly CredentialValidator credentialValidator;

        public SnmpRequestSensorMetadata(SnmpRequestSensor pSensor) : base(pSensor)
        {
            credentialValidator = new CredentialValidator();
            Group(SnmpRequestSensorResources.GroupTitlePrimary, m =>
            {
                m.Property(s => s.IP,
                    p =>
                    {
                        p.AdditionalSettings = new HostSettings();
                        p.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                    });

                m.Property(s => s.Port, p => p.AddValidation(Validators.PortValidator));

                m.Property(s => s.Community);

                m.Property(s => s.SnmpVersion, p => { p.ItemsSource = GetSnmpVersions(); });

                m.Property(s => s.Credential, p =>
                {
                    p.AdditionalSettings = new CredentialSettings
                    {
                        IsMandatory = true
                    };

                    p.AddValidation(credentialValidator);

                    // With Version3 the credential is enabled and must be set. With any other
                    // version it is disabled and a null credential passes validation.
                    OnPropertyChanged(s => s.SnmpVersion, ver =>
                    {
                        p.IsEnabled = SnmpProtocolVersion.Version3 == ver;
                        credentialValidator.IsNullValid = SnmpProtocolVersion.Version3 != ver;
                    });
                });
            });

            Group(SnmpRequestSensorResources.GroupTitleSecondary, m => m.Property(p => p.Oids,
                 pr2 => { pr2.AdditionalSettings = new SnmpSettings { EditorType = SnmpEditorType.RequestSensor }; }));
        }

        /// <summary>
        /// Pairs each enum value with its display name to fill the version choices.
        /// </summary>
        private static IEnumerable<DisplayNameValuePair<SnmpProtocolVersion>> GetSnmpVersions()
        {
            return Enum.GetValues(typeof (SnmpProtocolVersion))
                .Cast<SnmpProtocolVersion>()
                .Select(pVersion => new DisplayNameValuePair<SnmpProtocolVersion>(pVersion, pVersion.GetDisplayName()));
        }
    }
}
