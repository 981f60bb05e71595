// Stand-in for LumiSoft.Net.FTP.FTP_ListItem (LumiSoft.Net is not served): one entry of a directory
// listing as the FTP size sensor reads it.
using System;

namespace LumiSoft.Net.FTP
{
	/// <summary>
	/// One entry of a directory listing.
	/// </summary>
	public class FTP_ListItem
	{
		#region Constructor

		/// <param name="pName">Name of the entry, without its directory.</param>
		/// <param name="pSize">Size in bytes (0 for directories or when the server does not tell).</param>
		/// <param name="pModified">Last modification time.</param>
		/// <param name="pIsDir">Whether the entry is a directory.</param>
		public FTP_ListItem(string pName, long pSize, DateTime pModified, bool pIsDir)
		{
			Name = pName;
			Size = pSize;
			Modified = pModified;
			IsDir = pIsDir;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Name of the entry, without its directory.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Size in bytes.
		/// </summary>
		public long Size { get; private set; }

		/// <summary>
		/// Last modification time (DateTime.MinValue when the server does not tell).
		/// </summary>
		public DateTime Modified { get; private set; }

		/// <summary>
		/// True for a directory.
		/// </summary>
		public bool IsDir { get; private set; }

		/// <summary>
		/// True for anything that is not a directory.
		/// </summary>
		public bool IsFile
		{
			get { return !IsDir; }
		}

		#endregion
	}
}
