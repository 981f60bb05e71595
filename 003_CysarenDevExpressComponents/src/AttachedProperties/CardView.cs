/*
 * Adds two attached properties for a DevExpress card view, each of which builds a context menu for
 * it. The read-only DataAreaMenuCustomizations menu is created on the first getter call and stored
 * on the view, and it opens on right-button-up over card fields, visible separators, or a row
 * handle with no row element. Changing IsCardContextMenuEnabled installs a fresh DX context menu
 * that opens only over the data area or column values. After that, items added to
 * RowCellMenuCustomizations are copied into this menu.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cysaren.ExtensionMethods;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
	public class CardView : DependencyObject
	{
		#region Attached Property `DataAreaMenuCustomizations`

		/// <summary>
		/// Read-only key held privately, so only this class can set the value; it is registered
		/// with the DevExpress CardView as owner.
		/// </summary>
		private static readonly DependencyPropertyKey DataAreaMenuCustomizationsKey = DependencyProperty.RegisterAttachedReadOnly(
			"DataAreaMenuCustomizations",
			typeof(PopupMenu),
			typeof(DevExpress.Xpf.Grid.CardView),
			new PropertyMetadata()
		);

		/// <summary>
		/// Getter doubles as the initializer: the first call creates and wires the menu, and later
		/// calls return the same Items collection.
		/// </summary>
		public static CommonBarItemCollection GetDataAreaMenuCustomizations(DependencyObject pDependencyObject)
		{
			var lContextMenu = pDependencyObject as DevExpress.Xpf.Grid.CardView;
			if (lContextMenu == null)
			{
				throw new System.InvalidOperationException("DataAreaMenuCustomization property can be only attached to CardView.");
			}

			// Reusing the stored menu keeps the mouse handler from being attached a second time.
			var lPopupMenu = (PopupMenu)lContextMenu.GetValue(CardView.DataAreaMenuCustomizationsKey.DependencyProperty);
			if (lPopupMenu != null)
				return lPopupMenu.Items;

			lPopupMenu = new PopupMenu
			{
				Placement = PlacementMode.MousePoint
			};

			lContextMenu.MouseRightButtonUp += (_, __) =>
			{
				var lPoint = __.GetPosition(lContextMenu);
				var lHitInfo = lContextMenu.CalcHitInfo(lPoint);

				switch (lHitInfo.HitTest)
				{
					case CardViewHitTest.CardField:

						lPopupMenu.ShowPopup(lContextMenu);

						return;

					case CardViewHitTest.CardsSeparator:

						// A separator only counts when it is drawn, that is, when its thickness is
						// greater than zero.
						if (lContextMenu.SeparatorThickness > 0)
						{
							lPopupMenu.ShowPopup(lContextMenu);

							return;
						}

						break;

					default:

						break;
				}

				// int.MinValue marks a point that hits no row, so no menu is shown.
				if (lHitInfo.RowHandle == int.MinValue)
					return;

				// The menu opens only when the handle is set but no row element exists for it.
				if (lContextMenu.GetRowElementByRowHandle(lHitInfo.RowHandle) != null)
					return;

				lPopupMenu.ShowPopup(lContextMenu);
			};

			// Stored after the handler is hooked, so the next getter call takes the cached branch.
			lContextMenu.SetValue(CardView.DataAreaMenuCustomizationsKey, lPopupMenu);

			return lPopupMenu.Items;
		}

		#endregion Attached Property `DataAreaMenuCustomizations`

		#region Attached Property `IsCardContextMenuEnabled`

		public static readonly DependencyProperty IsCardContextMenuEnabledProperty = DependencyProperty.RegisterAttached("IsCardContextMenuEnabled",
			typeof(bool),
			typeof(DevExpress.Xpf.Grid.CardView),
			new System.Windows.UIPropertyMetadata(OnIsContextMenuEnabledChanged));

		public static bool GetIsCardContextMenuEnabled(DependencyObject pDependencyObject)
		{
			return (bool)pDependencyObject.GetValue(IsCardContextMenuEnabledProperty);
		}

		public static void SetIsCardContextMenuEnabled(DependencyObject pDependencyObject, bool pValue)
		{
			pDependencyObject.SetValue(IsCardContextMenuEnabledProperty, pValue);
		}

		private static void OnIsContextMenuEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			DevExpress.Xpf.Grid.CardView lCardControl;
			PopupMenu lPopupMenu;

			lCardControl = (DevExpress.Xpf.Grid.CardView)sender;

			lPopupMenu = new PopupMenu();
			// The Opening event has no mouse arguments, so the hit test reads the current mouse
			// position instead.
			lPopupMenu.Opening += (_, __) =>
			{
				var lPoint = Mouse.GetPosition(lCardControl);
				var lHitInfo = lCardControl.CalcHitInfo(lPoint);

				if (lHitInfo.HitTest == CardViewHitTest.DataArea
					|| lHitInfo.HitTest == CardViewHitTest.ColumnValue)
					return;

				__.Cancel = true;
			};
			DevExpress.Xpf.Bars.BarManager.SetDXContextMenu(lCardControl, lPopupMenu);
			// Only Add actions are copied, so items that existed earlier, and later removals or
			// resets, never reach the menu.
			lCardControl.RowCellMenuCustomizations.CollectionChanged += (_, __) =>
			{
				if (__.Action == NotifyCollectionChangedAction.Add)
				{
					__.NewItems
						.OfType<DevExpress.Xpf.Bars.IBarItem>()
						.ForEach(lItem => lPopupMenu.Items.Add(lItem));
				}
			};
		}

		#endregion Attached Property `IsCardContextMenuEnabled`
	}
}
