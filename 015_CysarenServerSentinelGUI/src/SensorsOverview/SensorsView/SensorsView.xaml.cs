using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Jam.Forms;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
	/// <summary>
	/// This class is invoked from "Sensors view" button, in located in ribbon. Inside this class new Window is
	/// created and contains UI of showing sensors records. It could also contain create, read, update,
	/// delete functionality based on "ConfigureButton" and "DeleteButton". This functionality is in "MainWindow.xaml.cs".
	/// </summary>
	public partial class SensorsView
	{
		public SensorsView()
		{
			// This builds ConfigureButton and DeleteButton from the XAML. The named fields are
			// null until this call returns.
			InitializeComponent();
		}
	}
}
