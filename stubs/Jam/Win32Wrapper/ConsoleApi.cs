// Stand-in for the maker's framework, Jam.Win32Wrapper.ConsoleApi. On Windows it calls kernel32;
// elsewhere the process's terminal is its console: Ctrl+C arrives as Console.CancelKeyPress and the
// end of the process that no Ctrl+C began as AppDomain.ProcessExit (reported as CTRL_CLOSE).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// The console of the process.
	/// </summary>
	public static class ConsoleApi
	{
		private delegate bool HandlerRoutine(ConsoleCtrlEvent pEvent);

		private static readonly Dictionary<Func<ConsoleCtrlEvent, bool>, HandlerRoutine> cWindowsHandlers = new Dictionary<Func<ConsoleCtrlEvent, bool>, HandlerRoutine>();
		private static readonly Dictionary<Func<ConsoleCtrlEvent, bool>, Tuple<ConsoleCancelEventHandler, EventHandler>> cHandlers =
			new Dictionary<Func<ConsoleCtrlEvent, bool>, Tuple<ConsoleCancelEventHandler, EventHandler>>();

		private static bool IsWindows
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		/// <summary>
		/// Gives the process a console; true when it has one afterwards.
		/// </summary>
		public static bool AllocConsole()
		{
			if (IsWindows)
				return NativeAllocConsole() || Marshal.GetLastWin32Error() == 5; // ERROR_ACCESS_DENIED: it has one already
			return true;
		}

		/// <summary>
		/// Adds (<paramref name="pAdd"/> true) or removes <paramref name="pHandler"/> as handler of the console
		/// signals. A handler returns true when it has handled the signal; otherwise the process ends.
		/// </summary>
		public static bool SetConsoleCtrlHandler(Func<ConsoleCtrlEvent, bool> pHandler, bool pAdd)
		{
			lock (cHandlers)
			{
				if (IsWindows)
				{
					HandlerRoutine lRoutine;
					if (pAdd)
					{
						lRoutine = e => pHandler(e);
						cWindowsHandlers[pHandler] = lRoutine;
						return NativeSetConsoleCtrlHandler(lRoutine, true);
					}
					if (!cWindowsHandlers.TryGetValue(pHandler, out lRoutine))
						return false;
					cWindowsHandlers.Remove(pHandler);
					return NativeSetConsoleCtrlHandler(lRoutine, false);
				}

				Tuple<ConsoleCancelEventHandler, EventHandler> lHandlers;
				if (pAdd)
				{
					// One event per termination: an end that Ctrl+C began (the handler did not keep the process; the
					// process may end while the handler still runs) is not reported again as CTRL_CLOSE.
					bool lEndReported = false;
					ConsoleCancelEventHandler lCancel = (s, e) =>
					{
						lEndReported = true;
						e.Cancel = pHandler(e.SpecialKey == ConsoleSpecialKey.ControlBreak ? ConsoleCtrlEvent.CTRL_BREAK : ConsoleCtrlEvent.CTRL_C);
						lEndReported = !e.Cancel;
					};
					EventHandler lExit = (s, e) => { if (!lEndReported) pHandler(ConsoleCtrlEvent.CTRL_CLOSE); };
					Console.CancelKeyPress += lCancel;
					AppDomain.CurrentDomain.ProcessExit += lExit;
					cHandlers[pHandler] = Tuple.Create(lCancel, lExit);
					return true;
				}
				if (!cHandlers.TryGetValue(pHandler, out lHandlers))
					return false;
				Console.CancelKeyPress -= lHandlers.Item1;
				AppDomain.CurrentDomain.ProcessExit -= lHandlers.Item2;
				cHandlers.Remove(pHandler);
				return true;
			}
		}

		[DllImport("kernel32.dll", EntryPoint = "AllocConsole", SetLastError = true)]
		private static extern bool NativeAllocConsole();

		[DllImport("kernel32.dll", EntryPoint = "SetConsoleCtrlHandler", SetLastError = true)]
		private static extern bool NativeSetConsoleCtrlHandler(HandlerRoutine pHandler, bool pAdd);
	}
}
