/*
 * Keeps the selected item reachable in a tree list. Whenever the owning data control's selection
 * changes, the node for the new item is looked up and each of its collapsed ancestors is expanded.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System.Windows.Interactivity;
    using DevExpress.Xpf.Grid;

    public class ExpandToSelectedItemBehavior : Behavior<TreeListView> {
        /// <summary>
        /// Kept from attach time so that detaching unsubscribes from the same control the handler
        /// was added to.
        /// </summary>
        private DataControlBase mDataControl;

        protected override void OnAttached() {
            mDataControl = AssociatedObject.DataControl;
            mDataControl.SelectedItemChanged += DataControlOnSelectedItemChanged;

            base.OnAttached();
        }

        protected override void OnDetaching() {
            mDataControl.SelectedItemChanged -= DataControlOnSelectedItemChanged;
            base.OnDetaching();
        }

        private void DataControlOnSelectedItemChanged(object pSender, SelectedItemChangedEventArgs pEventArgs) {
            // Gives null when the new item has no node in this tree, and then nothing is expanded.
            TreeListNode node = AssociatedObject.GetNodeByContent(pEventArgs.NewItem);

            if (node != null) {
                ExpandNodeParents(node);
            }
        }

        /// <summary>
        /// Climbs upward to the root, expanding every collapsed ancestor along the way, since an
        /// expanded ancestor may still sit beneath a collapsed one.
        /// </summary>
        private static void ExpandNodeParents(TreeListNode pNode) {
            while (pNode.ParentNode != null) {
                bool isParentExpanded = pNode.ParentNode.IsExpanded;

                if (!isParentExpanded) {
                    pNode.ParentNode.IsExpanded = true;
                    pNode = pNode.ParentNode;
                } else {
                    pNode = pNode.ParentNode;
                }
            }
        }
    }
}
