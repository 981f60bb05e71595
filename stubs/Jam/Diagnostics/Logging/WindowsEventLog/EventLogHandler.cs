// Stand-in for the maker's framework, Jam.Diagnostics.Logging.WindowsEventLog.EventLogHandler<T, TData>:
// reads a Windows event log newest first (EventLogReader) and watches it for new records (EventLogWatcher).
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using Jam.Forms;

namespace Jam.Diagnostics.Logging.WindowsEventLog
{
	/// <summary>
	/// The loaded entries of an event log, newest first.
	/// </summary>
	public sealed class EventLogHandler<T, TData> : IDisposable where T : EventLogEntryBase<TData>, new()
	{
		private readonly EventLogQuery mQuery;
		private readonly string mLogName;
		private readonly object mLock = new object();
		private EventLogReader mReader;
		private EventLogWatcher mWatcher;

		/// <summary>
		/// A handler of the log <paramref name="pLogName"/>, reading the records <paramref name="pQuery"/> selects.
		/// </summary>
		public EventLogHandler(EventLogQuery pQuery, string pLogName)
		{
			mQuery = pQuery;
			mQuery.ReverseDirection = true;
			mLogName = pLogName;
			Entries = new List<T>();
		}

		#region Events

		/// <summary>Entries were loaded (read or written to the log).</summary>
		public event EventHandler<EventArgs<List<T>>> EntriesAdded;

		/// <summary>Entries were dropped.</summary>
		public event EventHandler<EventArgs<List<T>>> EntriesRemoved;

		/// <summary>The number of entries changed.</summary>
		public event EventHandler<EventArgs<int>> EntriesCountChanged;

		/// <summary>The details (messages) of a batch of read entries are loaded.</summary>
		public event EventHandler<EventArgs<List<T>>> LoadingDetailsCompleted;

		#endregion

		/// <summary>
		/// The loaded entries, newest first.
		/// </summary>
		public List<T> Entries { get; private set; }

		#region Reading

		/// <summary>
		/// Reads up to <paramref name="pCount"/> further (older) records.
		/// </summary>
		public void ReadNextEventLogEntries(int pCount)
		{
			var lAdded = new List<T>();
			lock (mLock)
			{
				if (mReader == null)
					mReader = new EventLogReader(mQuery);
				while (pCount < 0 || lAdded.Count < pCount)
				{
					using (EventRecord lRecord = mReader.ReadEvent())
					{
						if (lRecord == null)
							break;
						lAdded.Add(CreateEntry(lRecord));
					}
				}
				Entries.AddRange(lAdded);
			}
			if (lAdded.Count > 0)
			{
				Raise(EntriesAdded, lAdded);
				RaiseCount();
			}
			Raise(LoadingDetailsCompleted, lAdded);
		}

		/// <summary>
		/// Drops the loaded entries and reads from the newest record again.
		/// </summary>
		public void ResetEventLogReader()
		{
			List<T> lRemoved;
			lock (mLock)
			{
				if (mReader != null)
					mReader.Dispose();
				mReader = null;
				lRemoved = new List<T>(Entries);
				Entries.Clear();
			}
			if (lRemoved.Count > 0)
			{
				Raise(EntriesRemoved, lRemoved);
				RaiseCount();
			}
		}

		/// <summary>
		/// Keeps only the newest <paramref name="pCount"/> entries.
		/// </summary>
		public void ClearToCount(int pCount)
		{
			List<T> lRemoved;
			lock (mLock)
			{
				if (Entries.Count <= pCount)
					return;
				lRemoved = Entries.GetRange(pCount, Entries.Count - pCount);
				Entries.RemoveRange(pCount, Entries.Count - pCount);
			}
			Raise(EntriesRemoved, lRemoved);
			RaiseCount();
		}

		/// <summary>
		/// Clears the event log itself and drops the loaded entries.
		/// </summary>
		public void ClearLog()
		{
			EventLogSession.GlobalSession.ClearLog(mLogName);
			ResetEventLogReader();
		}

		#endregion

		#region Watching

		/// <summary>
		/// Adds the records written to the log from now on (at the front of <see cref="Entries"/>).
		/// </summary>
		public void StartWatcher()
		{
			lock (mLock)
			{
				if (mWatcher == null)
				{
					mWatcher = new EventLogWatcher(new EventLogQuery(mLogName, PathType.LogName));
					mWatcher.EventRecordWritten += OnEventRecordWritten;
				}
				mWatcher.Enabled = true;
			}
		}

		/// <summary>
		/// Stops adding new records.
		/// </summary>
		public void StopWatcher()
		{
			lock (mLock)
			{
				if (mWatcher != null)
					mWatcher.Enabled = false;
			}
		}

		private void OnEventRecordWritten(object pSender, EventRecordWrittenEventArgs pArgs)
		{
			if (pArgs.EventRecord == null)
				return;
			T lEntry;
			using (EventRecord lRecord = pArgs.EventRecord)
				lEntry = CreateEntry(lRecord);
			lock (mLock)
				Entries.Insert(0, lEntry);
			Raise(EntriesAdded, new List<T> { lEntry });
			RaiseCount();
		}

		#endregion

		private static T CreateEntry(EventRecord pRecord)
		{
			var lEntry = new T();
			lEntry.ReadFrom(pRecord);
			return lEntry;
		}

		private void Raise(EventHandler<EventArgs<List<T>>> pHandler, List<T> pEntries)
		{
			if (pHandler != null)
				pHandler(this, new EventArgs<List<T>>(pEntries));
		}

		private void RaiseCount()
		{
			EventHandler<EventArgs<int>> lHandler = EntriesCountChanged;
			if (lHandler != null)
				lHandler(this, new EventArgs<int>(Entries.Count));
		}

		/// <summary>
		/// Stops watching and closes the reader.
		/// </summary>
		public void Dispose()
		{
			lock (mLock)
			{
				if (mWatcher != null)
				{
					mWatcher.Enabled = false;
					mWatcher.Dispose();
					mWatcher = null;
				}
				if (mReader != null)
				{
					mReader.Dispose();
					mReader = null;
				}
			}
		}
	}
}
