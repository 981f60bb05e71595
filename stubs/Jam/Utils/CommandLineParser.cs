// Stand-in for the maker's framework, Jam.Utils.CommandLineParser.
using System;
using System.Linq;

namespace Jam.Utils
{
	/// <summary>
	/// Reads the command line of the process.
	/// </summary>
	public static class CommandLineParser
	{
		/// <summary>
		/// Returns whether the process was started with the argument <paramref name="pParam"/>
		/// (compared without case; "/x" and "-x" count as the same switch).
		/// </summary>
		public static bool ContainsParam(string pParam)
		{
			string lName = Normalize(pParam);
			return Environment.GetCommandLineArgs().Skip(1).Any(a => string.Equals(Normalize(a), lName, StringComparison.OrdinalIgnoreCase));
		}

		private static string Normalize(string pArg)
		{
			return pArg != null && pArg.Length > 1 && (pArg[0] == '/' || pArg[0] == '-') ? pArg.Substring(1) : pArg;
		}
	}
}
