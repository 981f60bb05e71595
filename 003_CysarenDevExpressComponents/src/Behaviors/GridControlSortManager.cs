/*
 * Fills a DevExpress bar sub-menu with a check item for each grid column, ordered by header, then
 * a separator and ascending and descending toggles, all of which drive sorting on the assigned
 * GridControl. Picking a column clears existing sorting and sorts by that column alone, using the
 * last direction seen. The direction toggles change the direction of the sorted column with the
 * highest sort index. After each grid sort, the toggles and the remembered direction are refreshed
 * from that same column.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Interactivity;
    using DevExpress.Data;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using Cysaren.UI.Commands;
    using Cysaren.UI.Converters;
    public class GridControlSortManager : Behavior<BarSubItem> {
        private BarCheckItem ascendingButton;
        private BarCheckItem descendingButton;
        /// <summary>
        /// Set only by RefreshSortOrderButtons; while null, column picks sort ascending.
        /// </summary>
        private ColumnSortOrder? lastSortOrder;

        /// <summary>
        /// Must be set before attaching, since OnAttached reads its columns and subscribes to its
        /// EndSorting event.
        /// </summary>
        public GridControl GridControl { get; set; }

        protected override void OnAttached() {
            this.AppendSortByColumnButtons();
            this.AssociatedObject.Items.Add(new BarItemSeparator());
            this.AppendSortOrderButtons();
            // Subscribed after the toggles exist, because the handler writes to ascendingButton
            // and descendingButton.
            this.GridControl.EndSorting += this.OnGridControlEndSorting;
            base.OnAttached();
        }

        protected override void OnDetaching() {
            this.GridControl.EndSorting -= this.OnGridControlEndSorting;
            base.OnDetaching();
        }

        private void OnGridControlEndSorting(object sender, RoutedEventArgs e) { this.RefreshSortOrderButtons();
        }

        private void OnColumnSortOrderButtonExecute(ColumnSortOrder order) {
            // Ordering by SortIndex and taking the last element targets the innermost sort key;
            // the commands' can-execute check requires at least one SortInfo entry.
            this.GridControl.Columns.Where(x => x.IsSorted).OrderBy(x => x.SortIndex).Last().SortOrder = order;
        }

        private void OnSortByColumnButtonExecute(GridColumn column) {
            var order = this.lastSortOrder ?? ColumnSortOrder.Ascending;
            // Clearing first makes the chosen column the only sort key instead of adding it to the
            // existing ones.
            this.GridControl.ClearSorting();
            this.GridControl.SortBy(column, order);
        }

        private void AppendSortByColumnButtons() {
            foreach (var column in this.GridControl.Columns.OrderBy(x => x.Header).ToList()) {
                var item = this.CreateColumnMenuItem(column);
                this.AssociatedObject.Items.Add(item);
                item.SetBinding(BarCheckItem.IsCheckedProperty, CreateIsCheckedBindingForSortByColumnButton(column));
            }
        }

        private BarCheckItem CreateColumnMenuItem(BaseColumn column) {
            var item = new BarCheckItem();
            item.Command = new DelegateCommand<GridColumn>(this.OnSortByColumnButtonExecute, null);
            item.CommandParameter = column;
            item.Content = column.Header;
            return item;
        }

        /// <summary>
        /// IsChecked is true when SortOrder is not None: the enum is compared with None and the
        /// result inverted. The Explicit trigger keeps a click from writing back to SortOrder, so
        /// the command does the sorting.
        /// </summary>
        private static Binding CreateIsCheckedBindingForSortByColumnButton(GridColumn column) {
            var result = new Binding();
            result.Source = column;
            result.Path = new PropertyPath("SortOrder");
            result.ConverterParameter = ColumnSortOrder.None;
            result.Mode = BindingMode.TwoWay;
            result.Converter = new ValueConverterGroup { new EnumToBooleanConverter(), new InverseBooleanConverter() };
            result.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            return result;
        }
        private void AppendSortOrderButtons() {
            this.ascendingButton = new BarCheckItem { Command = new DelegateCommand<ColumnSortOrder>(this.OnColumnSortOrderButtonExecute, x => this.GridControl.SortInfo.Any()), CommandParameter = ColumnSortOrder.Ascending, Content = GridControlSortManagerResources.Button_Ascending_Content, IsThreeState = true };
            this.AssociatedObject.Items.Add(this.ascendingButton);
            this.descendingButton = new BarCheckItem { Command = new DelegateCommand<ColumnSortOrder>(this.OnColumnSortOrderButtonExecute, x => this.GridControl.SortInfo.Any()), CommandParameter = ColumnSortOrder.Descending, Content = GridControlSortManagerResources.Button_Descending_Content, IsThreeState = true };
            this.AssociatedObject.Items.Add(this.descendingButton);
            // Sets the initial check state when the grid is already sorted.
            this.RefreshSortOrderButtons();
        }

        private void RefreshSortOrderButtons()
        {
            var column = this.GridControl.Columns.Where(x => x.SortOrder != ColumnSortOrder.None).OrderBy(x => x.SortIndex).ToList().LastOrDefault();
            // With no sorted column, the toggles and lastSortOrder keep their previous values.
            if (column == null)
            {
                return;
            }

            // Example: A (SortIndex 0, Ascending) and B (SortIndex 1, Descending) select B, so
            // descending is checked and remembered.
            var sortOrder = column.SortOrder;
            if (sortOrder == ColumnSortOrder.Ascending)
            {
                this.ascendingButton.IsChecked = true;
                this.descendingButton.IsChecked = false;
                this.lastSortOrder = ColumnSortOrder.Ascending;
            }
            else if (column.SortOrder == ColumnSortOrder.Descending)
            {
                this.ascendingButton.IsChecked = false;
                this.descendingButton.IsChecked = true;
                this.lastSortOrder = ColumnSortOrder.Descending;
            }
        }
    }
}
