/*
 * Sets up the editor metadata for an event-log-writing action in two groups: the target host under
 * connection settings, and the entry type and message template under log settings.
 */
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionWriteEventLogMetadata : ActionMetadata<ActionWriteEventLog>
    {
        public ActionWriteEventLogMetadata(ActionWriteEventLog pAction) : base(pAction)
        {
            this.Group(ActionWriteEventLogResources.Group_ConnectionSettings, metadata =>
            {
                metadata.Property(y => y.UncHost, prop => {
                    prop.AdditionalSettings = new HostSettings();
                    // Uses the shared hostname validator with its empty-value check, and reports
                    // failures as errors.
                    prop.AddValidation(Jam.Validation.Validators.HostnameValidatorWithEmptyCheck, Jam.Observables.ValidationSeverity.Error);
                });
            });

            this.Group(ActionWriteEventLogResources.Group_LogSettings, metadata => {
                // No configuration callback is given, so the entry type keeps the default editor
                // for its property type.
                metadata.Property(y => y.EventLogEntryType, null);
                metadata.Property(y => y.MessageTemplate, prop => {
                    // Marks the message as a template to be run through the template engine and
                    // gives it a large text editor.
                    prop.AdditionalSettings = new TextSettings() { UseTemplateEngine = true, Size = TextSize.Large };
                });
            });
        }
    }
}
