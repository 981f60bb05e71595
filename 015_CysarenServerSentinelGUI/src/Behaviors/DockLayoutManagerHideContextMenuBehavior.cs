/*
 * Suppresses the built-in context menus of a DockLayoutManager by cancelling its ShowingMenu
 * event. The handler is added on attach and removed on detach.
 */
using System.Windows;
using System.Windows.Interactivity;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="This is the way to use DevExpress.")]
    class DockLayoutManagerHideContextMenuBehavior : Behavior<DockLayoutManager>
    {
        protected override void OnAttached()
        {
            AssociatedObject.ShowingMenu += OnAssociatedObjectShowingMenu;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ShowingMenu -= OnAssociatedObjectShowingMenu;
            base.OnDetaching();
        }

        private void OnAssociatedObjectShowingMenu(object pSender, ShowingMenuEventArgs pE)
        {
            // This applies to every menu the manager raises, because the handler does no filtering
            // on menu kind or clicked item.
            pE.Show = false;
        }
    }
}
