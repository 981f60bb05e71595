// Stand-in for the maker's framework, Jam.Shell.ShellListView: a list of the folders and files of a
// folder (with a ".." entry), filtered by wildcard patterns; works on the file system directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// Lists the contents of <see cref="Path"/>: folders first, then the files matching
	/// <see cref="Filter"/> (hidden entries are left out); each item passes <see cref="AddItem"/> first. Activating a file raises
	/// <see cref="BeforeInvokeCommandOnSelected"/>; files are not opened by the list itself.
	/// </summary>
	public class ShellListView : ListView, ISupportInitialize
	{
		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(ShellListView));
		private string m_path = string.Empty;
		private string m_filter = "*.*";
		private bool m_initializing;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty list in details view.
		/// </summary>
		public ShellListView()
		{
			this.View = View.Details;
			this.Columns.Add("Name", 220);
			this.Columns.Add("Size", 80, HorizontalAlignment.Right);
			this.Columns.Add("Modified", 130);
		}

		#endregion

		#region Events

		/// <summary>Raised for every item before it is listed.</summary>
		public event EventHandler<AddItemEventArgs> AddItem;

		/// <summary>Raised when a file is activated (double click, Return).</summary>
		public event EventHandler<InvokeCommandEventArgs> BeforeInvokeCommandOnSelected;

		#endregion

		#region Properties

		/// <summary>
		/// The folder listed; "" lists nothing.
		/// </summary>
		[DefaultValue("")]
		public string Path
		{
			get { return m_path; }
			set
			{
				m_path = value ?? string.Empty;
				if (!m_initializing)
					this.Fill();
			}
		}

		/// <summary>
		/// The wildcard patterns of the files listed, separated by ';' (e.g. "*.dll").
		/// </summary>
		[DefaultValue("*.*")]
		public string Filter
		{
			get { return m_filter; }
			set
			{
				m_filter = string.IsNullOrEmpty(value) ? "*.*" : value;
				if (!m_initializing)
					this.Fill();
			}
		}

		/// <summary>Whether the ".." entry is listed.</summary>
		[DefaultValue(false)]
		public bool ShowParentFolder { get; set; }

		/// <summary>The column sized to its contents after filling (-1: none).</summary>
		[DefaultValue(-1)]
		public int AutoSizeColumn { get; set; } = -1;

		/// <summary>The connector that links this list to a tree.</summary>
		[DefaultValue(null)]
		public ShellControlConnector ShellControlConnector
		{
			get { return m_connector; }
			set
			{
				m_connector?.Detach(this);
				m_connector = value;
				m_connector?.Attach(this);
			}
		}
		private ShellControlConnector m_connector;

		/// <summary>Only file system entries are listed (always the case here).</summary>
		[DefaultValue(false)]
		public bool FileSystemOnly { get; set; }

		/// <summary>Whether items may be dropped here (no drop is handled).</summary>
		[DefaultValue(false)]
		public bool IsDropTarget { get; set; }

		/// <summary>Kept for the designer: compressed entries are drawn in the normal colour.</summary>
		public Color ShowColorCompressed { get; set; }

		/// <summary>Kept for the designer: encrypted entries are drawn in the normal colour.</summary>
		public Color ShowColorEncrypted { get; set; }

		/// <summary>Kept for the designer: no shell context menu is shown.</summary>
		[DefaultValue(false)]
		public bool ShowContextMenu { get; set; }

		/// <summary>Kept for the designer: the list is shown in details view.</summary>
		public Color ThumbnailBorderColor { get; set; }

		/// <summary>Kept for the designer: the list is shown in details view.</summary>
		public Size ThumbnailSize { get; set; }

		/// <summary>Kept for the designer: the control's font is used.</summary>
		[DefaultValue(false)]
		public bool UseSystemFont { get; set; }

		/// <summary>
		/// The selected items.
		/// </summary>
		[Browsable(false)]
		public new ShellListItemCollection SelectedItems
		{
			get { return new ShellListItemCollection(base.SelectedItems.Cast<ListViewItem>().OfType<ShellListItem>().ToList()); }
		}

		/// <summary>
		/// The names (without folder) of the selected files.
		/// </summary>
		[Browsable(false)]
		public IList<string> SelectedFiles
		{
			get { return this.SelectedItems.Where(i => !i.IsFolder).Select(i => System.IO.Path.GetFileName(i.FullPath)).ToList(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lists the parent folder of <see cref="Path"/>.
		/// </summary>
		public void GoUp()
		{
			if (string.IsNullOrEmpty(m_path))
				return;
			DirectoryInfo lParent = new DirectoryInfo(m_path).Parent;
			if (lParent != null)
				this.Path = lParent.FullName;
		}

		private void Fill()
		{
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				if (string.IsNullOrEmpty(m_path) || !Directory.Exists(m_path))
					return;
				DirectoryInfo lFolder = new DirectoryInfo(m_path);
				if (this.ShowParentFolder && lFolder.Parent != null)
					this.Items.Add(new ShellListItem(lFolder.Parent, true));
				foreach (DirectoryInfo lSubFolder in lFolder.GetDirectories().OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase))
					this.TryAdd(lSubFolder);
				IEnumerable<FileInfo> lFiles = m_filter.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
					.SelectMany(pPattern => lFolder.GetFiles(pPattern.Trim()))
					.GroupBy(i => i.FullName).Select(i => i.First())
					.OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase);
				foreach (FileInfo lFile in lFiles)
					this.TryAdd(lFile);
				if (this.AutoSizeColumn >= 0 && this.AutoSizeColumn < this.Columns.Count)
					this.AutoResizeColumn(this.AutoSizeColumn, ColumnHeaderAutoResizeStyle.ColumnContent);
			}
			catch (Exception lException) when (lException is IOException || lException is UnauthorizedAccessException || lException is System.Security.SecurityException)
			{
				s_log.Debug("The folder " + m_path + " could not be listed.", lException);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		private void TryAdd(FileSystemInfo pInfo)
		{
			if ((pInfo.Attributes & FileAttributes.Hidden) != 0)
				return;
			AddItemEventArgs lArgs = new AddItemEventArgs(new ShellListItem(pInfo));
			this.AddItem?.Invoke(this, lArgs);
			if (lArgs.CanAdd)
				this.Items.Add(lArgs.Item);
		}

		/// <summary>
		/// Raises <see cref="BeforeInvokeCommandOnSelected"/> for an activated file.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			if (this.FocusedItem is ShellListItem lItem && !lItem.IsFolder)
				this.BeforeInvokeCommandOnSelected?.Invoke(this, new InvokeCommandEventArgs(lItem.FullPath));
		}

		#endregion

		#region ISupportInitialize

		/// <summary>Defers listing until <see cref="EndInit"/>.</summary>
		public void BeginInit()
		{
			m_initializing = true;
		}

		/// <summary>Lists <see cref="Path"/>.</summary>
		public void EndInit()
		{
			m_initializing = false;
			this.Fill();
		}

		#endregion
	}

	/// <summary>
	/// The selected items of a <see cref="ShellListView"/>.
	/// </summary>
	public class ShellListItemCollection : IEnumerable<ShellListItem>
	{
		#region Fields

		private readonly IList<ShellListItem> m_items;

		#endregion

		#region Construction

		internal ShellListItemCollection(IList<ShellListItem> pItems)
		{
			m_items = pItems;
		}

		#endregion

		#region Members

		/// <summary>The number of items.</summary>
		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>The item at <paramref name="pIndex"/>.</summary>
		public ShellListItem this[int pIndex]
		{
			get { return m_items[pIndex]; }
		}

		/// <inheritdoc/>
		public IEnumerator<ShellListItem> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
	}
}
