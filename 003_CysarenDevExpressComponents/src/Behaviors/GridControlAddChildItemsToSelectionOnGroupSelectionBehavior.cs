/*
 * Extends group-row selection in a GridControl to the group's child rows. Each selection change
 * reads the currently selected handles. Newly selected group rows get their direct children
 * selected, and tracked groups that are no longer selected get their children unselected. The list
 * of tracked group handles is shared by both passes, so each group's children are selected once
 * and unselected once.
 */
namespace Cysaren.DevExpressComponents.Behaviors {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interactivity;
    using DevExpress.Xpf.Grid;

    public class GridControlAddChildItemsToSelectionOnGroupSelectionBehavior : Behavior<GridControl> {
        /// <summary>
        /// Handles of group rows whose children this behavior has selected; a handle is removed
        /// from the list when its children are unselected.
        /// </summary>
        private List<int> mSelectedGroupHandles;

        protected override void OnAttached() {
            base.OnAttached();

            mSelectedGroupHandles = new List<int>();

            AssociatedObject.SelectionChanged += AssociatedObjectOnSelectionChanged;
        }

        private void AssociatedObjectOnSelectionChanged(object pSender, GridSelectionChangedEventArgs pEventArgs) {
            switch (pEventArgs.Action) {
                case System.ComponentModel.CollectionChangeAction.Add: {
                    AddGroupChildRows();
                    return;
                }
                case System.ComponentModel.CollectionChangeAction.Remove: {
                    RemoveGroupChildRows();
                    return;
                }
                // A refresh gives no direction, so both passes run: newly selected groups are
                // expanded into the selection first, then groups that were dropped are cleared.
                case System.ComponentModel.CollectionChangeAction.Refresh: {
                    UpdateData();
                    return;
                }
            }
        }

        private void UpdateData() {
            int[] selectedRowHandles = AssociatedObject.GetSelectedRowHandles();
            AddGroupChildRows(selectedRowHandles);
            RemoveGroupChildRows(selectedRowHandles);
        }

        private void AddGroupChildRows() {
            int[] selectedRowHandles = AssociatedObject.GetSelectedRowHandles();
            AddGroupChildRows(selectedRowHandles);
        }

        private void RemoveGroupChildRows() {
            int[] selectedRowHandles = AssociatedObject.GetSelectedRowHandles();
            RemoveGroupChildRows(selectedRowHandles);
        }

        private void AddGroupChildRows(int[] pSelectedRowHandles) {
            // BeginSelection and EndSelection bracket the many SelectItem calls into one selection
            // update.
            AssociatedObject.BeginSelection();

            foreach (int selectedRowHandle in pSelectedRowHandles) {
                // The list check stops an already tracked group from selecting its children again
                // when a later addition runs this pass.
                if (AssociatedObject.IsGroupRowHandle(selectedRowHandle) && mSelectedGroupHandles.Contains(selectedRowHandle) == false) {
                    mSelectedGroupHandles.Add(selectedRowHandle);

                    int childRowCount = AssociatedObject.GetChildRowCount(selectedRowHandle);
                    for (int i = 0; i < childRowCount; i++) {
                        int newSelectedRowHandle = AssociatedObject.GetChildRowHandle(selectedRowHandle, i);
                        AssociatedObject.SelectItem(newSelectedRowHandle);
                    }
                }
            }

            AssociatedObject.EndSelection();
        }

        private void RemoveGroupChildRows(int[] pSelectedRowHandles) {
            AssociatedObject.BeginSelection();

            // Runs backwards because RemoveAt shifts the later entries. Example: groups A and B
            // are tracked and the selection holds only B; at i=1 B is kept, and at i=0 A's
            // children are unselected and A is removed.
            for (int i = mSelectedGroupHandles.Count - 1; i >= 0; i--) {
                int selectedGroupHandle = mSelectedGroupHandles[i];
                if (pSelectedRowHandles.Contains(selectedGroupHandle) == false) {
                    int childRowCount = AssociatedObject.GetChildRowCount(selectedGroupHandle);

                    for (int j = 0; j < childRowCount; j++) {
                        int rowHandle = AssociatedObject.GetChildRowHandle(selectedGroupHandle, j);
                        AssociatedObject.UnselectItem(rowHandle);
                    }
                    mSelectedGroupHandles.RemoveAt(i);
                }
            }

            AssociatedObject.EndSelection();
        }
    }
}
