using System.Collections.Generic;
using Cysaren.ServerSentinel.Group;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the group repository.
	/// </summary>
	public class GroupRepositoryChangedEventArgs : RepositoryChangedEventArgs<IGroupRepository, SensorGroup>
	{
		public GroupRepositoryChangedEventArgs(IGroupRepository pRepository, RepositoryChangedAction pAction, IEnumerable<SensorGroup> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
