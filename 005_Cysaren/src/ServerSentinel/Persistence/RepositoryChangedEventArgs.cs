/*
 * Carries a repository change: the action taken and the items it affected. Both are fixed at
 * construction because their setters are private, and Items keeps a reference to the sequence
 * passed in. The second generic class adds the repository that raised the change, held in a
 * readonly field.
 */
using System;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Persistence
{
	public class RepositoryChangedEventArgs<T> : EventArgs
	{
		private RepositoryChangedAction _action;
		public RepositoryChangedAction Action
		{
			get
			{
				return _action;
			}
			private set
			{
				_action = value;
			}
		}
		
		private IEnumerable<T> _items;
		public IEnumerable<T> Items
		{
			get
			{
				return _items;
			}
			private set
			{
				_items = value;
			}
		}

		public RepositoryChangedEventArgs(RepositoryChangedAction pAction, IEnumerable<T> pItems)
		{
			Action = pAction;

			Items = pItems;
		}
	}

	public class RepositoryChangedEventArgs<TRepository, TItem> : RepositoryChangedEventArgs<TItem>
	{
		private readonly TRepository _repository;
		public TRepository Repository
		{
			get
			{
				return _repository;
			}
		}

		public RepositoryChangedEventArgs(TRepository pRepository, RepositoryChangedAction pAction, IEnumerable<TItem> pItems) : base(pAction, pItems)
		{
			_repository = pRepository;
		}
	}
}
