/*
 * Keeps the first suggestion in a ComboBoxEdit's popup selected. When the popup opens, it stores
 * the popup's list box, selects item 0, and subscribes to the list's container generator so each
 * item change selects the first one again. Closing the popup removes that subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Native;
using DevExpress.Xpf.Editors.Popups;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class SelectFirstSuggestionBehavior : Behavior<ComboBoxEdit>
    {
        /// <summary>
        /// Holds the list box seen on the last open. Select works against it and does nothing while
        /// it is null.
        /// </summary>
        private PopupListBox _listBox;

        protected override void OnAttached()
        {
            AssociatedObject.PopupOpened += OnAssociatedObjectPopupOpened;
            AssociatedObject.PopupClosing += OnAssociatedObjectPopupClosing;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PopupOpened -= OnAssociatedObjectPopupOpened;
            AssociatedObject.PopupClosing -= OnAssociatedObjectPopupClosing;
            base.OnDetaching();
        }

        private void listbox_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            // Deferred to Render priority because the new item containers may not exist yet when
            // ItemsChanged fires, so ContainerFromIndex(0) could return null.
            Dispatcher.BeginInvoke(new Action(this.Select), DispatcherPriority.Render);
        }

        private void OnAssociatedObjectPopupClosing(object pSender, ClosePopupEventArgs pClosePopupEventArgs)
        {
            var listBox = (PopupListBox)LookUpEditHelper.GetVisualClient(AssociatedObject).InnerEditor;
            if (listBox == null) return;
            listBox.ItemContainerGenerator.ItemsChanged -= listbox_ItemsChanged;
        }

        private void OnAssociatedObjectPopupOpened(object pSender, RoutedEventArgs pEventArgs)
        {
            _listBox = (PopupListBox)LookUpEditHelper.GetVisualClient(AssociatedObject).InnerEditor;
            if (_listBox == null) return;

            _listBox.ItemContainerGenerator.ItemsChanged += listbox_ItemsChanged;

            Select();
        }

        private void Select()
        {
            if (_listBox == null) return;

            // ContainerFromIndex returns null when the list is empty or the container is not
            // generated yet; in that case nothing is selected.
            var firstItem = (ComboBoxEditItem) _listBox.ItemContainerGenerator.ContainerFromIndex(0);
            if (firstItem != null)
                firstItem.IsSelected = true;
        }
    }
}
