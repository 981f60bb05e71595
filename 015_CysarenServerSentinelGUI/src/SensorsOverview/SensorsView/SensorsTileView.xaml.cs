namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
    /// <summary>
    /// Interaction logic for SensorsTileView.xaml
    /// </summary>
    public partial class SensorsTileView
    {
        public SensorsTileView()
        {
            // Builds the grid from the XAML; SensorCardViewGrid and SensorCardView stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
