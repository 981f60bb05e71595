/*
 * Exposes one Register method that takes no arguments and returns nothing.
 */
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Notification
{
    public interface INotifyStatus
    {
        void Register();
    }
}
