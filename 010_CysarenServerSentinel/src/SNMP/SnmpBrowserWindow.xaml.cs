/*
 * Code-behind for a WPF window with no logic beyond its constructor, which builds the content
 * declared in the paired XAML markup before the window is shown.
 */
using System.Windows;
using System.Windows.Controls;
using Jam.Utils;
using DevExpress.Xpf.Grid;
using Cysaren.UI;

namespace Cysaren.ServerSentinel.SNMP
{
    /// <summary>
    /// Interaction logic for SnmpBrowserWindow.xaml
    /// </summary>
    public partial class SnmpBrowserWindow : Window
    {
        public SnmpBrowserWindow()
        {
            InitializeComponent();
        }
    }
}
