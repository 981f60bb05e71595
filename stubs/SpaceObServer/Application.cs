// Plain stand-in for SpaceObServer.Application of the SpaceObServer interop assembly (the automation interface of a
// separately installed Windows COM server that is not present here): only the members SpaceObServerHelper calls,
// with the shapes its calls give. The interface is bound late through IDispatch, by member name, so no interface
// id of the server is needed (the id below is the empty one, as the helper's class id is); the object is created
// by SpaceObServerHelper through Activator, which fails at run time on this machine.
using System.Runtime.InteropServices;

namespace SpaceObServer
{
	/// <summary>
	/// The automation object of the server that scans and records folder sizes.
	/// </summary>
	[ComImport]
	[Guid("00000000-0000-0000-0000-000000000000")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Application
	{
		/// <summary>
		/// Gets the id of the folder with the given path; an unknown path raises a COM error.
		/// </summary>
		/// <param name="path">The folder path.</param>
		[DispId(0)]
		object this[[MarshalAs(UnmanagedType.BStr)] string path] { get; }

		/// <summary>
		/// Sets the unit in which sizes are returned.
		/// </summary>
		string SizeUnit { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// Gets the id of the current root folder.
		/// </summary>
		int RootFolderID { get; }

		/// <summary>
		/// Sets the directory the following calls work on.
		/// </summary>
		string RootDirectory { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// Adds a root path to the server's database.
		/// </summary>
		void AddRootToDatabase([MarshalAs(UnmanagedType.BStr)] string path, bool followMountPoints,
			bool trackAlternateDataStreamsAndHardLinks, bool calculateMD5Checksums, int purgeInterval,
			bool useChangeJournal, [MarshalAs(UnmanagedType.BStr)] string excludeFilter,
			[MarshalAs(UnmanagedType.BStr)] string observingServer, [MarshalAs(UnmanagedType.BStr)] string database,
			object options);

		/// <summary>
		/// Reads one property of a folder; the value comes back in <paramref name="value"/>.
		/// </summary>
		void GetFolderInformation(int folderId, int property, bool flag, out object value);

		/// <summary>
		/// Reads a named property of a root folder (the parameterized property GetRootProperty).
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_GetRootProperty(int folderId, [MarshalAs(UnmanagedType.BStr)] string propertyName);

		/// <summary>
		/// Schedules repeated scans of a root path.
		/// </summary>
		void ScheduleScan([MarshalAs(UnmanagedType.BStr)] string path, [MarshalAs(UnmanagedType.BStr)] string scanTime,
			int interval, [MarshalAs(UnmanagedType.BStr)] string firstScanDate);

		/// <summary>
		/// Starts a scan of a root path.
		/// </summary>
		void StartScan([MarshalAs(UnmanagedType.BStr)] string path);
	}
}
