// Stand-in for the maker's framework, Jam.Diagnostics.Logging.WindowsEventLog.EventLogEntryBase<TData>:
// one record of a Windows event log, in a form the XmlSerializer can write and read.
using System;
using System.Diagnostics.Eventing.Reader;

namespace Jam.Diagnostics.Logging.WindowsEventLog
{
	/// <summary>
	/// An entry of a Windows event log; <typeparamref name="TData"/> is what a derived class reads
	/// from the record in addition (see <see cref="ReadData"/>).
	/// </summary>
	[Serializable]
	public abstract class EventLogEntryBase<TData>
	{
		/// <summary>The number of the record in its log.</summary>
		public long? RecordId { get; set; }

		/// <summary>The event id.</summary>
		public int Id { get; set; }

		/// <summary>When the event was written.</summary>
		public DateTime? TimeCreated { get; set; }

		/// <summary>The text of the event.</summary>
		public string Message { get; set; }

		/// <summary>The computer the event happened on.</summary>
		public string MachineName { get; set; }

		/// <summary>The program (provider) that wrote the event.</summary>
		public string Source { get; set; }

		/// <summary>The level of the event.</summary>
		public EventLogLevel Level { get; set; }

		/// <summary>The derived class's data of the event.</summary>
		public TData Data { get; set; }

		/// <summary>
		/// Fills the entry from <paramref name="pRecord"/>.
		/// </summary>
		protected internal virtual void ReadFrom(EventRecord pRecord)
		{
			RecordId = pRecord.RecordId;
			Id = pRecord.Id;
			TimeCreated = pRecord.TimeCreated;
			MachineName = pRecord.MachineName;
			Source = pRecord.ProviderName;
			Level = (EventLogLevel)(pRecord.Level ?? 0);
			try
			{
				Message = pRecord.FormatDescription();
			}
			catch (EventLogException)
			{
				// The provider's message file is missing: the message stays empty.
			}
			Data = ReadData(pRecord);
		}

		/// <summary>
		/// Reads the derived class's data from <paramref name="pRecord"/>; here none.
		/// </summary>
		protected virtual TData ReadData(EventRecord pRecord)
		{
			return default(TData);
		}
	}
}
