/*
 * Code-behind for a WPF user control whose only logic builds its XAML-defined layout on
 * construction.
 */
using System.Windows.Controls;


namespace Cysaren.ServerSentinel.GUI.HardwareObjectsOverview
{
    /// <summary>
    /// Interaction logic for HardwareDevicesOverview.xaml
    /// </summary>
    public partial class HardwareDevicesOverview : UserControl
    {
        public HardwareDevicesOverview()
        {
            // Named XAML elements exist only after this call creates and connects them.
            InitializeComponent();
        }
    }
}
