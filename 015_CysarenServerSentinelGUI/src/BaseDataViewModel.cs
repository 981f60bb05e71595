/*
 * Keeps a view's item list and its multi-selection, and exposes a delete command whose check and
 * action subclasses supply. Every change to SelectedItems recomputes SelectedItem. Subclasses
 * report results through RaiseNotification, which needs a Notification subscriber attached first.
 */
using System;

using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.Collections.Specialized;


using System.Windows.Input;



using Jam.Observables;

using Cysaren.ServerSentinel.GUI.NotificationService;

using Cysaren.UI.Commands;

using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI
{
    public abstract class BaseDataViewModel<T> : ObservableObject, INotify where T : class
    {
        private readonly ObservableCollection<T> items = new ObservableCollection<T>();
        private ICommand deleteCommand;
        private readonly ObservableCollection<T> selectedItems = new ObservableCollection<T>();
        private T selectedItem;
        public event EventHandler<NotificationBaseEventArgs> Notification;
        protected BaseDataViewModel()
        {
            // The collection is readonly, so this one subscription keeps SelectedItem in step for
            // the object's lifetime.
            this.selectedItems.CollectionChanged += this.SelectedItemsOnCollectionChanged;
        }
        public ObservableCollection<T> Items
        {
            get { return this.items; }
        }
        protected abstract bool CanDelete(IEnumerable<T> pItems);
        protected abstract void Delete(IEnumerable<T> pItems);
        public ICommand DeleteCommand
        {
            get
            {
                // Created on first read and cached, so all bindings share one command instance.
                return this.deleteCommand
                    ?? (this.deleteCommand = new DelegateCommand<IList<T>>(this.Delete, this.CanDelete));
            }
        }
        public T SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // Unchanged values, including null over null, raise no PropertyChanged.
                if (Equals(this.selectedItem, value))
                {
                    return;
                }

                this.selectedItem = value;

                this.OnPropertyChanged(() => this.SelectedItem);
            }
        }
        public ObservableCollection<T> SelectedItems
        {
            get { return this.selectedItems; }
        }
        protected void RaiseNotification(NotificationBaseEventArgs pEventArgs)
        {
            if (this.Notification == null)
            {
                // A missing subscriber is an error here, not a silent drop.
                throw new InvalidOperationException("No event handler registered for Notification event.");
            }

            this.Notification(this, pEventArgs);
        }
        private void SelectedItemsOnCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            // Only a single selection becomes SelectedItem: one selected item gives that item,
            // while zero or two give null.
            this.SelectedItem = this.selectedItems.Count == 1 ? this.selectedItems[0] : default(T);
        }
    }
}
