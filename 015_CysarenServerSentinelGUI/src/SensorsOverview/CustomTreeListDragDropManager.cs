/*
 * Restricts where rows can be dropped in the DevExpress tree list. Drops with no target are
 * refused, as are drops into a node that is itself among the dragged rows. All other drop target
 * types keep the default behaviour.
 */
using System.Collections;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
	public class CustomTreeListDragDropManager : TreeListDragDropManager
	{
		protected override void OnAttached()
		{
			DragOver += OnDragOver;
			base.OnAttached();
		}

		static private void OnDragOver(object sender, TreeListDragOverEventArgs e)
		{
			switch (e.DropTargetType)
			{
				case DropTargetType.None:
					e.AllowDrop = false;
					e.Handled = true;
					break;

				case DropTargetType.InsertRowsIntoNode:

					IList draggedRows = e.DraggedRows;

					// Dragged rows may arrive as TreeListNode objects. They are unwrapped to their
					// Content so they can be compared with the target node's data; only the first
					// row is checked to decide this.
					if (draggedRows[0] is TreeListNode)
					{
						draggedRows = draggedRows.Cast<TreeListNode>().Select(item => item.Content).ToList();
					}

					if (draggedRows.Contains(e.TargetNode.Content))
					{
						e.AllowDrop = false;
						e.Handled = true;
					}
					break;
			}
		}
	}
}
