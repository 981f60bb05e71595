/*
 * WPF window whose constructor only loads the layout declared in its XAML.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    using System.Windows;

    public partial class SensorEditorView : System.Windows.Window {

        public SensorEditorView()
        {
            this.InitializeComponent();
        }
    }
}
