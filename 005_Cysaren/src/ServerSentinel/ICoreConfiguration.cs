/*
 * Exposes the selected persistence provider and the sensor repository as read-only properties.
 */
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel
{
    public interface ICoreConfiguration
    {
        PersistenceProvider PersistenceProvider { get; }
        ISensorRepository SensorRepository { get; }
    }
}
