/*
 * Gives table views the same drop-into-group rule as the card manager, so that rows dropped on a
 * group row are moved into its Children. Here the drop side runs through grid events wired in
 * OnAttached. HandleDragOver rejects positions with no target type, and HandleStartDrag blocks
 * drags from the data area or column headers. HandleDrop moves the rows once the target is
 * InsertRowsIntoGroup. PerformDropToViewCore decides the target and the marker the same way as in
 * the card manager.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using System;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
	public class CustomTableDragDropManager : GridDragDropManager
	{
		private static void HandleDrop(object pSource, GridDropEventArgs pEvent)
		{
			if (pEvent.DropTargetType != DropTargetType.InsertRowsIntoGroup)
			{
				return;
			}
			// The sender is cast to this class; this works because OnAttached subscribes this
			// handler only on instances of it.
			GridControl gridControl = ((CustomTableDragDropManager)pSource).GridControl;
			GroupViewModel targetRow = (GroupViewModel)pEvent.TargetRow;
			gridControl.BeginDataUpdate();
			// Rows are removed through the manager carried by the event, so rows dragged in from
			// another grid leave that grid.
			foreach (object current in pEvent.DraggedRows)
			{
				RowViewModelBase rowViewModelBase = (RowViewModelBase)current;
				pEvent.Manager.RemoveObject(current);
				targetRow.Children.Add(rowViewModelBase);
			}
			gridControl.EndDataUpdate();
			pEvent.Handled = true;
		}

		private static void HandleDragOver(object pSource, GridDragOverEventArgs pEvent)
		{
			DropTargetType dropTargetType = pEvent.DropTargetType;
			// Only a None target is refused; every other target type is left to the default
			// drag-over handling.
			if (dropTargetType == DropTargetType.None)
			{
				pEvent.AllowDrop = false;
				pEvent.Handled = true;
			}
		}

		private static void HandleStartDrag(object pSource, GridStartDragEventArgs pEvent)
		{
			TableViewHitTest hitTest = pEvent.HitInfo.HitTest;
			if (hitTest == TableViewHitTest.DataArea || hitTest == TableViewHitTest.ColumnHeader)
			{
				pEvent.CanDrag = false;
			}
		}

		/// <summary>
		/// A null element or a non-group row gives None, and so does a group being dragged; only
		/// other groups get InRow.
		/// </summary>
		protected override TableDragIndicatorPosition GetDragIndicatorPositionForRowElement(FrameworkElement pRowElement)
		{
			FrameworkElement rowElement = pRowElement;
			if (rowElement == null)
			{
				return TableDragIndicatorPosition.None;
			}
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

		protected override void OnAttached()
		{
			// The handlers are added before base.OnAttached runs.
			DragOver += new GridDragOverEventHandler(HandleDragOver);
			Drop += new GridDropEventHandler(HandleDrop);
			StartDrag += new GridStartDragEventHandler(HandleStartDrag);
			base.OnAttached();
		}

		protected override void PerformDropToViewCore(DragDropManagerBase pSourceManager)
		{
			GridViewHitInfoBase hitInfo = GetHitInfo(base.HitElement);
			// Unlike the card version, BanDrop also gets the target type worked out from the
			// current hit element.
			if (!BanDrop(hitInfo.RowHandle, hitInfo, pSourceManager, base.GetDropTargetTypeByHitElement(base.HitElement)))
			{
				int rowHandle = hitInfo.RowHandle;
				// For int.MinValue and the other two excluded handles, no marker is shown and the
				// drag info is cleared.
				if (rowHandle != int.MinValue && rowHandle != -999997 && rowHandle != -2147483647)
				{
					FrameworkElement rowElement = base.GetRowElement(base.HitElement);
					TableDragIndicatorPosition dragIndicatorPositionForRowElement = GetDragIndicatorPositionForRowElement(rowElement);
					if (dragIndicatorPositionForRowElement != TableDragIndicatorPosition.InRow)
					{
						ClearDragInfo(pSourceManager);
						return;
					}
					pSourceManager.SetDropTargetType(DropTargetType.InsertRowsIntoGroup);
					pSourceManager.ViewInfo.DropTargetRow = GridControl.GetRow(rowHandle);
					pSourceManager.ShowDropMarker(rowElement, dragIndicatorPositionForRowElement);
					return;
				}
			}
			ClearDragInfo(pSourceManager);
		}
	}
}
