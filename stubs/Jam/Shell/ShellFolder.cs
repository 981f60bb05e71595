// Stand-in for the maker's framework, Jam.Shell.ShellFolder: special folders a ShellTreeView can be
// rooted at or open.
namespace Jam.Shell
{
	/// <summary>
	/// A special folder of the shell.
	/// </summary>
	public enum ShellFolder
	{
		/// <summary>The top of the namespace: the computer's drives and the user's home folder.</summary>
		Desktop,
		/// <summary>The computer's drives.</summary>
		MyComputer
	}
}
