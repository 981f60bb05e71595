/*
 * Configures the editing metadata for a switchable socket action inside a single socket-settings
 * group. The device is required. Power sockets 1 and 2 are disabled whenever the selected device
 * is a ClewareSwitchDevice, and the interrupt delay is validated against a lower bound of 0.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// Extends the default metadata for <see cref="ActionSwitchableSocket"/>.
    /// </summary>
    public class ActionSwitchableSocketMetadata : ActionMetadata<ActionSwitchableSocket>
    {
        /// <inheritdoc />
        public ActionSwitchableSocketMetadata(ActionSwitchableSocket pAction)
            : base(pAction)
        {
            this.Group(
                ActionSwitchableMultiSocketResources.Group_SocketSettings,
                (
                    (pMetaDataConfigurator) =>
                    {
                        // A null device is reported with Error severity, using the message from
                        // ActionSwitchableSocketResources.
                        pMetaDataConfigurator.Property(
                            (y) => y.Device,
                            (metaDataPropertyConfigurator) =>
                                metaDataPropertyConfigurator
                                    .AddValidation(
                                        (x) => x != null,
                                        ActionSwitchableSocketResources.Validation_Device_NotNull,
                                        ValidationSeverity.Error));

                        pMetaDataConfigurator.Property(
                            (y) => y.PowerSocket2,
                            (metadataPropertyConfigurator) =>
                                {
                                    // Reacts to changes of Device: for a ClewareSwitchDevice,
                                    // socket 2 is disabled, and for any other device, null
                                    // included, it is enabled.
                                    metadataPropertyConfigurator.OnPropertyChanged(
                                        (obj) => obj.Device,
                                        (device) => metadataPropertyConfigurator.IsEnabled = !(device is ClewareSwitchDevice));
                                });
                        pMetaDataConfigurator.Property(
                            (y) => y.PowerSocket1,
                            (metadataPropertyConfigurator) =>
                                {
                                    // Applies the same rule to socket 1, so with a
                                    // ClewareSwitchDevice only socket 0 stays enabled.
                                    metadataPropertyConfigurator.OnPropertyChanged(
                                        (obj) => obj.Device,
                                        (device) => metadataPropertyConfigurator.IsEnabled = !(device is ClewareSwitchDevice));
                                });
                        // Socket 0 is registered with no extra rules, so its enabled state never
                        // depends on the device.
                        pMetaDataConfigurator.Property(
                            (y) => y.PowerSocket0);

                        // MinMaxValidator gets 0 as the lower bound and null for the upper one, so
                        // a negative delay such as -1 is flagged with Error severity.
                        pMetaDataConfigurator.Property(
                            (y) => y.InterruptDelay,
                            (metaDataPropertyConfigurator) =>
                                    metaDataPropertyConfigurator
                                        .AddValidation(
                                            new MinMaxValidator(0, null),
                                            ValidationSeverity.Error));
                    }));
        }
    }
}
