/*
 * Maps localized resources onto the event-log-writing action: its display name, description and
 * icons for the type, plus display names and descriptions for the entry-type and host properties.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionWriteEventLogResourceMapping : ResourceMapping<ActionWriteEventLog>
    {
        public ActionWriteEventLogResourceMapping()
        {
            this.DisplayName = ActionWriteEventLogResources.Type_DisplayName;
            this.Description = ActionWriteEventLogResources.Type_Description;

            // Registers one icon for each of the 16, 32 and 48 pixel sizes.
            this.AddIcon(ActionWriteEventLogResources.Type_Icon_16x);
            this.AddIcon(ActionWriteEventLogResources.Type_Icon_32x);
            this.AddIcon(ActionWriteEventLogResources.Type_Icon_48x);

            // Member mappings use lambda selectors, so renaming the property updates these entries
            // without leaving string keys behind.
            this.Member(x => x.EventLogEntryType, cfg => {
                cfg.DisplayName = ActionWriteEventLogResources.Property_EventLogEntryType_DisplayName;
                cfg.Description = ActionWriteEventLogResources.Property_EventLogEntryType_Description;
            });

            this.Member(x => x.UncHost, cfg => {
                cfg.DisplayName = ActionWriteEventLogResources.Property_UncHost_DisplayName;
                cfg.Description = ActionWriteEventLogResources.Property_UncHost_Description;
            });
        }
    }
}
