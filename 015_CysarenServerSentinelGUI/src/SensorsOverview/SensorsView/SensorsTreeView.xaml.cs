namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
    /// <summary>
    /// Interaction logic for SensorsTreeView.xaml
    /// </summary>
    public partial class SensorsTreeView
    {
        public SensorsTreeView()
        {
            // Builds the grid from the XAML; SensorTreeViewGrid and SensorTreeView stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
