/*
 * Wraps best-fit column sizing of a DevExpress grid as a WPF command. Execute does nothing unless
 * a grid is set and its view is a TableView, and CanExecute checks only that a grid is set.
 */
namespace Cysaren.DevExpressComponents.Commands
{
    using DevExpress.Xpf.Grid;

    using System;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class BestFitGridControlCommand : ICommand
    {
        public GridControl GridControl { get; set; }

        public BestFitGridControlCommand(GridControl pGridControl)
        {
            GridControl = pGridControl;
        }

        public void Execute(object pParameter)
        {
            if (GridControl == null)
                return;

            if (GridControl.View is TableView pTableView)
                pTableView.BestFitColumns();
        }

        public bool CanExecute(object pParameter)
        {
            return GridControl != null;
        }

        public event EventHandler CanExecuteChanged
        {
            // Re-evaluation of CanExecute follows WPF's global requery, so a change to GridControl
            // is picked up only when CommandManager next raises RequerySuggested.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
