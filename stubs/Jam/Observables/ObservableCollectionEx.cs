// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Jam.Observables
{
	/// <summary>
	/// An observable collection that adds several items with one change notification.
	/// </summary>
	public class ObservableCollectionEx<T> : ObservableCollection<T>
	{
		#region Construction

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public ObservableCollectionEx()
		{
		}

		/// <summary>
		/// Creates a collection holding <paramref name="pItems"/>.
		/// </summary>
		public ObservableCollectionEx(IEnumerable<T> pItems)
			: base(pItems)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds <paramref name="pItems"/> in order and then raises one Reset notification (none when nothing was added).
		/// </summary>
		public void AddRange(IEnumerable<T> pItems)
		{
			if (pItems == null)
				throw new ArgumentNullException(nameof(pItems));
			CheckReentrancy();
			bool lAdded = false;
			foreach (T lItem in pItems)
			{
				Items.Add(lItem);
				lAdded = true;
			}
			if (!lAdded)
				return;
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		#endregion
	}
}
