using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Interaction logic for ReferencingObjectsView.xaml
    /// </summary>
    public partial class ReferencingObjectsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferencingObjectsView"/> class.
        /// </summary>
        public ReferencingObjectsView()
        {
            // Loads the XAML and creates the ListView field; it must run before ListView is used.
            InitializeComponent();
        }
    }
}
