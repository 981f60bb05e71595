// Stand-in for the maker's framework, Jam.Shell.ShellControlConnector: links a ShellTreeView to a
// ShellListView: the folder selected in the tree is listed, and a selection in the list is reported.
using System;
using System.ComponentModel;

namespace Jam.Shell
{
	/// <summary>
	/// Links the views that name it as their ShellControlConnector: the list shows the folder selected
	/// in the tree; <see cref="FileChanged"/> is raised when the list's selection changes.
	/// </summary>
	public class ShellControlConnector : Component
	{
		#region Fields

		private ShellTreeView m_treeView;
		private ShellListView m_listView;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an enabled connector.
		/// </summary>
		public ShellControlConnector()
		{
		}

		/// <summary>
		/// Creates an enabled connector owned by <paramref name="pContainer"/>.
		/// </summary>
		public ShellControlConnector(IContainer pContainer)
			: this()
		{
			pContainer?.Add(this);
		}

		#endregion

		#region Events

		/// <summary>Raised when the selection of the connected list changes.</summary>
		public event EventHandler FileChanged;

		#endregion

		#region Properties

		/// <summary>Whether the views are linked.</summary>
		[DefaultValue(true)]
		public bool Enabled { get; set; } = true;

		#endregion

		#region Methods

		internal void Attach(ShellTreeView pTreeView)
		{
			m_treeView = pTreeView;
		}

		internal void Detach(ShellTreeView pTreeView)
		{
			if (m_treeView == pTreeView)
				m_treeView = null;
		}

		internal void Attach(ShellListView pListView)
		{
			m_listView = pListView;
			pListView.SelectedIndexChanged += this.OnListSelectedIndexChanged;
		}

		internal void Detach(ShellListView pListView)
		{
			pListView.SelectedIndexChanged -= this.OnListSelectedIndexChanged;
			if (m_listView == pListView)
				m_listView = null;
		}

		internal void OnFolderSelected(string pPath)
		{
			if (this.Enabled && m_listView != null)
				m_listView.Path = pPath;
		}

		private void OnListSelectedIndexChanged(object pSender, EventArgs pArgs)
		{
			if (this.Enabled)
				this.FileChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
