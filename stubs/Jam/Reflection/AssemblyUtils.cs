// Stand-in for the maker's framework, Jam.Reflection.AssemblyUtils.
using System;
using System.IO;
using System.Reflection;

namespace Jam.Reflection
{
	/// <summary>
	/// Assembly helpers.
	/// </summary>
	public static class AssemblyUtils
	{
		/// <summary>
		/// Returns whether <paramref name="pPath"/> is a .NET assembly.
		/// </summary>
		public static bool IsAssembly(string pPath)
		{
			if (string.IsNullOrEmpty(pPath) || !File.Exists(pPath))
				return false;
			try
			{
				AssemblyName.GetAssemblyName(pPath);
				return true;
			}
			catch (Exception lException) when (lException is BadImageFormatException || lException is FileLoadException || lException is IOException)
			{
				return false;
			}
		}
	}
}
