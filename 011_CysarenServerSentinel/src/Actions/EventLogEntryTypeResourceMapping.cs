/*
 * Gives each of the five EventLogEntryType values a localized display name, so the enum can be
 * shown by name in the editor; only display names are set, with no descriptions.
 */
using System.Diagnostics;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
    public class EventLogEntryTypeResourceMapping : ResourceMapping<EventLogEntryType>
    {
        public EventLogEntryTypeResourceMapping()
        {
            // Each enum value is mapped separately, so any new enum value needs its own entry here
            // to get a display name.
            this.Member(EventLogEntryType.Error, cfg => {
                cfg.DisplayName = EventLogEntryTypeResources.Error_DisplayName;
            });
            this.Member(EventLogEntryType.FailureAudit, cfg => {
                cfg.DisplayName = EventLogEntryTypeResources.FailureAudit_DisplayName;
            });
            this.Member(EventLogEntryType.Information, cfg => {
                cfg.DisplayName = EventLogEntryTypeResources.Information_DisplayName;
            });
            this.Member(EventLogEntryType.SuccessAudit, cfg => {
                cfg.DisplayName = EventLogEntryTypeResources.SuccessAudit_DisplayName;
            });
            this.Member(EventLogEntryType.Warning, cfg => {
                cfg.DisplayName = EventLogEntryTypeResources.Warning_DisplayName;
            });
        }
    }
}
