/*
 * Builds the editor metadata for the SNMP action as two groups. The connection group covers the
 * host, port, community, version and SNMPv3 credential. The OID group shows the OID list with the
 * action variant of the SNMP editor. Host and port carry error-level validators. The credential is
 * editable and must be non-null only while the selected version is 3. A single validator instance
 * is held in a field so that a version-change handler can retune it later.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.SNMP;
using Cysaren.ServerSentinel.SNMP.Enum;
using Cysaren.ServerSentinel.Validation;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionSnmpMetadata : ActionMetadata<ActionSnmp>
    {
        /// <summary>
        /// This field keeps the same validator object that is attached to the credential property,
        /// so the version handler changes the instance that actually runs validation.
        /// </summary>
        private readonly CredentialValidator _nullValidator;

        public ActionSnmpMetadata(ActionSnmp pAction)
            : base(pAction)
        {
            _nullValidator = new CredentialValidator();

            Group(ActionSnmpResources.Group_ConnectionSettings, AddConnectionsProperties);
            Group(ActionSnmpResources.Group_OidSettings, metadata => metadata
                .Property(x => x.Oids, oids => oids.AdditionalSettings = new SnmpSettings { EditorType = SnmpEditorType.Action }));
        }

        private void AddConnectionsProperties(IAddMetadata<ActionSnmp> pMetadata)
        {
            pMetadata.Property(x => x.IP, ip =>
            {
                ip.AdditionalSettings = new HostSettings();
                ip.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
            });
            pMetadata.Property(x => x.Port, port => port.AddValidation(Validators.PortValidator, ValidationSeverity.Error));
            pMetadata.Property(x => x.Community);
            pMetadata.Property(x => x.SnmpVersion);

            pMetadata.Property(x => x.Credential, AddCredentialProperty);
        }

        private void AddCredentialProperty(IPropertyMetadata<ActionSnmp, SnmpV3Credential> pCredential)
        {
            pCredential.AdditionalSettings = new CredentialSettings { IsMandatory = true };
            pCredential.AddValidation(_nullValidator, ValidationSeverity.Error);

            // When the version becomes Version3, the credential is enabled and IsNullValid is
            // false. For any other version, the credential is disabled and IsNullValid is true.
            OnPropertyChanged(x => x.SnmpVersion, x =>
            {
                pCredential.IsEnabled = x == SnmpProtocolVersion.Version3;
                _nullValidator.IsNullValid = x != SnmpProtocolVersion.Version3;
            });
        }
    }
}
