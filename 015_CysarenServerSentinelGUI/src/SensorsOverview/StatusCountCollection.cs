/*
 * Keeps one sensor count for each of three statuses (OK, warning and error) and tells bound
 * listeners when a count changes. Code can read or set a count through the indexer. Setting a
 * count or calling Clear raises CollectionChanged. Other ways of changing the set of entries
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cysaren.DataModel.Sensors;


namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
	public sealed class StatusCountCollection : ICollection<StatusCount>, INotifyCollectionChanged
	{
		public int Count
		{
			get { return mCounts.Count; }
		}

		public int ErrorCount
		{
			get { return mCounts[Convert.ToInt32(SensorStatus.ERROR)].Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public int OkCount
		{
			get { return mCounts[Convert.ToInt32(SensorStatus.OK)].Count; }
		}

		public int WarningCount
		{
			get { return mCounts[Convert.ToInt32(SensorStatus.WARNING)].Count; }
		}

		/// <summary>
		/// A status finds its entry by its numeric enum value as the position, so OK, WARNING and
		/// ERROR must be 0, 1 and 2 to match the order in mCounts.
		/// </summary>
		public int this[SensorStatus pStatus]
		{
			get { return mCounts[Convert.ToInt32(pStatus)].Count; }
			set
			{
				int     lIndex         = Convert.ToInt32(pStatus);
				var     lPreviousValue = mCounts[lIndex];


				// Setting the same count again raises no event.
				if(lPreviousValue.Count == value)
					return;

				var     lNewValue      = new StatusCount(pStatus, value);


				// For example, setting WARNING from 2 to 5 stores a new StatusCount at position 1,
				// then raises Replace with the new and old entries at index 1.
				mCounts[lIndex] = lNewValue;
				CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, lNewValue, lPreviousValue, lIndex));
			}
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;
		
		public void Add(StatusCount pItem)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// All three entries are rebuilt with a count of zero, so Count stays three, and listeners
		/// get a single Reset.
		/// </summary>
		public void Clear()
		{
			mCounts[0]  = new StatusCount(SensorStatus.OK,      0);
			mCounts[1]  = new StatusCount(SensorStatus.WARNING, 0);
			mCounts[2]  = new StatusCount(SensorStatus.ERROR,   0);

			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public bool Contains(StatusCount pItem)
		{
			throw new NotSupportedException();
		}

		public void CopyTo(StatusCount[] pArray, int pArrayIndex)
		{
			mCounts.CopyTo(pArray, pArrayIndex);
		}

		public IEnumerator<StatusCount> GetEnumerator()
		{
			return mCounts.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		public bool Remove(StatusCount pItem)
		{
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// The entries start in the same order that Clear rebuilds them in.
		/// </summary>
		private readonly ObservableCollection<StatusCount>  mCounts = new ObservableCollection<StatusCount>
		                                                             {
		                                                                new StatusCount(SensorStatus.OK,      0),
		                                                                new StatusCount(SensorStatus.WARNING, 0),
		                                                                new StatusCount(SensorStatus.ERROR,   0),
		                                                             };
	}
}
