// Stand-in for the maker's framework, the DirectoryInfo extensions of Jam.IO.
using System.IO;

namespace Jam.IO
{
	/// <summary>
	/// Extensions of <see cref="DirectoryInfo"/>.
	/// </summary>
	public static class DirectoryInfoExtensions
	{
		/// <summary>
		/// Copies the files and subfolders of <paramref name="pSource"/> into <paramref name="pTarget"/>
		/// (created if needed), replacing files of the same name.
		/// </summary>
		public static void CopyTo(this DirectoryInfo pSource, DirectoryInfo pTarget)
		{
			pTarget.Create();
			foreach (FileInfo lFile in pSource.GetFiles())
				lFile.CopyTo(Path.Combine(pTarget.FullName, lFile.Name), true);
			foreach (DirectoryInfo lFolder in pSource.GetDirectories())
				lFolder.CopyTo(new DirectoryInfo(Path.Combine(pTarget.FullName, lFolder.Name)));
		}
	}
}
