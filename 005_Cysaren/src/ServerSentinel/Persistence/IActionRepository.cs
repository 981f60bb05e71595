/*
 * Repository of Action objects with change events, lookup by long id and an Initialize call. It
 * also does reverse lookups that list the actions referencing a given credential or device.
 */
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Persistence
{
    public interface IActionRepository : IRepository<Action>, IRepositoryChanged<ActionRepositoryChangedEventArgs>, IReferencingObjectsProvider<Action, CredentialBase>, IReferencingObjectsProvider<Action, IDevice>
    {
        Action Get(long pId);
        void Initialize();
    }
}
