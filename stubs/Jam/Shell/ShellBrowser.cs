// Stand-in for the maker's framework, Jam.Shell.ShellBrowser: the shell's wildcard matching of names.
using System;
using System.Text.RegularExpressions;

namespace Jam.Shell
{
	/// <summary>
	/// Shell helpers.
	/// </summary>
	public static class ShellBrowser
	{
		#region Methods

		/// <summary>
		/// Whether <paramref name="pInput"/> matches <paramref name="pPattern"/> as the shell matches
		/// file names: '*' stands for any characters, '?' for one, case is ignored, and several
		/// patterns may be given separated by ';'. E.g. "Report.TXT" matches "*.txt;*.log", "a1" does
		/// not match "a?b".
		/// </summary>
		public static bool MatchPattern(string pInput, string pPattern)
		{
			if (pInput == null || string.IsNullOrEmpty(pPattern))
				return false;
			foreach (string lPattern in pPattern.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string lExpression = "^" + Regex.Escape(lPattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
				if (Regex.IsMatch(pInput, lExpression, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline))
					return true;
			}
			return false;
		}

		#endregion
	}
}
