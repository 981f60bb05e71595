/*
 * A subscription exposes its token; the generic form also returns an execute strategy of a
 * covariant type.
 */
namespace Cysaren.ServerSentinel.Events
{
    public interface IEventSubscription
    {
        SubscriptionToken SubscriptionToken { get; }
    }

    public interface IEventSubscription<out TExecuteStrategy> : IEventSubscription
    {
        TExecuteStrategy GetExecuteStrategy();
    }
}
