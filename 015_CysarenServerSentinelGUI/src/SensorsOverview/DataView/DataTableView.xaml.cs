/*
 * Code-behind that only loads its XAML markup when constructed.
 */
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public partial class DataTableView : UserControl
    {
        // Constructors
        public DataTableView()
        {
            // Elements declared in the XAML are not created until this call.
            InitializeComponent();
        }
    }
}
