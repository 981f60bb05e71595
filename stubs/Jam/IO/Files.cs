// Stand-in for the maker's framework, Jam.IO.Files.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Jam.IO
{
	/// <summary>
	/// File helpers.
	/// </summary>
	public static class Files
	{
		#region Exec

		/// <summary>
		/// Starts <paramref name="pFileName"/> with <paramref name="pArguments"/>; when <paramref name="pWait"/>
		/// is true, waits until it has ended.
		/// </summary>
		/// <returns>The exit code when waited for, else 0.</returns>
		public static int Exec(string pFileName, string pArguments, bool pWait)
		{
			return Exec(pFileName, pArguments, int.MaxValue, pWait);
		}

		/// <summary>
		/// Starts <paramref name="pFileName"/> with <paramref name="pArguments"/>; when <paramref name="pWait"/>
		/// is true, waits up to <paramref name="pTimeout"/> milliseconds until it has ended. On a system
		/// other than Windows a .exe file is run by mono.
		/// </summary>
		/// <returns>The exit code when the process ended in time, -1 when it did not, 0 when not waited for.</returns>
		public static int Exec(string pFileName, string pArguments, int pTimeout, bool pWait)
		{
			var lStartInfo = new ProcessStartInfo(pFileName, pArguments ?? string.Empty) { UseShellExecute = false };
			if (Environment.OSVersion.Platform != PlatformID.Win32NT &&
				pFileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) && File.Exists(pFileName))
			{
				lStartInfo.FileName = "mono";
				lStartInfo.Arguments = "\"" + pFileName + "\" " + (pArguments ?? string.Empty);
				lStartInfo.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(pFileName));
			}
			using (Process lProcess = Process.Start(lStartInfo))
			{
				if (!pWait || lProcess == null)
					return 0;
				if (!lProcess.WaitForExit(pTimeout))
					return -1;
				return lProcess.ExitCode;
			}
		}

		#endregion

		#region File kinds

		/// <summary>
		/// Returns whether the file name <paramref name="pFileName"/> contains <paramref name="pText"/> (ignoring case).
		/// </summary>
		public static bool FileContainsString(string pFileName, string pText)
		{
			return pFileName != null && pText != null && pFileName.IndexOf(pText, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Returns whether <paramref name="pFileName"/> is a PowerShell script (.ps1).
		/// </summary>
		public static bool IsPowerShellScript(string pFileName)
		{
			return HasExtension(pFileName, ".ps1");
		}

		/// <summary>
		/// Returns whether <paramref name="pFileName"/> is a VBScript file (.vbs, .vbe).
		/// </summary>
		public static bool IsVisualBasicScript(string pFileName)
		{
			return HasExtension(pFileName, ".vbs") || HasExtension(pFileName, ".vbe");
		}

		private static bool HasExtension(string pFileName, string pExtension)
		{
			return !string.IsNullOrEmpty(pFileName) && string.Equals(Path.GetExtension(pFileName.Trim('"')), pExtension, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region Text files

		/// <summary>
		/// Returns the text of the file <paramref name="pFileName"/> (its encoding detected from a byte order mark, else UTF-8).
		/// </summary>
		public static string ReadFromTxtFile(string pFileName)
		{
			return File.ReadAllText(pFileName);
		}

		/// <summary>
		/// Writes <paramref name="pText"/> to <paramref name="pFileName"/> in UTF-8.
		/// </summary>
		/// <param name="pOverwrite">Whether an existing file is replaced; if false and the file exists, an IOException is thrown.</param>
		/// <param name="pAppend">Whether the text is added at the end of an existing file.</param>
		public static void SaveToTxtFile(string pText, string pFileName, bool pOverwrite, bool pAppend)
		{
			SaveToTxtFile(pText, pFileName, pOverwrite, pAppend, new UTF8Encoding(true));
		}

		/// <summary>
		/// Writes <paramref name="pText"/> to <paramref name="pFileName"/> in <paramref name="pEncoding"/>
		/// (see <see cref="SaveToTxtFile(string,string,bool,bool)"/>).
		/// </summary>
		public static void SaveToTxtFile(string pText, string pFileName, bool pOverwrite, bool pAppend, Encoding pEncoding)
		{
			if (File.Exists(pFileName) && !pOverwrite && !pAppend)
				throw new IOException("The file " + pFileName + " exists already.");
			string lFolder = Path.GetDirectoryName(Path.GetFullPath(pFileName));
			Directory.CreateDirectory(lFolder);
			using (var lWriter = new StreamWriter(pFileName, pAppend, pEncoding ?? new UTF8Encoding(true)))
				lWriter.Write(pText);
		}

		#endregion
	}
}
