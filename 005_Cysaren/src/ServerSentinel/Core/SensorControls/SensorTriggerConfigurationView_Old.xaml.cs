/*
 * WPF user control whose content and behaviour come only from its XAML markup.
 */
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.Core.SensorControls
{
    public partial class SensorTriggerConfigurationView_Old : UserControl
    {
        #region Construction et Finalisation

        public SensorTriggerConfigurationView_Old()
        {
            // Loads the XAML-defined element tree; named child elements exist only after this call
            // returns.
            InitializeComponent();
        }

        #endregion
    }
}
