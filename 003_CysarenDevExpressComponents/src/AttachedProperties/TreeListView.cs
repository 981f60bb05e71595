/*
 * Gives a DevExpress TreeListView a right-click context menu over its data area, created lazily by
 * the getter of a read-only attached property and returned as its item collection.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

using System;
using System.Windows;
using System.Windows.Controls.Primitives;

using Cysaren.ExtensionMethods;
using DevExpress.Xpf.Grid.TreeList;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    public static class TreeListView
    {
        #region DataAreaMenuCustomizations

        private static readonly DependencyPropertyKey DataAreaMenuCustomizationsKey =
            DependencyProperty.RegisterAttachedReadOnly("DataAreaMenuCustomizations", typeof(PopupMenu), typeof(DevExpress.Xpf.Grid.TreeListView),
            new PropertyMetadata());

        public static CommonBarItemCollection GetDataAreaMenuCustomizations(DependencyObject pDependencyObject)
        {
            var TargetView = pDependencyObject as DevExpress.Xpf.Grid.TreeListView;
            if (TargetView == null) throw new InvalidOperationException("DataAreaMenuCustomization property can be only attached to TreeListView.");

            // Later calls reuse the stored menu, so each view gets one handler.
            var pm = (PopupMenu)pDependencyObject.GetValue(DataAreaMenuCustomizationsKey.DependencyProperty);
            if (pm != null) return pm.Items;

            // Opens at the cursor.
            pm = new PopupMenu { Placement = PlacementMode.MousePoint };
            TargetView.MouseRightButtonUp += (sender, args) =>
            {
                // Hit info comes from the element that raised the event rather than from a point,
                // and unlike the table view no detail areas are checked.
                if(TargetView.CalcHitInfo((DependencyObject)args.OriginalSource).HitTest == TreeListViewHitTest.DataArea)
                {
                    pm.ShowPopup(TargetView);
                }
            };

            pDependencyObject.SetValue(DataAreaMenuCustomizationsKey, pm);
            return pm.Items;
        }

        #endregion
    }
}
