/*
 * Provides shared editing metadata for actions derived from ActionWmi, grouping the host and
 * credential under one connection heading.
 */
namespace Cysaren.ServerSentinel.Actions
{
    using Jam.Validation;
    using Jam.Net;

    public abstract class ActionWmiMetadata<TAction> : ActionMetadata<TAction> where TAction : ActionWmi
    {
        protected ActionWmiMetadata(TAction pAction) : base(pAction)
        {
            // The host must be non-empty and pass the hostname validator. Both failures have Error
            // severity, and only the empty check carries its own localized message.
            Group(ActionWmiResources.Group_Connection, x => { x.Property(y => y.UncHost, y => {   (y as Metadata.IPropertyMetadata).AdditionalSettings = new Cysaren.ServerSentinel.Metadata.HostSettings();
                                                                                                                  y.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ActionWmiResources.Validation_Host_NotEmpty, Jam.Observables.ValidationSeverity.Error);
                                                                                                                  y.AddValidation(Validators.HostnameValidator, Jam.Observables.ValidationSeverity.Error); 
                                                                                              }); 
                                                              // Each time UncHost changes, the credential field is
                                                              // enabled only when Network.IsLocalHost returns
                                                              // false for the new host.
                                                              x.Property(y => y.Credential, y => {  OnPropertyChanged(z => z.UncHost, a => (y as Metadata.IPropertyMetadata).IsEnabled = !Network.IsLocalHost(a)); 
                                                      return; }); });
        }
    }
}
