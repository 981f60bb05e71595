/*
 * Restricts a tree list to groups, both in what it shows and in what can be selected. Its filter
 * hides every node whose content is not a GroupViewModel. When the current item becomes a
 * SensorViewModel, the selection moves to that sensor's Parent. Both handlers are hooked up when
 * the behavior is attached.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView {
    class GroupsOnlyBehavior : Behavior<TreeListView> {
        protected override void OnAttached() {
            AssociatedObject.CustomNodeFilter += new TreeListNodeFilterEventHandler(AssociatedObject_CustomNodeFilter);
            AssociatedObject.DataControl.CurrentItemChanged += new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(DataControl_CurrentItemChanged);
            base.OnAttached();
        }

        private static void DataControl_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e) {
            DataControlBase dc = (DataControlBase)sender;

            SensorViewModel newSensorViewModel = e.NewItem as SensorViewModel;
            if (newSensorViewModel == null) {
                return;
            }

            dc.SelectedItem = newSensorViewModel.Parent;
            e.Handled = true;
        }

        private static void AssociatedObject_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e) {
            GroupViewModel groupCM = (e.Node.Content as GroupViewModel);
            if (groupCM != null) {
                return;
            }

            // Group nodes return early and keep their default visibility. Every other node is
            // hidden and the event is marked handled.
            e.Visible = false;
            e.Handled = true;
        }
    }
}
