/*
 * WPF user control whose constructor only loads its XAML-declared layout, so it can be embedded in
 * other views.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    using System.Windows;
    using System.Windows.Controls;

    public partial class SensorsOverview : System.Windows.Controls.UserControl {

        public SensorsOverview()
        {
            this.InitializeComponent();
        }
    }
}
