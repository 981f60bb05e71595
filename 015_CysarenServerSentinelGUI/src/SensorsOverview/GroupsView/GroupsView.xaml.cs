using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Cysaren.ServerSentinel.Persistence;
using Jam.Forms;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView
{
	/// <summary>
	/// This class is invoked from "Sensors config" button, in located in ribbon. Inside this class new Window is
	/// created and contains UI of showing sensors records in tree hierarchy. Tree structure is enable by decomposition of column
	/// Name and parsing it to a tree structure, where each branch has its own records in table. This record is called Groups.
	/// It could also contain create, read, update functionality based on "ConfigureButton". This
	/// functionality is in "MainWindow.xaml.cs".
	/// </summary>
	public partial class GroupsView
	{
		public GroupsView()
		{
			// This builds the toolbar and GroupsTreeViewGrid with its TreeListView from the XAML.
			// The named fields stay null until this call returns.
			InitializeComponent();
		}
	}
}
