/*
 * Code-behind whose only work is loading its XAML markup on construction.
 */
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public partial class DataChartView : UserControl
    {
        // Constructors
        public DataChartView()
        {
            // Elements declared in the XAML are not created until this call.
            InitializeComponent();
        }
    }
}
