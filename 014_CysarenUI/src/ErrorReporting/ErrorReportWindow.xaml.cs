/*
 * Shows the error report window and, when given a view model, binds it as the data context.
 */
using Jam.ErrorReporting;
using Cysaren.UI.ErrorReporting.Views;
using System.Windows;

namespace Cysaren.UI.ErrorReporting
{
    public partial class ErrorReportWindow : Window
    {
        public ErrorReportWindow()
        {
            this.InitializeComponent();
        }

        public ErrorReportWindow(ErrorReportViewModel pViewModel)
        {
            this.InitializeComponent();
            // Without this, bindings in the window's XAML have no source unless a data context is
            // set later.
            this.DataContext = pViewModel;
        }
    }
}
