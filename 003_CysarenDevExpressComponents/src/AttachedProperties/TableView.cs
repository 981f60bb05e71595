/*
 * Gives a DevExpress TableView a right-click context menu over its data area. The menu is created
 * on the first read of a read-only attached property, whose getter returns the menu's item
 * collection so items can be added to it.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

using Cysaren.ExtensionMethods;

using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    public static class TableView
    {
        #region DataAreaMenuCustomizations

        private static readonly DependencyPropertyKey DataAreaMenuCustomizationsKey =
            DependencyProperty.RegisterAttachedReadOnly("DataAreaMenuCustomizations", typeof(PopupMenu), typeof(DevExpress.Xpf.Grid.TableView),
            new PropertyMetadata());

        public static CommonBarItemCollection GetDataAreaMenuCustomizations(DependencyObject pDependencyObject)
        {
            var TargetView = pDependencyObject as DevExpress.Xpf.Grid.TableView;
            if (TargetView == null) throw new InvalidOperationException("DataAreaMenuCustomization property can be only attached to TableView.");

            // The menu is stored on the view, so later calls return the same items and subscribe
            // the click handler only once.
            var pm = (PopupMenu)pDependencyObject.GetValue(DataAreaMenuCustomizationsKey.DependencyProperty);
            if (pm != null) return pm.Items;

            // MousePoint placement opens the menu at the cursor.
            pm = new PopupMenu { Placement = PlacementMode.MousePoint };
            TargetView.MouseRightButtonUp += (sender, args) =>
            {
                var pt = args.GetPosition(TargetView);
                var hti = TargetView.CalcHitInfo(pt);
                // Clicks outside the data area get no menu.
                if (hti.HitTest != TableViewHitTest.DataArea) return;

                var dataAreaElement = VisualTreeHelper.HitTest(TargetView, pt).VisualHit;
                var containedInDetailDataArea = dataAreaElement.FindVisualParent<DetailContentControl>();
                var containedInDetailHeaderControl = dataAreaElement.FindVisualParent<DetailHeaderControl>();
                // A click inside a nested detail view's content or header is skipped, so only the
                // outer view's own data area opens this menu.
                if (containedInDetailDataArea != null || containedInDetailHeaderControl != null) return;

                pm.ShowPopup(TargetView);
            };

            pDependencyObject.SetValue(DataAreaMenuCustomizationsKey, pm);
            return pm.Items;
        }

        #endregion
    }
}
