using System.Windows.Controls;

namespace Cysaren.UI.ErrorReporting.Views
{
    /// <summary>
    /// Interaction logic for EmailView.xaml
    /// </summary>
    public partial class EmailView : UserControl
    {
        public EmailView()
        {
            // Builds the email text box and the popup anchored to it.
            InitializeComponent();
        }
    }
}
