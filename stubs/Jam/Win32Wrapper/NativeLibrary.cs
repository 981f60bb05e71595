// Stand-in for the maker's framework, Jam.Win32Wrapper.NativeLibrary: a module whose resources are read.
// Windows reads the icon resources of the PE file; here System.Drawing gives the icon associated with
// the file (the nearest thing it offers), scaled to the asked size.
using System;
using System.Drawing;
using System.IO;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// A loaded module (exe or dll).
	/// </summary>
	public sealed class NativeLibrary
	{
		private NativeLibrary(string pPath, LoadLibraryOptions pOptions)
		{
			Path = pPath;
			Options = pOptions;
		}

		/// <summary>
		/// The file of the module.
		/// </summary>
		public string Path { get; private set; }

		/// <summary>
		/// How it was loaded.
		/// </summary>
		public LoadLibraryOptions Options { get; private set; }

		/// <summary>
		/// Loads the module <paramref name="pPath"/>.
		/// </summary>
		/// <exception cref="FileNotFoundException">The file does not exist.</exception>
		public static NativeLibrary LoadLibrary(string pPath, LoadLibraryOptions pOptions)
		{
			if (!File.Exists(pPath))
				throw new FileNotFoundException("The module was not found.", pPath);
			return new NativeLibrary(pPath, pOptions);
		}

		/// <summary>
		/// Returns the reader of the module's resources.
		/// </summary>
		public NativeResourceManager CreateResourceManager()
		{
			return new NativeResourceManager(this);
		}
	}

	/// <summary>
	/// Reads the resources of a <see cref="NativeLibrary"/>.
	/// </summary>
	public sealed class NativeResourceManager
	{
		private readonly NativeLibrary mLibrary;

		internal NativeResourceManager(NativeLibrary pLibrary)
		{
			mLibrary = pLibrary;
		}

		/// <summary>
		/// Returns the icon <paramref name="pName"/> ("#32512" is the application icon) at <paramref name="pWidth"/>
		/// x <paramref name="pHeight"/> pixels, or null when the module has none.
		/// </summary>
		public Icon LoadIcon(string pName, int pWidth, int pHeight, LoadImageOptions pOptions)
		{
			using (Icon lIcon = Icon.ExtractAssociatedIcon(mLibrary.Path))
				return lIcon == null ? null : new Icon(lIcon, pWidth, pHeight);
		}
	}
}
