// Stand-in for the maker's framework, Jam.Shell.ShellTreeView: a folder tree of the computer (its
// drives, or a given folder), loaded as nodes are expanded; works on the file system directly.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// The folders below <see cref="RootedAt"/> (or <see cref="RootedAtFileSystemFolder"/>), sub-folders
	/// loaded on expanding. The selected folder is <see cref="SelectedPath"/>; a connected
	/// <see cref="ShellControlConnector"/> shows it in its list.
	/// </summary>
	public class ShellTreeView : TreeView, ISupportInitialize
	{
		#region Constants

		private const string cDummyNodeText = "...";

		#endregion

		#region Fields

		private string m_selectedPath = string.Empty;
		private ShellControlConnector m_connector;
		private bool m_initializing;

		#endregion

		#region Construction

		/// <summary>
		/// Creates the tree of the computer's drives.
		/// </summary>
		public ShellTreeView()
		{
			this.HideSelection = false;
			this.FillRoots();
		}

		#endregion

		#region Events

		/// <summary>Raised before the default command of the selected folder would run; folders are not opened.</summary>
		public event EventHandler<InvokeCommandEventArgs> BeforeInvokeCommandOnSelected;

		#endregion

		#region Properties

		/// <summary>The special folder at the root of the tree.</summary>
		[DefaultValue(ShellFolder.Desktop)]
		public ShellFolder RootedAt { get; set; } = ShellFolder.Desktop;

		/// <summary>A folder at the root of the tree instead of <see cref="RootedAt"/>; "" for none.</summary>
		[DefaultValue("")]
		public string RootedAtFileSystemFolder { get; set; } = string.Empty;

		/// <summary>The special folder opened at start.</summary>
		[DefaultValue(ShellFolder.Desktop)]
		public ShellFolder SpecialFolder { get; set; } = ShellFolder.Desktop;

		/// <summary>Whether hidden folders are shown.</summary>
		[DefaultValue(false)]
		public bool ShowHidden { get; set; }

		/// <summary>
		/// The selected folder; setting it opens the tree down to it if it is below the root.
		/// </summary>
		[DefaultValue("")]
		public string SelectedPath
		{
			get { return m_selectedPath; }
			set
			{
				m_selectedPath = value ?? string.Empty;
				if (!m_initializing && m_selectedPath.Length > 0)
					this.SelectPath(m_selectedPath);
			}
		}

		/// <summary>The connector that shows the selected folder in a list.</summary>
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

		/// <summary>Kept for the designer: nodes cannot be dragged.</summary>
		[DefaultValue(false)]
		public bool AllowDrag { get; set; }

		/// <summary>Kept for the designer: the tree is refreshed when a node is expanded.</summary>
		[DefaultValue(false)]
		public bool AutomaticRefresh { get; set; }

		/// <summary>Kept for the designer: the selection is passed on at once.</summary>
		[DefaultValue(500)]
		public int ChangeDelay { get; set; } = 500;

		/// <summary>Kept for the designer: compressed folders are drawn in the normal colour.</summary>
		public Color ShowColorCompressed { get; set; }

		/// <summary>Kept for the designer: encrypted folders are drawn in the normal colour.</summary>
		public Color ShowColorEncrypted { get; set; }

		/// <summary>Kept for the designer: no shell context menu is shown.</summary>
		[DefaultValue(false)]
		public bool ShowContextMenu { get; set; }

		/// <summary>Kept for the designer: the recycle bin is not shown.</summary>
		[DefaultValue(false)]
		public bool ShowRecycleBin { get; set; }

		#endregion

		#region Methods

		private void FillRoots()
		{
			this.Nodes.Clear();
			if (!string.IsNullOrEmpty(this.RootedAtFileSystemFolder) && Directory.Exists(this.RootedAtFileSystemFolder))
			{
				this.Nodes.Add(CreateNode(new DirectoryInfo(this.RootedAtFileSystemFolder), this.RootedAtFileSystemFolder));
				return;
			}
			TreeNodeCollection lParent = this.Nodes;
			if (this.RootedAt == ShellFolder.Desktop)
			{
				string lHome = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				if (!string.IsNullOrEmpty(lHome) && Directory.Exists(lHome))
					this.Nodes.Add(CreateNode(new DirectoryInfo(lHome), lHome));
				TreeNode lComputer = new TreeNode("Computer");
				this.Nodes.Add(lComputer);
				lParent = lComputer.Nodes;
			}
			foreach (DriveInfo lDrive in DriveInfo.GetDrives().Where(i => i.IsReady && i.DriveType != DriveType.Ram && i.DriveType != DriveType.Unknown))
				lParent.Add(CreateNode(lDrive.RootDirectory, lDrive.Name));
			if (lParent != this.Nodes && this.SpecialFolder == ShellFolder.MyComputer)
				this.Nodes[this.Nodes.Count - 1].Expand();
		}

		private static TreeNode CreateNode(DirectoryInfo pFolder, string pText)
		{
			TreeNode lNode = new TreeNode(pText) { Tag = pFolder.FullName };
			lNode.Nodes.Add(cDummyNodeText);
			return lNode;
		}

		/// <summary>
		/// Loads the sub-folders of a node the first time it is expanded.
		/// </summary>
		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			base.OnBeforeExpand(e);
			this.LoadChildren(e.Node);
		}

		private void LoadChildren(TreeNode pNode)
		{
			if (!(pNode.Tag is string lPath) || pNode.Nodes.Count != 1 || pNode.Nodes[0].Tag != null)
				return;
			this.BeginUpdate();
			pNode.Nodes.Clear();
			try
			{
				foreach (DirectoryInfo lFolder in new DirectoryInfo(lPath).GetDirectories().OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase))
				{
					if (this.ShowHidden || (lFolder.Attributes & FileAttributes.Hidden) == 0)
						pNode.Nodes.Add(CreateNode(lFolder, lFolder.Name));
				}
			}
			catch (Exception lException) when (lException is IOException || lException is UnauthorizedAccessException || lException is System.Security.SecurityException)
			{
				// An unreadable folder shows no sub-folders.
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Takes the selected node's folder as <see cref="SelectedPath"/> and passes it to the connector.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (e.Node?.Tag is string lPath)
			{
				m_selectedPath = lPath;
				m_connector?.OnFolderSelected(lPath);
			}
		}

		/// <summary>
		/// Raises <see cref="BeforeInvokeCommandOnSelected"/> on a double click on a folder.
		/// </summary>
		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			if (e.Node?.Tag is string lPath)
				this.BeforeInvokeCommandOnSelected?.Invoke(this, new InvokeCommandEventArgs(lPath));
		}

		private void SelectPath(string pPath)
		{
			string lTarget = pPath.TrimEnd(System.IO.Path.DirectorySeparatorChar);
			TreeNodeCollection lNodes = this.Nodes;
			TreeNode lFound = null;
			while (lNodes != null)
			{
				TreeNode lNext = null;
				foreach (TreeNode lNode in lNodes)
				{
					string lNodePath = (lNode.Tag as string)?.TrimEnd(System.IO.Path.DirectorySeparatorChar);
					if (lNodePath == null && lNode.Nodes.Count > 0)
					{
						lNext = lNode;
						continue;
					}
					if (lNodePath == null)
						continue;
					if (string.Equals(lNodePath, lTarget, StringComparison.OrdinalIgnoreCase))
					{
						lFound = lNode;
						break;
					}
					if (lTarget.StartsWith(lNodePath + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) || lNodePath.Length == 0)
						lNext = lNode;
				}
				if (lFound != null || lNext == null)
					break;
				this.LoadChildren(lNext);
				lNext.Expand();
				lNodes = lNext.Nodes;
			}
			if (lFound != null)
				this.SelectedNode = lFound;
		}

		#endregion

		#region ISupportInitialize

		/// <summary>Defers filling until <see cref="EndInit"/>.</summary>
		public void BeginInit()
		{
			m_initializing = true;
		}

		/// <summary>Fills the tree from the root settings and selects <see cref="SelectedPath"/>.</summary>
		public void EndInit()
		{
			m_initializing = false;
			this.FillRoots();
			if (m_selectedPath.Length > 0)
				this.SelectPath(m_selectedPath);
		}

		#endregion
	}
}
