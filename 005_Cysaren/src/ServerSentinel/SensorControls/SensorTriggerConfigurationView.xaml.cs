/*
 * WPF user control whose constructor builds its layout from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
namespace Cysaren.ServerSentinel.SensorControls
{
    public partial class SensorTriggerConfigurationView : UserControl
    {
        public SensorTriggerConfigurationView()
        {
            // Must run first, since named elements in the markup are unset until it returns.
            InitializeComponent();
        }
    }
}
