/*
 * Lets a click on empty space in a DevExpress grid view clear the grid's selection. On attach it
 * hooks PreviewMouseDown of the grid's current view, hit-tests the clicked element, and clears
 * SelectedItems when a card view reports the area below the card rows, or a table or tree-list
 * view reports the data area.
 */
using System.Windows;
using System.Windows.Interactivity;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView {
    public class ClearSelectionOnDataAreaClickBehavior : Behavior<GridControl> {
        protected override void OnAttached() {
            var lView = this.AssociatedObject.View;
            // The preview handler runs while the event tunnels, before the view handles the click
            // itself. It never marks the event handled, so normal click processing still follows.
            lView.PreviewMouseDown += (s, e) => {
              DataViewBase lGv = s as DataViewBase;
              if (lGv != null) {
                CardView lCv = lGv as CardView;
                if (lCv != null) {
                  CardViewHitInfo lHitInfo = lCv.CalcHitInfo((DependencyObject)e.OriginalSource);
                  if (lHitInfo.HitTest == CardViewHitTest.CardAreaBelowRows) {
                    lCv.Grid.SelectedItems.Clear();
                  }
                }

                TableView lTv = lGv as TableView;
                if (lTv != null) {
                  TableViewHitInfo lHitInfo = lTv.CalcHitInfo((DependencyObject)e.OriginalSource);
                  if (lHitInfo.HitTest == TableViewHitTest.DataArea) {
                    lTv.Grid.SelectedItems.Clear();
                  }
                }

                TreeListView lTlv = lGv as TreeListView;
                if (lTlv != null) {
                  TreeListViewHitInfo lHitInfo = lTlv.CalcHitInfo((DependencyObject)e.OriginalSource);
                  if (lHitInfo.HitTest == TreeListViewHitTest.DataArea) {
                    lTlv.DataControl.SelectedItems.Clear();
                  }
                }
              }
            };

            base.OnAttached();
        }
    }
}
