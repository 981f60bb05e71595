/*
 * WPF window whose constructor only loads its XAML-declared layout and adds no behaviour.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    using System.Windows;

    public partial class TestEventbasedSensorView : System.Windows.Window {

        public TestEventbasedSensorView()
        {
            this.InitializeComponent();
        }
    }
}
