// Stand-in for the maker's framework, Jam.Shell.ShellAutoComplete: the path completion of a PathEdit.
namespace Jam.Shell
{
	/// <summary>
	/// How a <see cref="PathEdit"/> completes typed paths.
	/// </summary>
	public enum ShellAutoComplete
	{
		/// <summary>No completion.</summary>
		Disabled,
		/// <summary>Completion from the local file system.</summary>
		LocalFilesystemOnly
	}
}
