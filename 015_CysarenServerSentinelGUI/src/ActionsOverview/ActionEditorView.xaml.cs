/*
 * Code-behind for a WPF window whose content comes entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
    /// <summary>
    /// Interaction logic for ActionEditorView.xaml
    /// </summary>
    public partial class ActionEditorView : Window
    {
        public ActionEditorView()
        {
            // Builds the XAML-defined elements; without this call the window stays empty.
            this.InitializeComponent();
        }
    }
}
