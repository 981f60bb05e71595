using System.Windows;
using System.Windows.Controls;
using Cysaren.ServerSentinel.GUI;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView
{
	/// <summary>
	/// Interaction logic for GroupEditView.xaml
	/// </summary>
	public partial class GroupEditView
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GroupEditView()
		{
			// This creates the name, icon, description and host inputs declared in XAML.
			InitializeComponent();
		}
	}
}
