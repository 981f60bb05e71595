// Stand-in for the maker's framework, Jam.Diagnostics.SimpleWindowsEventLog.WindowsEventLog.

namespace Jam.Diagnostics.SimpleWindowsEventLog
{
	/// <summary>
	/// The Windows event log the program writes to.
	/// </summary>
	public static class WindowsEventLog
	{
		/// <summary>
		/// The name of that log; default: Application.
		/// </summary>
		public static string Log { get; set; } = "Application";
	}
}
