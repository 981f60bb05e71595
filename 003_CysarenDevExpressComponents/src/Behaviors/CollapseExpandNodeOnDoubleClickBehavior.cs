/*
 * Toggles a tree list node between expanded and collapsed when its row is double-clicked,
 * subscribing when attached and unsubscribing when detached.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System.Windows.Interactivity;
    using DevExpress.Xpf.Grid;

    public class CollapseExpandNodeOnDoubleClickBehavior : Behavior<TreeListView> {
        protected override void OnAttached() {
            AssociatedObject.RowDoubleClick += AssociatedObjectOnRowDoubleClick;
            base.OnAttached();
        }

        protected override void OnDetaching() {
            AssociatedObject.RowDoubleClick -= AssociatedObjectOnRowDoubleClick;
            base.OnDetaching();
        }

        /// <summary>
        /// Static because it keeps no per-instance state: the view is taken from the sender.
        /// </summary>
        private static void AssociatedObjectOnRowDoubleClick(object pSender, RowDoubleClickEventArgs pE) {
            var treeListView = (TreeListView)pSender;
            // The double click may not hit a row with a node; a click elsewhere may give no node
            // here.
            TreeListNode node = treeListView.GetNodeByRowHandle(pE.HitInfo.RowHandle);
            if (node == null) {
                return;
            }

            // Flips the current state of the node that was hit, and of no other node.
            if (node.IsExpanded) {
                treeListView.CollapseNode(node.RowHandle);
            } else {
                treeListView.ExpandNode(node.RowHandle);
            }
        }
    }
}
