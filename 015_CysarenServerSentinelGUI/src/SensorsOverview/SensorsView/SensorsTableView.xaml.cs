namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
    /// <summary>
    /// Interaction logic for SensorsTableView.xaml
    /// </summary>
    public partial class SensorsTableView
    {
        public SensorsTableView()
        {
            // Builds the grid from the XAML; SensorTableViewGrid and SensorTableView stay null
            // until this runs.
            InitializeComponent();
        }
    }
}
