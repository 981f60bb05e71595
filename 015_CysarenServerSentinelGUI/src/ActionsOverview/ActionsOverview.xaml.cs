/*
 * Code-behind for a WPF user control whose layout and behavior come entirely from its XAML markup;
 * the class itself holds no state or logic.
 */
using DevExpress.Xpf.Docking;
using Cysaren.ServerSentinel.Actions;
using Cysaren.DataModel.Actions;
using Cysaren.ServerSentinel.GUI.ActionsOverview;
using Cysaren.ServerSentinel.GUI.Controls;
using Cysaren.ServerSentinel.GUI.Editors;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
    /// <summary>
    /// Interaction logic for ActionsOverview.xaml
    /// </summary>
    public partial class ActionsOverview
        : UserControl
    {
        #region Constructors

        public ActionsOverview()
        {
            // Creates the control's XAML-defined elements, which must exist before the control is
            // shown or used.
            this.InitializeComponent();
        }
        #endregion
    }
}
