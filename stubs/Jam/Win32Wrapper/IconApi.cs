// Stand-in for the maker's framework, Jam.Win32Wrapper.IconApi. On Windows it calls user32; elsewhere
// the icon handles of System.Drawing belong to libgdiplus, which frees them itself.
using System;
using System.Runtime.InteropServices;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// Icon handles.
	/// </summary>
	public static class IconApi
	{
		/// <summary>
		/// Frees the icon handle <paramref name="pIcon"/> (e.g. from Bitmap.GetHicon).
		/// </summary>
		public static bool DestroyIcon(IntPtr pIcon)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return true;
			return NativeDestroyIcon(pIcon);
		}

		[DllImport("user32.dll", EntryPoint = "DestroyIcon", SetLastError = true)]
		private static extern bool NativeDestroyIcon(IntPtr pIcon);
	}
}
