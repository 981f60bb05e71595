/*
 * Base class for grid filters over sensor rows. It hooks CustomNodeFilter when the grid uses a
 * TreeListView and CustomRowFilter otherwise, then pulls the SensorViewModel behind each row or
 * node. That model goes to the subclass's ProcessEvent, together with setters for the event's
 * Handled and Visible flags. Rows that are already handled, or that are not SensorViewModels, keep
 * the grid's default filtering.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Interactivity;
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Cysaren.ServerSentinel.GUI.SensorsOverview;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public abstract class FilterBehaviorBase : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            // The view is read at attach time, so it must already be set for the tree-list branch
            // to be chosen.
            if(AssociatedObject.View is TreeListView)
                ((TreeListView) AssociatedObject.View).CustomNodeFilter += OnGridControlCustomNodeFilter;
            else
                AssociatedObject.CustomRowFilter += OnGridControlCustomRowFilter;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject.View is TreeListView)
                ((TreeListView) AssociatedObject.View).CustomNodeFilter -= OnGridControlCustomNodeFilter;
            else
                AssociatedObject.CustomRowFilter -= OnGridControlCustomRowFilter;
            base.OnDetaching();
        }

        private void OnGridControlCustomNodeFilter(object pSender, TreeListNodeFilterEventArgs pTreeListNodeFilterEventArgs)
        {
            if (pTreeListNodeFilterEventArgs.Handled)
                return;

            var lSensorViewModel = pTreeListNodeFilterEventArgs.Node.Content as SensorViewModel;
            if (lSensorViewModel == null)
                return;

            ProcessEvent(lSensorViewModel, pHandled => pTreeListNodeFilterEventArgs.Handled = pHandled, pVisible => pTreeListNodeFilterEventArgs.Visible = pVisible);
        }

        private void OnGridControlCustomRowFilter(object pSender, RowFilterEventArgs pRowFilterEventArgs)
        {
            if (pRowFilterEventArgs.Handled)
                return;

            var lGridControl = pRowFilterEventArgs.Source;
            // ListSourceRowIndex indexes the data source, not the visible row order, which is why
            // GetRowByListIndex is used.
            var lSensorViewModel = lGridControl.GetRowByListIndex(pRowFilterEventArgs.ListSourceRowIndex) as SensorViewModel;
            if (lSensorViewModel == null)
                return;

            ProcessEvent(lSensorViewModel, pHandled => pRowFilterEventArgs.Handled = pHandled, pVisible => pRowFilterEventArgs.Visible = pVisible);
        }
        /// <summary>
        /// Implementations set Visible to decide the row and Handled to make the grid use that
        /// decision instead of its own filter criteria.
        /// </summary>
        protected abstract void ProcessEvent(SensorViewModel pSensorViewModel, Action<bool> pSetHandled, Action<bool> pSetVisible);
    }
}
