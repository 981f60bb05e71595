/*
 * Runs Command with the row object when a GridControl's data row is double-clicked with the left
 * button. For table and tree-list views, a hit test first drops clicks outside rows. The handle
 * must then be valid and non-negative before the row is fetched and passed to CanExecute and
 * Execute.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Utils;

namespace Cysaren.DevExpressComponents.Behaviors
{
	public class RowDoubleClickBehavior : Behavior<GridControl>
	{
		public static readonly DependencyProperty CommandProperty = DependencyPropertyManager.Register(
			 "Command",
			 typeof(ICommand),
			 typeof(RowDoubleClickBehavior)
		);

		public ICommand Command
		{
			get { return (ICommand)this.GetValue(RowDoubleClickBehavior.CommandProperty); }
			set { this.SetValue(RowDoubleClickBehavior.CommandProperty, value); }
		}

		protected override void OnAttached()
		{
			this.AssociatedObject.MouseDoubleClick += this.AssociatedObject_MouseDoubleClick;
		}

		private void AssociatedObject_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton != MouseButton.Left)
			{
				return;
			}

			var lGrid = ((GridControl)sender);

			// Clicks on parts of the view that are not rows, such as headers, are filtered out
			// here; other view types skip this check.
			var lView = lGrid.View as TableView;
			if (lView != null)
			{
				var lPoint = e.GetPosition(lView);
				if (lView.CalcHitInfo(lPoint).InRow == false)
					return;
			}

			var lTreeView = lGrid.View as TreeListView;
			if (lTreeView != null)
			{
				var lPoint = e.GetPosition(lTreeView);
				if (lTreeView.CalcHitInfo(lPoint).InRow == false)
					return;
			}

			var lRowHandle = lGrid.View.GetRowHandleByMouseEventArgs(e);

			if (lRowHandle == int.MinValue)
			{
				return;
			}

			// Besides int.MinValue, any negative handle is rejected, so only non-negative handles
			// reach GetRow.
			if (lRowHandle < 0)
			{
				return;
			}

			var lRow = lGrid.GetRow(lRowHandle);

			if (this.Command.CanExecute(lRow) == true)
			{
				this.Command.Execute(lRow);
			}
		}
	}
}
