/*
 * Keeps a MultiSelector's selected items and a bound IList in two-way sync. When the list property
 * is set, the list's contents replace the control's selection and its change notifications are
 * subscribed. From then on, list changes are copied into the selection and selection changes are
 * copied back into the list. Each handler returns early while the other one's flag is set, so a
 * write in one direction isn't echoed back. List notifications are subscribed only when the list
 * implements INotifyCollectionChanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace Cysaren.UI.Behaviors
{
    public class MultiSelectBehavior : Behavior<MultiSelector>
    {
        /// <summary>
        /// The change callback does the initial copy into the selection and moves the collection
        /// subscription from the old list to the new one.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof (IList), typeof (MultiSelectBehavior),
                                        new UIPropertyMetadata(null, SelectedItemsChanged));

        /// <summary>
        /// Set while the control's selection is written from the list, so TargetSelectionChanged
        /// ignores the resulting events.
        /// </summary>
        private bool _isUpdatingSource = false;
        /// <summary>
        /// Set while the list is written from the selection, so SourceCollectionChanged ignores the
        /// resulting notifications.
        /// </summary>
        private bool _isUpdatingTarget = false;

        public IList SelectedItems
        {
            get { return (IList) GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += TargetSelectionChanged;
            // A list assigned before attachment was skipped by the change callback because
            // AssociatedObject was null, so it is subscribed here.
            var source = SelectedItems as INotifyCollectionChanged;
            if (source != null) source.CollectionChanged += SourceCollectionChanged;
        }


        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= TargetSelectionChanged;
            var source = SelectedItems as INotifyCollectionChanged;
            if (source != null) source.CollectionChanged -= SourceCollectionChanged;
        }


        /// <summary>
        /// Does nothing until the behavior is attached.
        /// </summary>
        private static void SelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as MultiSelectBehavior;

            if (behavior == null)
            {
                return;
            }

            var associatedListBox = behavior.AssociatedObject;

            if (associatedListBox == null)
            {
                return;
            }

            INotifyCollectionChanged oldValueINotifyCollectionChanged = e.OldValue as INotifyCollectionChanged;

            //Remove handler for oldValue.CollectionChanged
            if (oldValueINotifyCollectionChanged != null)
            {
                oldValueINotifyCollectionChanged.CollectionChanged -= behavior.SourceCollectionChanged;
                behavior.AssociatedObject.SelectionChanged -= behavior.TargetSelectionChanged;
            }

            var newValueINotifyCollectionChanged = e.NewValue as INotifyCollectionChanged;

            //Add handler for newValue.CollectionChange
            if (newValueINotifyCollectionChanged == null)
            {
                return;
            }

            // Unhooking here keeps the Clear and Add calls below from writing back into the new
            // list. It also stops a double subscription when the handler from OnAttached is still
            // attached.
            behavior.AssociatedObject.SelectionChanged -= behavior.TargetSelectionChanged;
            //Update Selection
            behavior.AssociatedObject.SelectedItems.Clear();

            foreach (var item in (IEnumerable) newValueINotifyCollectionChanged)
            {
                behavior.AssociatedObject.SelectedItems.Add(item);
            }

            behavior.AssociatedObject.SelectionChanged += behavior.TargetSelectionChanged;
            newValueINotifyCollectionChanged.CollectionChanged += behavior.SourceCollectionChanged;
        }


        /// <summary>
        /// Reset carries no OldItems or NewItems, so on a Reset (e.g. clearing the collection) the
        /// selection is rebuilt from the collection's current items.
        /// </summary>
        public void SourceCollectionChanged(object pSender, System.Collections.Specialized.NotifyCollectionChangedEventArgs pEvent)
        {
            // Skips changes that TargetSelectionChanged itself is making to the list.
            if (_isUpdatingTarget)
            {
                return;
            }

            try
            {
                _isUpdatingSource = true;
                // After a Reset, OldItems and NewItems are null, so the two blocks below are
                // skipped.
                if (pEvent.Action == NotifyCollectionChangedAction.Reset)
                {
                    this.AssociatedObject.SelectedItems.Clear();
                    foreach (var item in (IEnumerable) pSender)
                    {
                        this.AssociatedObject.SelectedItems.Add(item);
                    }
                }

                // A Replace carries both lists: replacing A with B gives OldItems {A} and NewItems
                // {B}. The selection then loses A and gains B. A Move removes and re-adds the same
                // items.
                if (pEvent.OldItems != null)
                {
                    foreach (var item in pEvent.OldItems)
                    {
                        this.AssociatedObject.SelectedItems.Remove(item);
                    }
                }

                if (pEvent.NewItems != null)
                {
                    foreach (var item in pEvent.NewItems)
                    {
                        this.AssociatedObject.SelectedItems.Add(item);
                    }
                }
            }
            finally
            {
                _isUpdatingSource = false;
            }
        }


        /// <summary>
        /// Mirrors the control's selection changes into the bound list.
        /// </summary>
        private void TargetSelectionChanged(object d, SelectionChangedEventArgs e)
        {
            if (_isUpdatingSource)
            {
                return;
            }

            // The selection still changes in the control when no list is bound; the change just
            // isn't mirrored.
            var selectedItems = this.SelectedItems;

            if (selectedItems == null)
            {
                return;
            }

            try
            {
                _isUpdatingTarget = true;

                // Removals run before additions, so an item that appears in both lists ends up in
                // the list.
                foreach (var item in e.RemovedItems)
                {
                    selectedItems.Remove(item);
                }

                foreach (var item in e.AddedItems)
                {
                    selectedItems.Add(item);
                }
            }
            finally
            {
                _isUpdatingTarget = false;
            }
        }
    }
}
