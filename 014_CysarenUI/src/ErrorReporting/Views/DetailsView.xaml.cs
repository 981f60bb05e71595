using System.Windows.Controls;

namespace Cysaren.UI.ErrorReporting.Views
{
    /// <summary>
    /// Interaction logic for DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        public DetailsView()
        {
            // Builds the empty grid declared in DetailsView.xaml; without this call the control
            // renders nothing.
            InitializeComponent();
        }
    }
}
