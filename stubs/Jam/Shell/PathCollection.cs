// Stand-in for the maker's framework, Jam.Shell.PathCollection: path helpers.
namespace Jam.Shell
{
	/// <summary>
	/// Path helpers.
	/// </summary>
	public static class PathCollection
	{
		#region Methods

		/// <summary>
		/// Whether <paramref name="pPath"/> is a UNC path (\\server\share…), e.g. true for
		/// "\\fs01\data" and false for "C:\data" or "\data".
		/// </summary>
		public static bool IsUNCPath(string pPath)
		{
			if (string.IsNullOrEmpty(pPath) || pPath.Length < 3)
				return false;
			bool lSlashes = (pPath[0] == '\\' && pPath[1] == '\\') || (pPath[0] == '/' && pPath[1] == '/');
			return lSlashes && pPath[2] != '\\' && pPath[2] != '/' && pPath[2] != '?' && pPath[2] != '.';
		}

		#endregion
	}
}
