// Stand-in for the maker's framework, Jam.Win32Wrapper.ConsoleCtrlEvent.

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// The console signals a handler of <see cref="ConsoleApi.SetConsoleCtrlHandler"/> receives.
	/// </summary>
	public enum ConsoleCtrlEvent
	{
		CTRL_C = 0,
		CTRL_BREAK = 1,
		CTRL_CLOSE = 2,
		CTRL_LOGOFF = 5,
		CTRL_SHUTDOWN = 6
	}
}
