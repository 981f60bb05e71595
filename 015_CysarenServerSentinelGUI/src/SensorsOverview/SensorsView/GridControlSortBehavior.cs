/*
 * A WPF behavior that takes over column sorting for a DevExpress GridControl. On attach it
 * subscribes to CustomColumnSort on the grid's TreeListView if the view is one, otherwise on the
 * grid itself. On detach it unsubscribes from whichever source the view type then selects. Both
 * handlers turn the event into two row objects and call CustomSort. CustomSort compares two sensor
 * rows by typed properties and two group rows by name, and orders a group row against a sensor row
 * according to the sort order.
 */
using System.Linq;
using JetBrains.Annotations;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Cysaren.ServerSentinel.Sensors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
    /// <summary>
    /// Sensor list sorting.
    /// </summary>
    internal class GridControlSortBehavior : System.Windows.Interactivity.Behavior<GridControl>
    {
        #region Static methods

        /// <summary>
        /// Uses the node Content objects as rows and always passes isGrouped as false, so the
        /// Name-grouping shortcut in CustomSort never applies to tree lists.
        /// </summary>
        private static void Custom_Sort_TreeList(object sender, TreeListCustomColumnSortEventArgs e)
        {
            e.Result = CustomSort(e.Value1, e.Value2, e.Node1.Content, e.Node2.Content, e.Column.FieldName,
                                  e.SortOrder, false);
            // Setting Handled makes the grid use e.Result instead of its own comparison.
            e.Handled = true;
        }

        private static void Custom_Sort_GridControl(object sender, CustomColumnSortEventArgs e)
        {
            var grid = (GridControl) sender;
            e.Handled = true;
            // The event carries list-source indices, so they are turned into row objects so that
            // CustomSort can test their view model types.
            var row1 = grid.GetRowByListIndex(e.ListSourceRowIndex1);
            var row2 = grid.GetRowByListIndex(e.ListSourceRowIndex2);
            e.Result = CustomSort(e.Value1, e.Value2, row1, row2, e.Column.FieldName, e.SortOrder, e.Column.IsGrouped);
        }
        private static int CustomSort(object value1, object value2, object row1, object row2, [NotNull] string fieldName, 
            DevExpress.Data.ColumnSortOrder sortOrder, bool isGrouped)
        {
            // When grouping by a column whose field name ends in Name, the raw cell values are
            // compared and the row types are ignored.
            if (isGrouped && fieldName.EndsWith(((RowViewModelBase) null).GetPropertyName(x => x.Name), System.StringComparison.Ordinal))
                return System.Collections.Comparer.Default.Compare(value1, value2);
            var sensorViewModel1 = row1 as SensorViewModel;
            SensorViewModel sensorViewModel2;
            if ((sensorViewModel2 = row2 as SensorViewModel) != null && sensorViewModel1 != null)
            {
                // Field names are matched by ordinal suffix, so a field path ending in the
                // property name also matches.
                if (fieldName.EndsWith(sensorViewModel2.GetPropertyName(x => x.LastCheckTime), System.StringComparison.Ordinal))
                    return System.Collections.Comparer.Default.Compare(sensorViewModel1.LastCheckTime, sensorViewModel2.LastCheckTime);
                if (fieldName.EndsWith(sensorViewModel2.GetPropertyName(x => x.LastErrorCheckTime), System.StringComparison.Ordinal))
                    return System.Collections.Comparer.Default
                                    .Compare(sensorViewModel1.LastErrorCheckTime, sensorViewModel2.LastErrorCheckTime);
                if (fieldName.EndsWith(sensorViewModel2.GetPropertyName(x => x.LastWarningCheckTime), System.StringComparison.Ordinal))
                    return System.Collections.Comparer.Default
                                    .Compare(sensorViewModel1.LastWarningCheckTime, sensorViewModel2.LastWarningCheckTime);
                // The status-string column is ordered by LastStatus, not by the displayed text.
                if (fieldName.EndsWith(sensorViewModel2.GetPropertyName(x => x.LastStatusString), System.StringComparison.Ordinal))
                    return System.Collections.Comparer.Default.Compare(sensorViewModel1.LastStatus, sensorViewModel2.LastStatus);
                if (fieldName.EndsWith(sensorViewModel2.GetPropertyName(x => x.CheckInterval), System.StringComparison.Ordinal))
                {
                    // When both sensors have a cron trigger, they are ordered by TriggerType,
                    // because neither needs to have an interval.
                    if (sensorViewModel1.Sensor.Triggers.Any(x => x is CronTrigger) && sensorViewModel2.Sensor.Triggers.Any(x => x is CronTrigger))
                        return System.Collections.Comparer.Default.Compare(sensorViewModel1.TriggerType, sensorViewModel2.TriggerType);
                    // Takes the first IntervalTrigger's Interval, or null if there is none.
                    // Comparer.Default sorts null before any non-null value and treats two nulls
                    // as equal.
                    var interval1 = sensorViewModel1.Sensor.Triggers.OfType<IntervalTrigger>().FirstOrDefault()?.Interval;
                    var interval2 = sensorViewModel2.Sensor.Triggers.OfType<IntervalTrigger>().FirstOrDefault()?.Interval;
                    return System.Collections.Comparer.Default.Compare(interval1, interval2);

                }
                // Any other column falls back to comparing the cell values.
                return System.Collections.Comparer.Default.Compare(value1, value2);
            }
            var groupViewModel1 = row1 as GroupViewModel;
            var groupViewModel2 = row2 as GroupViewModel;
            // Two group rows are ordered by Name whatever column is sorted.
            if (groupViewModel1 != null && groupViewModel2 != null)
                return System.Collections.Comparer.Default.Compare(groupViewModel1.Name, groupViewModel2.Name);
            // A group row against a non-group row: -1 when ascending, 1 otherwise. The next branch
            // mirrors this with the operands swapped.
            if (groupViewModel1 != null)
            {
                if (sortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                    return -1;
                return 1;
            }
            if (groupViewModel2 != null)
            {
                if (sortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                    return 1;
                return -1;
            }
            // Reached when neither pair matched, for example one sensor row and a row of another
            // type. Such rows compare equal.
            return 0;
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// The overriding method invoked after the behavior has been attached.
        /// </summary>
        protected override void OnAttached()
        {
            // The event source depends on the view type at attach time, and OnDetaching checks the
            // same condition to unsubscribe.
            var gridView = AssociatedObject.View as TreeListView;
            if (gridView != null)
                gridView.CustomColumnSort += Custom_Sort_TreeList;
            else
                AssociatedObject.CustomColumnSort += Custom_Sort_GridControl;
            base.OnAttached();
        }

        /// <summary>
        /// The overriding method invoked when the behavior is being detached.
        /// </summary>
        protected override void OnDetaching()
        {
            var gridView = AssociatedObject.View as TreeListView;
            if (gridView != null)
                gridView.CustomColumnSort -= Custom_Sort_TreeList;
            else
                AssociatedObject.CustomColumnSort -= Custom_Sort_GridControl;
            base.OnDetaching();
        }

        #endregion
    }
}
