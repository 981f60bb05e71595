/*
 * Lets cards in a card view be dropped onto group cards so that the dragged rows become children
 * of that group. While the pointer moves, PerformDropToViewCore asks
 * GetDragIndicatorPositionForRowElement about the card under it. Only a group card that is not
 * itself being dragged gets an in-row marker, with the source manager's target set to
 * InsertRowsIntoGroup; anything else clears the drag info. OnDrop works out the target type again
 * from the hit element and moves rows only for InsertRowsIntoGroup. Drags that start on the data
 * area or on a column header are refused.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using System;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
	public class CustomCardDragDropManager : Cysaren.DevExpressComponents.Behaviors.CardDragDropManager
	{
		/// <summary>
		/// Gives InRow only when the element's row is a GroupViewModel that is not among the
		/// dragged rows, so a group can never be dropped into itself; a null element or a non-group
		/// row gives None.
		/// </summary>
		protected override TableDragIndicatorPosition GetDragIndicatorPositionForRowElement(FrameworkElement pRowElement)
		{
			FrameworkElement rowElement = pRowElement;
			if (rowElement == null)
			{
				return TableDragIndicatorPosition.None;
			}
			// A direct cast, so a DataContext that is not RowData throws InvalidCastException
			// instead of returning None.
			RowData rowData = (RowData)pRowElement.DataContext;
			GroupViewModel item = rowData.Row as GroupViewModel;
			if (item == null)
			{
				return TableDragIndicatorPosition.None;
			}
			if (!base.DraggingRows.Contains(item))
			{
				return TableDragIndicatorPosition.InRow;
			}
			return TableDragIndicatorPosition.None;
		}

		protected override void OnDrop(DragDropManagerBase pSourceManager, UIElement pSource, Point pPoint)
		{
			UIElement visibleHitTestElement = GetVisibleHitTestElement(pPoint);
			DropTargetType dropTargetTypeByHitElement = GetDropTargetTypeByHitElement(visibleHitTestElement);
			if (dropTargetTypeByHitElement != DropTargetType.InsertRowsIntoGroup)
			{
				return;
			}
			// The grid is this view's own, because the hit row handle belongs to this view even
			// when the dragged rows come from another view.
			GridControl gridControl = GridControl;
			CardViewHitInfo hitInfo = (CardViewHitInfo)GetHitInfo(visibleHitTestElement);
			GroupViewModel targetRow = (GroupViewModel)gridControl.GetRow(hitInfo.RowHandle);
			// The begin/end pair wraps every move, so the grid refreshes once after all rows have
			// been moved rather than once per row.
			gridControl.BeginDataUpdate();
			foreach (object current in pSourceManager.DraggingRows)
			{
				RowViewModelBase rowViewModelBase = (RowViewModelBase)current;
				// Each row leaves its source manager before it joins the group's Children, so it
				// is never listed in both places.
				pSourceManager.RemoveObject(current);
				targetRow.Children.Add(rowViewModelBase);
			}
			gridControl.EndDataUpdate();
		}

		protected override void PerformDropToViewCore(DragDropManagerBase pSourceManager)
		{
			GridViewHitInfoBase hitInfo = GetHitInfo(base.HitElement);
			if (!BanDrop(hitInfo.RowHandle, hitInfo, pSourceManager))
			{
				int rowHandle = hitInfo.RowHandle;
				// Besides int.MinValue, two other fixed handles are excluded; for all three the
				// code falls through and clears the drag info.
				if (rowHandle != int.MinValue && rowHandle != -999997 && rowHandle != -2147483647)
				{
					FrameworkElement rowElement = GetRowElement(base.HitElement);
					TableDragIndicatorPosition dragIndicatorPositionForRowElement = GetDragIndicatorPositionForRowElement(rowElement);
					if (dragIndicatorPositionForRowElement != TableDragIndicatorPosition.InRow)
					{
						ClearDragInfo(pSourceManager);
						return;
					}
					pSourceManager.SetDropTargetType(DropTargetType.InsertRowsIntoGroup);
					// The target row is stored on the source manager's view info, which is where
					// the drop later looks for it.
					pSourceManager.ViewInfo.DropTargetRow = GridControl.GetRow(rowHandle);
					pSourceManager.ShowDropMarker(rowElement, dragIndicatorPositionForRowElement);
					return;
				}
			}
			ClearDragInfo(pSourceManager);
		}

		protected override StartDragEventArgs RaiseStartDragEvent(DevExpress.Xpf.Core.IndependentMouseEventArgs pEventArgs)
		{
			// Uses the hit info taken at mouse down and only falls back to hit testing the current
			// event when none was recorded.
			GridViewHitInfoBase hitInfoBase = MouseDownHitInfo;
			if (hitInfoBase == null)
			{
				hitInfoBase = GetHitInfo(pEventArgs);
			}
			CardViewHitTest hitTest = ((CardViewHitInfo)hitInfoBase).HitTest;
			// Returns arguments with CanDrag false for these two areas; every other hit test is
			// decided by the base class.
			if (hitTest == CardViewHitTest.DataArea || hitTest == CardViewHitTest.ColumnHeader)
			{
				StartDragEventArgs startDragEventArgs = new StartDragEventArgs();
				startDragEventArgs.CanDrag = false;
				return startDragEventArgs;
			}
			return base.RaiseStartDragEvent(pEventArgs);
		}
	}
}
