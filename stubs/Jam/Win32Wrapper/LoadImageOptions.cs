// Stand-in for the maker's framework, Jam.Win32Wrapper.LoadImageOptions.
using System;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// How an image resource is loaded.
	/// </summary>
	[Flags]
	public enum LoadImageOptions
	{
		None = 0,
		/// <summary>The image may be shared with other loads of it.</summary>
		Shared = 0x8000
	}
}
