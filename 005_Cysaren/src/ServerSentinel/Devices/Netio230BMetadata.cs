/*
 * Sets up the editor for a Netio230B. The host, port, credential and connection mode are placed in
 * one connection-settings group, and the first three get validation rules.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using System;
using Jam.Validation;
using Jam.Validation;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Metadata of Netio230B
    /// </summary>
    public class Netio230BMetadata : DeviceMetadata<Netio230B>
    {
        /// <summary>
        /// Create Metadata Netio230BMetadata
        /// </summary>
        /// <param name="pEditObject">Object to edit</param>
        public Netio230BMetadata(Netio230B pEditObject) : base(pEditObject)
        {
            // All four properties sit under the Group_ConnectionSettings heading, in the order
            // they are added here.
            Group(Netio230BResources.Group_ConnectionSettings, config =>
            {
                config.Property(edit => edit.Host, property =>
                {
                    property.AdditionalSettings = new HostSettings();
                    // The host gets HostSettings as extra settings and the hostname validator that
                    // also checks for empty input.
                    property.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });
                config.Property(edit => edit.Port, property =>
                {
                    property.AddValidation(Validators.PortValidator);
                });
                config.Property(edit => edit.Credential, property =>
                {
                    // A null credential fails with the Validation_Credential_NotNull message,
                    // which matches the not-nullable credential column in Netio230BMapping.
                    property.AddValidation(i => i != null, Netio230BResources.Validation_Credential_NotNull);
                });
                // The connection mode gets no configurator, so it has no validation or extra
                // settings.
                config.Property(edit => edit.ConnectionMode, null);
            });
        }
    }
}
