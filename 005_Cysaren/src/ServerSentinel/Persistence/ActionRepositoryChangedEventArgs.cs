using System.Collections.Generic;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the action repository.
	/// </summary>
	public class ActionRepositoryChangedEventArgs : RepositoryChangedEventArgs<IActionRepository, Action>
	{
		public ActionRepositoryChangedEventArgs(IActionRepository pRepository, RepositoryChangedAction pAction, IEnumerable<Action> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
