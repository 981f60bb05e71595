// Stand-in for the maker's framework, Jam.Win32Wrapper.LoadLibraryOptions.
using System;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// How <see cref="NativeLibrary.LoadLibrary"/> loads a module.
	/// </summary>
	[Flags]
	public enum LoadLibraryOptions
	{
		None = 0,
		/// <summary>Only to read its resources; no code is run.</summary>
		AsDataFile = 0x2
	}
}
