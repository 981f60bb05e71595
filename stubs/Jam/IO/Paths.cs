// Stand-in for the maker's framework, Jam.IO.Paths.
using System;
using System.IO;

namespace Jam.IO
{
	/// <summary>
	/// Path helpers.
	/// </summary>
	public static class Paths
	{
		/// <summary>
		/// Returns the product's folder in <paramref name="pFolder"/>: &lt;folder&gt;/&lt;company&gt;/&lt;product&gt;.
		/// </summary>
		public static string GetProductPath(Environment.SpecialFolder pFolder)
		{
			return Path.Combine(Environment.GetFolderPath(pFolder), JamUtilsCore.CoreObject.Company, JamUtilsCore.CoreObject.Product);
		}

		/// <summary>
		/// Returns whether <paramref name="pPath"/> is a well-formed path of this system.
		/// </summary>
		public static bool IsValid(string pPath)
		{
			if (string.IsNullOrWhiteSpace(pPath) || pPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				return false;
			try
			{
				string lFileName = Path.GetFileName(Path.GetFullPath(pPath));
				return lFileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
			}
			catch (Exception lException) when (lException is ArgumentException || lException is NotSupportedException || lException is PathTooLongException || lException is System.Security.SecurityException)
			{
				return false;
			}
		}
	}
}
