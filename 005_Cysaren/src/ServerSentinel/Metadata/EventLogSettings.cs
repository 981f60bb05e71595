/*
 * Text settings subtype for event log properties, with no added members.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class EventLogSettings : TextSettings
    {
    }
}
