// Stand-in for the maker's framework, Jam.Shell.ShellListItem: an item (file, folder or the parent
// folder entry) of a ShellListView.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// A file or folder listed by a <see cref="ShellListView"/>, with name, size and date columns.
	/// </summary>
	public class ShellListItem : ListViewItem
	{
		#region Construction

		/// <summary>
		/// Creates the item of the file system entry <paramref name="pInfo"/>.
		/// </summary>
		public ShellListItem(FileSystemInfo pInfo)
			: this(pInfo, false)
		{
		}

		/// <summary>
		/// Creates the item of <paramref name="pInfo"/>; <paramref name="pIsParentFolderItem"/> makes
		/// it the ".." entry leading to that folder.
		/// </summary>
		public ShellListItem(FileSystemInfo pInfo, bool pIsParentFolderItem)
			: base(pIsParentFolderItem ? ".." : pInfo.Name)
		{
			this.FullPath = pInfo.FullName;
			this.IsFolder = pInfo is DirectoryInfo;
			this.IsParentFolderItem = pIsParentFolderItem;
			string lSize = string.Empty;
			if (pInfo is FileInfo lFile)
				lSize = Math.Ceiling(lFile.Length / 1024.0).ToString("N0", CultureInfo.CurrentCulture) + " KB";
			this.SubItems.Add(lSize);
			this.SubItems.Add(pIsParentFolderItem ? string.Empty : pInfo.LastWriteTime.ToString("g", CultureInfo.CurrentCulture));
			this.ToolTipText = this.FullPath;
		}

		#endregion

		#region Properties

		/// <summary>The full path of the entry.</summary>
		public string FullPath { get; }

		/// <summary>Whether the entry is a folder (the ".." entry is one).</summary>
		public bool IsFolder { get; }

		/// <summary>Whether this is the ".." entry leading to the parent folder.</summary>
		public bool IsParentFolderItem { get; }

		#endregion
	}
}
