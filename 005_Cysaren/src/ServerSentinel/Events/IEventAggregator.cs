/*
 * Hands out event objects by type; the new() constraint lets an implementation construct the event
 * itself.
 */
namespace Cysaren.ServerSentinel.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }
}
