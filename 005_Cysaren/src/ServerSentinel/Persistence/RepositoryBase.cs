using Cysaren.ServerSentinel.Events;
using Cysaren.ServerSentinel.Extensions;

namespace Cysaren.ServerSentinel.Persistence
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using NHibernate;

	/// <summary>
	/// Keeps items in memory keyed by their Guid, so each Guid can be held at most once. Every
	/// change to the store is announced through RaiseChanged.
	/// </summary>
	public abstract class RepositoryBase<TItem, TEventArgs> : AbstractRepository<TItem, TEventArgs>, IRepository<TItem>, IEnumerable<TItem> where TItem : IGuid where TEventArgs : EventArgs
	{
		private readonly IDictionary<Guid, TItem> _guidToObject = new Dictionary<Guid, TItem>();

		public IEnumerable<TItem> Items
		{
			get
			{
				return _guidToObject.Values;
			}
		}

		/// <summary>
		/// Gets an item with the specified guid.
		/// </summary>
		/// <param name="pGuid">The item <see cref="Guid"/></param>
		public TItem this[Guid pGuid]
		{
			get
			{
				// Throws KeyNotFoundException for an unknown Guid; use ContainsGuid to test first.
				return _guidToObject[pGuid];
			}
		}

		/// <summary>
		/// Create the database object
		/// </summary>
		/// <param name="pChangedEvent">An optional <see cref="Event{TEventArgs}"/> raised whenever the repository changes.</param>
		protected RepositoryBase(Event<TEventArgs> pChangedEvent = null) : base(pChangedEvent)
		{
		}

		/// <summary>
		/// Adds a new object to the repository.
		/// </summary>
		/// <param name="pObject">The object to add</param>
		public virtual void Add(TItem pObject)
		{
			AddInternal(pObject);
		}

		protected void AddInternal(TItem pObject)
		{
			// Dictionary.Add throws ArgumentException on a duplicate Guid, so no change is raised
			// for an item already held.
			_guidToObject.Add(pObject.Guid, pObject);
			RaiseChanged(RepositoryChangedAction.Add, new[] { pObject });
		}

		/// <summary>
		/// Determines whether the specified object is contained in the repository.
		/// </summary>
		/// <param name="pObject">The object to check</param>
		/// <returns><c>true</c> if the object is contained in the reposittory; otherwise, <c>false</c></returns>
		public bool Contains(TItem pObject)
		{
			return _guidToObject.ContainsKey(pObject.Guid);
		}

		/// <summary>
		/// Determines whether the an object with the specified guid is contained in the repository.
		/// </summary>
		/// <param name="pGuid">The object guid to check</param>
		/// <returns><c>true</c> if the object is contained in the reposittory; otherwise, <c>false</c></returns>
		public bool ContainsGuid(Guid pGuid)
		{
			return _guidToObject.ContainsKey(pGuid);
		}

		/// <summary>
		/// Deletes the specified object from the repository.
		/// </summary>
		/// <param name="pObject">The object to delete.</param>
		public virtual void Delete(TItem pObject)
		{
			DeleteInternal(pObject);
		}

		protected void DeleteInternal(TItem pObject)
		{
			// Removing a Guid that is not held does nothing, yet the Delete change below is still
			// raised.
			_guidToObject.Remove(pObject.Guid);
			RaiseChanged(RepositoryChangedAction.Delete, new[] { pObject });
		}

		protected void Initialize( IEnumerable<TItem> pObjects )
		{
			List<TItem> lIncommingSettings = pObjects.ToList();

			// A duplicate Guid, either within pObjects or against items already held, throws
			// partway through. The items before it stay added and no change is raised.
			lIncommingSettings.ForEach( i => _guidToObject.Add( i.Guid, i ) );

			// A single Add change carries the whole batch, even an empty one, rather than one
			// change per item.
			RaiseChanged( RepositoryChangedAction.Add, lIncommingSettings );
		}

		/// <summary>
		/// Merge source object into target object.
		/// </summary>
		/// <param name="pSourceObject">The source object.</param>
		/// <param name="pTargetObject">The target object.</param>
		public abstract void Merge(TItem pSourceObject, TItem pTargetObject);

		/// <summary>
		/// Updates the specified object in the repository.
		/// </summary>
		/// <param name="pObject">The object to update</param>
		public virtual void Update(TItem pObject)
		{
			UpdateInternal(pObject);
		}

		protected void UpdateInternal(TItem pObject)
		{
			// The indexer inserts when the Guid is absent, so Update never throws for an unknown
			// item, but the change is still reported as Update.
			_guidToObject[pObject.Guid] = pObject;
			RaiseChanged(RepositoryChangedAction.Update, new[] { pObject });
		}

		#region IEnumerable<TItem> Members
		/// <summary>
		/// Enumerates the live dictionary values, so changing the store during enumeration throws
		/// InvalidOperationException.
		/// </summary>
		public IEnumerator<TItem> GetEnumerator()
		{
			return _guidToObject.Values.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _guidToObject.Values.GetEnumerator();
		}
		#endregion
	}
}
