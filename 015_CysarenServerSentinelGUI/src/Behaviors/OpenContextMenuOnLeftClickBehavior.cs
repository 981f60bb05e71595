/*
 * Makes a button open its context menu on left click, placed below the button, and swallows
 * right-button releases so the menu does not also open the usual way.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class OpenContextMenuOnLeftClickBehavior : Behavior<Button>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseRightButtonUp += OnButtonPreviewMouseRightButtonUp;
            AssociatedObject.Click += OnButtonClick;
        }

        private void OnButtonClick(object pSender, System.Windows.RoutedEventArgs pEventargs)
        {
            var contextMenu = AssociatedObject.ContextMenu;
            if (contextMenu == null) return;

            // PlacementTarget is set so the menu, opened through IsOpen rather than a right click,
            // is positioned relative to this button; Bottom puts it directly under it.
            AssociatedObject.ContextMenu.PlacementTarget = AssociatedObject;
            AssociatedObject.ContextMenu.Placement = PlacementMode.Bottom;
            AssociatedObject.ContextMenu.IsOpen = true;
        }

        private void OnButtonPreviewMouseRightButtonUp(object pSender, MouseButtonEventArgs pMouseButtonEventArgs)
        {
            pMouseButtonEventArgs.Handled = true;
        }
    }
}
