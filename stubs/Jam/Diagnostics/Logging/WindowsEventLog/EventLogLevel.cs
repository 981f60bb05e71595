// Stand-in for the maker's framework, Jam.Diagnostics.Logging.WindowsEventLog.EventLogLevel: the
// standard levels of a Windows event record.

namespace Jam.Diagnostics.Logging.WindowsEventLog
{
	/// <summary>
	/// The level of an event log entry.
	/// </summary>
	public enum EventLogLevel
	{
		LogAlways = 0,
		Critical = 1,
		Error = 2,
		Warning = 3,
		Informational = 4,
		Verbose = 5
	}
}
