/*
 * Turns a DevExpress BarSubItem into a grouping menu for a GridControl. The menu has one check
 * item per column, sorted by header and bound to that column's IsGrouped, followed by ascending
 * and descending sort check items and a clear-grouping button, with separators between the
 * sections. Clicking a column item toggles grouping on that column, and new groups take the
 * remembered shared sort order. After each grouping change, the EndGrouping handler works out
 * whether all grouped columns share one sort order and updates the sort items and the remembered
 * order to match. GridControl must be set before the behavior attaches, because OnAttached reads
 * its columns and subscribes to it.
 */
namespace Cysaren.DevExpressComponents.Behaviors
{
    using DevExpress.Data;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using ExtensionMethods;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Interactivity;
    using UI.Commands;

    public class GridControlGroupManager : Behavior<BarSubItem>
    {
        #region Fields
        private BarCheckItem _barCheckItem_SortAsc;
        private BarCheckItem _barCheckItem_SortDesc;
        /// <summary>
        /// Null when the grouped columns mix ascending and descending; otherwise the order used for
        /// newly grouped columns.
        /// </summary>
        private ColumnSortOrder? _columnSortOrder;
        #endregion

        #region Properties
        public GridControl GridControl { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The call order fixes the menu layout. Columns are read once here, so columns added to
        /// the grid later get no menu item.
        /// </summary>
        protected override void OnAttached()
        {
            AddGridColumns();
            CreateSeparator_BarItem();
            CreateAscSort_BarItem();
            CreateDescSort_BarItem();
            CreateSeparator_BarItem();
            CreateUngroup_BarItem();
            // Subscribed only after the sort items exist, because the handler writes to both of
            // them.
            GridControl.EndGrouping += GridControl_EndGrouping;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            GridControl.EndGrouping -= GridControl_EndGrouping;
            base.OnDetaching();
        }

        private void GridControl_EndGrouping(object sender, RoutedEventArgs e)
        {
            var gridControl = (GridControl)sender;
            var columns = gridControl.Columns.Where(x => x.IsGrouped).OrderBy(x => x.GroupIndex).ToList();

            // All returns true on an empty list, so after ungrouping everything the ascending item
            // is checked and the order resets to Ascending.
            if (columns.All(x => x.SortOrder == ColumnSortOrder.Ascending))
            {
                _barCheckItem_SortAsc.IsChecked = true;
                _barCheckItem_SortDesc.IsChecked = false;
                _columnSortOrder = ColumnSortOrder.Ascending;
                return;
            }

            if (columns.All(x => x.SortOrder == ColumnSortOrder.Descending))
            {
                _barCheckItem_SortAsc.IsChecked = false;
                _barCheckItem_SortDesc.IsChecked = true;
                _columnSortOrder = ColumnSortOrder.Descending;
                return;
            }
            // With IsThreeState set, null shows both items as indeterminate for mixed orders.
            _barCheckItem_SortAsc.IsChecked = null;
            _barCheckItem_SortDesc.IsChecked = null;
            _columnSortOrder = null;
        }

        private void CreateUngroup_BarItem()
        {
            // The command can execute only while the grid has at least one group.
            var barButtonItem_Ungroup = new BarButtonItem
            {
                Command = new DelegateCommand(() => GridControl.ClearGrouping(), () => GridControl.IsGrouped),
                Content = GridControlGroupManagerResources.Button_ClearGrouping_Content
            };

            AssociatedObject.Items.Add(barButtonItem_Ungroup);
        }

        private void CreateAscSort_BarItem()
        {
            _barCheckItem_SortAsc = new BarCheckItem
            {
                Command = new DelegateCommand<ColumnSortOrder>(OnChangeSortCommandExecuted, x => GridControl.IsGrouped),
                CommandParameter = ColumnSortOrder.Ascending,
                Content = GridControlGroupManagerResources.Button_Ascending_Content,
                IsThreeState = true
            };
            AssociatedObject.Items.Add(_barCheckItem_SortAsc);
        }

        private void CreateDescSort_BarItem()
        {
            _barCheckItem_SortDesc = new BarCheckItem
            {
                Command = new DelegateCommand<ColumnSortOrder>(OnChangeSortCommandExecuted, x => GridControl.IsGrouped),
                CommandParameter = ColumnSortOrder.Descending,
                Content = GridControlGroupManagerResources.Button_Descending_Content,
                IsThreeState = true
            };
            AssociatedObject.Items.Add(_barCheckItem_SortDesc);
        }

        private void AddGridColumns()
        {
            foreach (var column in GridControl.Columns.OrderBy(x => x.Header).ToList())
            {
                var barCheckItem_GroupColumn = new BarCheckItem
                {
                    Command = new DelegateCommand<GridColumn>(OnGroupingQueryCommandExecuted),
                    CommandParameter = column,
                    Content = column.Header
                };
                AssociatedObject.Items.Add(barCheckItem_GroupColumn);
                // OneWay binding means the check mark only mirrors the column's IsGrouped state;
                // the actual grouping change is made by the command.
                var binding = new Binding
                {
                    Mode = BindingMode.OneWay,
                    Source = column,
                    Path = new PropertyPath(nameof(GridColumn.IsGrouped))
                };
                barCheckItem_GroupColumn.SetBinding(BarCheckItem.IsCheckedProperty, binding);
            }
        }

        private void CreateSeparator_BarItem()
        {
            AssociatedObject.Items.Add(new BarItemSeparator());
        }

        private void OnChangeSortCommandExecuted(ColumnSortOrder columnSortOrder)
        {
            // Applies the chosen order to every grouped column at once, so after this all grouped
            // columns share one order.
            GridControl.Columns.Where(x => x.IsGrouped).ForEach(x => x.SortOrder = columnSortOrder);
        }

        private void OnGroupingQueryCommandExecuted(GridColumn column)
        {
            var isGrouped = column.IsGrouped;
            if (isGrouped)
            {
                GridControl.UngroupBy(column);
                return;
            }
            // Example: if the grouped columns are all descending, the new column is also grouped
            // descending; if the orders are mixed, the fallback is Ascending.
            var sortOrder = _columnSortOrder ?? ColumnSortOrder.Ascending;
            GridControl.GroupBy(column, sortOrder, false);
        }
        #endregion
    }
}
