namespace Cysaren.ServerSentinel.GUI.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Reflection;
	using Cysaren.DataModel;
	using Cysaren.DataModel.Service;
	using System.Linq;
	using System.Reflection.Emit;
	using Jam.Reflection;
	using Cysaren.ServerSentinel.Libraries;
	using Jam.Shell;
	using Jam.Forms;
	using Jam.IO;
    using Cysaren.ServerSentinel.GUI.Properties;
    using Cysaren.ExtensionMethods;

	public class FormBrowseSensors : Form
	{
		#region Creation
        public static FormBrowseSensors Instance
		{
			get
			{
				if (theInstance == null)
				{
					theInstance = new FormBrowseSensors();
				}
				return theInstance;
			}
		}
		private static FormBrowseSensors theInstance;


		public FormBrowseSensors()
		{
			this.InitializeComponent();
		}

		protected InstanceFactory InstanceFactory
		{
			get
			{
				if (this.instanceFactory == null)
				{
					this.instanceFactory = new InstanceFactory();
				}
				return this.instanceFactory;
			}
		}
		private InstanceFactory instanceFactory;
		#endregion Creation

		#region Data Handling

		public string SelectedAssemblyPath
		{
			get
			{
				return this.selectedAssemblyPath;
			}
		}
		private string selectedAssemblyPath;

		public string SelectedAssemblyFilename
		{
			get
			{
				return this.selectedAssemblyFilename;
			}
		}
		private string selectedAssemblyFilename;
		#endregion Data Handling

		/// <summary>
		/// Clear all prior list selections here.
		/// </summary>
		public void ClearList()
		{
			if (this.listView.Items.Count == 0)
			{
				return;
			}
			this.listView.Items.Clear();
			this.imageList.Images.Clear();
		}

		void ShellListViewMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			var updateItem = this.shellListView.FocusedItem as ShellListItem;

			if (updateItem != null && e.Button == MouseButtons.Left)
			{
				if (updateItem.IsParentFolderItem)
				{
					shellListView.GoUp();
				}
				else if (updateItem.IsFolder)
				{
					shellListView.Path = updateItem.FullPath;
				}
				else if (this.selectedAssemblyPath != null && this.buttonOk.Enabled)
				{
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
			}
		}

		void ShellListViewKeyUp(object sender, KeyEventArgs e)
		{
			var key = e.KeyCode;
			
			switch (key)
			{
				case Keys.Return:
					var updateItem = this.shellListView.FocusedItem as ShellListItem;
					if (updateItem != null)
					{
						if (updateItem.IsParentFolderItem)
						{
							shellListView.GoUp();
						}
						else if (updateItem.IsFolder)
						{
							shellListView.Path = updateItem.FullPath;
						}
					}
					break;
			}
		}

		void ShellListViewBeforeInvokeCommandOnSelected(object sender, InvokeCommandEventArgs e)
		{
			e.InvocationProcessed = true;
		}

		void OnAddItem(object sender, AddItemEventArgs addItemEventArgs)
		{
			if (addItemEventArgs.Item.IsFolder)
			{
				return;
			}
			addItemEventArgs.CanAdd = AssemblyUtils.IsAssembly(addItemEventArgs.Item.FullPath);
		}

		void ShellControlConnectorActions(object sender, EventArgs e)
		{
			AssemblyName selectedAssemblyFilename;

			using (var cursorSwitch = new CursorSwitch())
			{
				// Clear all prior list selections here.
				Instance.ClearList();

				// OK stays disabled until a usable assembly is selected.
				this.buttonOk.Enabled = false;

				if (this.shellListView.SelectedItems.Count == 0)
				{
					return;
				}

				this.selectedAssemblyPath = this.selectedAssemblyFilename = null;
				ShellListItem item = this.shellListView.SelectedItems[0];

				if (item.IsFolder)
				{
					return;
				}

				String filename = this.shellListView.SelectedFiles[0];
				String path;
				String assemblyFile;
				IList<SentinelTypeInformation> types;

				selectedAssemblyFilename = null;

				this.InstanceFactory.ClearTypeCaches();

				// Get information class that applies to most recently selected list view assembly/filename node.
				path = this.shellListView.Path;
				assemblyFile = System.IO.Path.Combine(path, filename);
				try
				{
					selectedAssemblyFilename = AssemblyName.GetAssemblyName(assemblyFile);
					types = LibraryManager.GetTypeInformation(assemblyFile);
				}
				catch (BadImageFormatException)
				{
					this.dialogStatusLabel.Text = Resources.LibraryLoadingHookedProcessForceError;
					return;
				}
				catch (System.IO.FileNotFoundException ex)
				{
					this.dialogStatusLabel.Text = Resources.LibraryLoadingError.FormatString(new AssemblyName(ex.FileName).Name);
					return;
				}

				// No information on the selected assembly.
				if (!types.Any())
				{
					this.dialogStatusLabel.Text = Resources.NoSupportedInformationError.FormatString("ServerSentinel");
					return;
				}
				this.dialogStatusLabel.Text = Resources.LibraryLoadingSelect;

				// Update data structures with newly selected information.
				this.selectedAssemblyPath = path;
				this.selectedAssemblyFilename = filename;

				// Processed gathered information.
				foreach (var infoType in types)
				{
					// List view icon set.
					this.imageList.Images.Add(infoType.Name, infoType.Icon);

					// List view updated with available components.
					this.listView.Items.Add(new ListViewItemEx(infoType));
				}

				// Size the name column to its content.
				this.listView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);

				// Enable OK unless the same assembly is already loaded in an equal or older version.
				if (!LibraryManager.Instance.LibraryAssemblies.Select(assembly => new AssemblyName(assembly.FullName)).Any(name => name.Name.Equals(selectedAssemblyFilename.Name) && (name.Version <= selectedAssemblyFilename.Version)))
				{
					this.buttonOk.Enabled = true;
				}
				else
				{
					this.dialogStatusLabel.Text = Resources.LibraryLoadingDuplicateFileNameError;
				}
			}
		}

		void OnVisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.dialogStatusLabel.Text = Resources.LibraryLoadingNoSelection;
				this.selectedAssemblyPath = null;
				this.selectedAssemblyFilename = null;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBrowseSensors));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.shellTreeView1 = new Jam.Shell.ShellTreeView();
            this.shellControlConnector = new Jam.Shell.ShellControlConnector();
            this.listView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.descriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxLibraryInfo = new System.Windows.Forms.GroupBox();
            this.dialogStatusLabel = new System.Windows.Forms.Label();
            this.shellListView = new Jam.Shell.ShellListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider1 = new SentinelHelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shellTreeView1)).BeginInit();
            this.groupBoxLibraryInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shellListView)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpKeyword(this.buttonCancel, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCancel.Name = "buttonCancel";
            this.helpProvider1.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpProvider1.SetHelpKeyword(this.buttonOk, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.buttonOk, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonOk.Name = "buttonOk";
            this.helpProvider1.SetShowHelp(this.buttonOk, true);
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.helpProvider1.SetHelpKeyword(this.splitContainer1, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.splitContainer1, System.Windows.Forms.HelpNavigator.Topic);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.shellTreeView1);
            this.helpProvider1.SetHelpKeyword(this.splitContainer1.Panel1, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.splitContainer1.Panel1, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetShowHelp(this.splitContainer1.Panel1, true);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView);
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxLibraryInfo);
            this.splitContainer1.Panel2.Controls.Add(this.shellListView);
            this.helpProvider1.SetHelpKeyword(this.splitContainer1.Panel2, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.splitContainer1.Panel2, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetShowHelp(this.splitContainer1.Panel2, true);
            this.helpProvider1.SetShowHelp(this.splitContainer1, true);
            // 
            // shellTreeView1
            // 
            this.shellTreeView1.AllowDrag = false;
            this.shellTreeView1.AllowDrop = false;
            this.shellTreeView1.AutomaticRefresh = false;
            this.shellTreeView1.ChangeDelay = 500;
            resources.ApplyResources(this.shellTreeView1, "shellTreeView1");
            this.helpProvider1.SetHelpKeyword(this.shellTreeView1, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.shellTreeView1, System.Windows.Forms.HelpNavigator.Topic);
            this.shellTreeView1.LabelEdit = true;
            this.shellTreeView1.Name = "shellTreeView1";
            this.shellTreeView1.RootedAt = Jam.Shell.ShellFolder.Desktop;
            this.shellTreeView1.RootedAtFileSystemFolder = "";
            this.shellTreeView1.SelectedPath = "";
            this.shellTreeView1.ShellControlConnector = this.shellControlConnector;
            this.shellTreeView1.ShowColorCompressed = System.Drawing.Color.Empty;
            this.shellTreeView1.ShowColorEncrypted = System.Drawing.Color.Empty;
            this.shellTreeView1.ShowContextMenu = false;
            this.helpProvider1.SetShowHelp(this.shellTreeView1, true);
            this.shellTreeView1.ShowHidden = false;
            this.shellTreeView1.ShowRecycleBin = false;
            this.shellTreeView1.Sorted = true;
            this.shellTreeView1.SpecialFolder = Jam.Shell.ShellFolder.MyComputer;
            this.shellTreeView1.BeforeInvokeCommandOnSelected += new System.EventHandler<Jam.Shell.InvokeCommandEventArgs>(this.ShellListViewBeforeInvokeCommandOnSelected);
            // 
            // shellControlConnector
            // 
            this.shellControlConnector.Enabled = true;
            this.shellControlConnector.FileChanged += new System.EventHandler(this.ShellControlConnectorActions);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.descriptionColumnHeader});
            this.helpProvider1.SetHelpKeyword(this.listView, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.listView, System.Windows.Forms.HelpNavigator.Topic);
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.SmallImageList = this.imageList;
            this.helpProvider1.SetShowHelp(this.listView, true);
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // descriptionColumnHeader
            // 
            resources.ApplyResources(this.descriptionColumnHeader, "descriptionColumnHeader");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBoxLibraryInfo
            // 
            resources.ApplyResources(this.groupBoxLibraryInfo, "groupBoxLibraryInfo");
            this.groupBoxLibraryInfo.Controls.Add(this.dialogStatusLabel);
            this.helpProvider1.SetHelpKeyword(this.groupBoxLibraryInfo, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.groupBoxLibraryInfo, System.Windows.Forms.HelpNavigator.Topic);
            this.groupBoxLibraryInfo.Name = "groupBoxLibraryInfo";
            this.groupBoxLibraryInfo.TabStop = false;
            this.helpProvider1.SetShowHelp(this.groupBoxLibraryInfo, true);
            // 
            // dialogStatusLabel
            // 
            resources.ApplyResources(this.dialogStatusLabel, "dialogStatusLabel");
            this.helpProvider1.SetHelpKeyword(this.dialogStatusLabel, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.dialogStatusLabel, System.Windows.Forms.HelpNavigator.Topic);
            this.dialogStatusLabel.Name = "dialogStatusLabel";
            this.helpProvider1.SetShowHelp(this.dialogStatusLabel, true);
            // 
            // shellListView
            // 
            resources.ApplyResources(this.shellListView, "shellListView");
            this.shellListView.AutoSizeColumn = -1;
            this.shellListView.FileSystemOnly = true;
            this.shellListView.Filter = "*.dll";
            this.shellListView.FullRowSelect = true;
            this.helpProvider1.SetHelpKeyword(this.shellListView, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this.shellListView, System.Windows.Forms.HelpNavigator.Topic);
            this.shellListView.IsDropTarget = false;
            this.shellListView.LabelEdit = true;
            this.shellListView.MultiSelect = false;
            this.shellListView.Name = "shellListView";
            this.shellListView.Path = "";
            this.shellListView.ShellControlConnector = this.shellControlConnector;
            this.shellListView.ShowColorCompressed = System.Drawing.Color.Empty;
            this.shellListView.ShowColorEncrypted = System.Drawing.Color.Empty;
            this.shellListView.ShowContextMenu = false;
            this.helpProvider1.SetShowHelp(this.shellListView, true);
            this.shellListView.ShowItemToolTips = true;
            this.shellListView.ShowParentFolder = true;
            this.shellListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.shellListView.ThumbnailBorderColor = System.Drawing.Color.LightGray;
            this.shellListView.ThumbnailSize = new System.Drawing.Size(100, 100);
            this.shellListView.UseCompatibleStateImageBehavior = false;
            this.shellListView.UseSystemFont = false;
            this.shellListView.AddItem += new System.EventHandler<Jam.Shell.AddItemEventArgs>(this.OnAddItem);
            this.shellListView.BeforeInvokeCommandOnSelected += new System.EventHandler<Jam.Shell.InvokeCommandEventArgs>(this.ShellListViewBeforeInvokeCommandOnSelected);
            this.shellListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ShellListViewMouseDoubleClick);
            this.shellListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ShellListViewKeyUp);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FormBrowseSensors
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider1.SetHelpKeyword(this, "extensions.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.HelpNamespace = @"..\..\Help\EN\ServerSentinel.chm";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBrowseSensors";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.shellTreeView1)).EndInit();
            this.groupBoxLibraryInfo.ResumeLayout(false);
            this.groupBoxLibraryInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shellListView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        #region Structures

        private class ListViewItemEx : ListViewItem
        {
            /// <summary>
            /// Constructs an instance.
            /// </summary>
            /// <param name="kind">Listview item key and text.</param>
            public ListViewItemEx(SentinelTypeInformation kind)
            {
                this.Text = kind.Name;
                this.ImageKey = kind.Name;
                this.SubItems.Add(kind.Description);
			}
		}
		#endregion Structures

		#region Components

        private Jam.Shell.ShellListView shellListView;
        private Jam.Shell.ShellControlConnector shellControlConnector;
        private ImageList imageList1;
        private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private Jam.Shell.ShellTreeView shellTreeView1;
		private System.Windows.Forms.GroupBox groupBoxLibraryInfo;
		private System.Windows.Forms.Label dialogStatusLabel;
		private SentinelHelpProvider helpProvider1;
		private ImageList imageList;
		private ListView listView;
		private ColumnHeader nameColumnHeader;
		private ColumnHeader descriptionColumnHeader;
		private System.ComponentModel.IContainer components;
        #endregion Components
    }
}
