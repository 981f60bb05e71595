using System;
using System.Collections.Generic;
using Cysaren.ServerSentinel.Events;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Common root of all repositories: announces every change of the store through the
	/// <see cref="Changed"/> event and, when one was given, through an <see cref="Event{TEventArgs}"/>.
	/// The derived class decides which event arguments describe a change.
	/// </summary>
	public abstract class AbstractRepository<TItem, TEventArgs> : IRepositoryChanged<TEventArgs> where TEventArgs : EventArgs
	{
		private readonly Event<TEventArgs> _changedEvent;

		/// <summary>
		/// Occurs when the repository has changed.
		/// </summary>
		public event EventHandler<TEventArgs> Changed;

		/// <summary>
		/// Create the repository.
		/// </summary>
		/// <param name="pChangedEvent">An optional <see cref="Event{TEventArgs}"/> that is published with every change as well.</param>
		protected AbstractRepository(Event<TEventArgs> pChangedEvent)
		{
			_changedEvent = pChangedEvent;
		}

		/// <summary>
		/// Creates the event arguments that describe a change of the given items.
		/// </summary>
		/// <param name="pAction">The kind of change.</param>
		/// <param name="pItems">The items affected by the change.</param>
		protected abstract TEventArgs CreateEventArguments(RepositoryChangedAction pAction, IEnumerable<TItem> pItems);

		/// <summary>
		/// Announces a change of the given items to the <see cref="Changed"/> handlers and to the
		/// event given at construction.
		/// </summary>
		/// <param name="pAction">The kind of change.</param>
		/// <param name="pItems">The items affected by the change.</param>
		protected void RaiseChanged(RepositoryChangedAction pAction, IEnumerable<TItem> pItems)
		{
			var lHandler = Changed;

			// Nobody listens: no event arguments are built.
			if (lHandler == null && _changedEvent == null)
				return;

			var lEventArgs = CreateEventArguments(pAction, pItems);

			if (lHandler != null)
				lHandler(this, lEventArgs);

			if (_changedEvent != null)
				_changedEvent.Publish(lEventArgs);
		}
	}
}
