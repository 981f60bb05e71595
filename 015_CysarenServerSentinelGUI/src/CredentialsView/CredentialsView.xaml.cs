/*
 * WPF user control code-behind whose constructor just loads its markup-defined layout.
 */
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.GUI;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.CredentialsView
{
    /// <summary>
    /// Interaction logic for CredentialsView.xaml
    /// </summary>
    public partial class CredentialsView : UserControl
    {
        public CredentialsView()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
