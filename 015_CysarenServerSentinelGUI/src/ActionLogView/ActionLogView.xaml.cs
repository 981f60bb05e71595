/*
 * A WPF user control whose code-behind only loads its XAML-defined content when constructed.
 */
namespace Cysaren.ServerSentinel.GUI.ActionLogView {
    
    
    /// <summary>
    /// ActionLogView
    /// </summary>
    public partial class ActionLogView : System.Windows.Controls.UserControl {
        
        public ActionLogView() {
            InitializeComponent();
        }
    }
}
