/*
 * Code-behind for a WPF window that adds no behavior of its own; constructing it only loads the
 * layout declared in its XAML through InitializeComponent.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.SNMP
{
    /// <summary>
    /// Interaction logic for MibImportView.xaml
    /// </summary>
    public partial class MibImportView : Window
    {
        public MibImportView()
        {
            InitializeComponent();
        }
    }
}
