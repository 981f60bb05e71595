/*
 * Sensor group repository whose Delete consults two callbacks. One returns a DeleteGroupOperation
 * for the group's content. The other receives a sensor and a set of sensors and returns a bool.
 */
using System;
using System.Collections.Generic;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    /// MoveContent is 0 and Cancel is the last member.
    /// </summary>
    public enum DeleteGroupOperation
    {
        MoveContent,
        DeleteContent,
        Cancel
    }

    public interface IGroupRepository : IRepository<SensorGroup>, IRepositoryChanged<GroupRepositoryChangedEventArgs>
    {
        void Delete(SensorGroup pGroup, Func<SensorGroup, DeleteGroupOperation> pContentCallback, Func<Sensor, IEnumerable<Sensor>, bool> pDependencyCallback);
        void Initialize();
    }
}
