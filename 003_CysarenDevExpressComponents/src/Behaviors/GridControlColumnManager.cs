/*
 * Fills a bar sub-menu with one check item per column of the given GridControl, ordered by header.
 * GridControl must be set before the behavior attaches, and the columns are read only at that
 * point. Movable columns get a check item bound two-way to their Visible flag; the other columns
 * show as checked and disabled.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Interactivity;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;

    public class GridControlColumnManager : Behavior<BarSubItem> {
        public GridControl GridControl { get; set; }

        protected override void OnAttached() {
            InitializeBarSubItems();
            base.OnAttached();
        }

        private void InitializeBarSubItems() {
            var columns = GridControl.Columns.OrderBy(pX => pX.Header).ToList();
            foreach (GridColumn column in columns) {
                BarCheckItem barCheckItem = new BarCheckItem { Content = column.Header };
                AssociatedObject.Items.Add(barCheckItem);
                // Columns that cannot be moved cannot be hidden from this menu either.
                if (column.ActualAllowMoving) {
                    Binding isCheckedBinding = new Binding {
                        Source = column,
                        Path = new PropertyPath(nameof(GridColumn.Visible)),
                        Mode = BindingMode.TwoWay
                    };
                    barCheckItem.SetBinding(BarCheckItem.IsCheckedProperty, isCheckedBinding);
                } else {
                    barCheckItem.IsChecked = true;
                    barCheckItem.IsEnabled = false;
                }
            }
        }
    }
}
