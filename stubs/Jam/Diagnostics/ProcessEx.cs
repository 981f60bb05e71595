// Stand-in for the maker's framework, Jam.Diagnostics.ProcessEx: a process whose redirected output
// and error streams are read in the background, so that a full pipe never blocks it.
using System;
using System.Diagnostics;

namespace Jam.Diagnostics
{
	/// <summary>
	/// A started process with buffered standard output and error.
	/// </summary>
	public sealed class ProcessEx : IDisposable
	{
		private readonly Process mProcess;

		private ProcessEx(Process pProcess, bool pRedirect)
		{
			mProcess = pProcess;
			StandardOutputEx = new ProcessStreamBuffer();
			StandardErrorEx = new ProcessStreamBuffer();
			if (pRedirect)
			{
				if (pProcess.StartInfo.RedirectStandardOutput)
					StandardOutputEx.StartReading(pProcess.StandardOutput);
				if (pProcess.StartInfo.RedirectStandardError)
					StandardErrorEx.StartReading(pProcess.StandardError);
			}
		}

		/// <summary>
		/// Starts the process <paramref name="pStartInfo"/> (UseShellExecute false, CreateNoWindow true);
		/// when <paramref name="pReadStreams"/> is true, its redirected streams are read into
		/// <see cref="StandardOutputEx"/> and <see cref="StandardErrorEx"/>.
		/// </summary>
		/// <exception cref="ArgumentException">The start info asks for the shell or a window.</exception>
		public static ProcessEx Start(ProcessStartInfo pStartInfo, bool pReadStreams)
		{
			if (pStartInfo.UseShellExecute || !pStartInfo.CreateNoWindow)
				throw new ArgumentException("ProcessEx needs UseShellExecute = false and CreateNoWindow = true.", nameof(pStartInfo));
			Process lProcess = Process.Start(pStartInfo);
			if (lProcess == null)
				throw new InvalidOperationException("The process " + pStartInfo.FileName + " was not started.");
			return new ProcessEx(lProcess, pReadStreams);
		}

		/// <summary>
		/// What the process wrote to its standard output.
		/// </summary>
		public ProcessStreamBuffer StandardOutputEx { get; private set; }

		/// <summary>
		/// What the process wrote to its standard error.
		/// </summary>
		public ProcessStreamBuffer StandardErrorEx { get; private set; }

		/// <summary>
		/// The exit code of the ended process.
		/// </summary>
		public int ExitCode
		{
			get { return mProcess.ExitCode; }
		}

		/// <summary>
		/// Waits up to <paramref name="pMilliseconds"/> for the process to end (and then for its streams to be read).
		/// </summary>
		/// <returns>Whether it ended.</returns>
		public bool WaitForExit(int pMilliseconds)
		{
			if (!mProcess.WaitForExit(pMilliseconds))
				return false;
			StandardOutputEx.WaitForEnd(5000);
			StandardErrorEx.WaitForEnd(5000);
			return true;
		}

		/// <summary>
		/// Ends the process.
		/// </summary>
		public void Kill()
		{
			try
			{
				mProcess.Kill();
			}
			catch (InvalidOperationException)
			{
				// It has ended already.
			}
		}

		/// <summary>
		/// Frees the process handle.
		/// </summary>
		public void Dispose()
		{
			mProcess.Dispose();
		}
	}
}
