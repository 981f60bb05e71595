/*
 * Wraps an NHibernate persistent generic list so that adding, inserting, removing and clearing
 * items through these methods also raises CollectionChanged, which lets bound views follow the
 * changes. Each method first runs the base list operation and then reports the action, the
 * affected item and its position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace NHibernate.Collection.Observable
{
    /// <summary>
    /// Proxy list, can do CollectionChanged on Add/Delete, loads on demand.
    /// </summary>
    [Serializable]
    public class PersistentObservableList<T> : Generic.PersistentGenericList<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable, IList, ICollection, INotifyCollectionChanged
    {
        public PersistentObservableList(NHibernate.Engine.ISessionImplementor session) : base(session)
        { }

        public PersistentObservableList(NHibernate.Engine.ISessionImplementor session, ObservableCollection<T> list)
            : base(session, list)
        { }

        public void Add(T item)
        {
            base.Add(item);
            // After the base Add, the new item sits at the end, so Count - 1 is its index; with 3
            // items before, the event reports index 3.
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item, Count - 1);
        }

        public void Insert(int index, T item)
        {
            base.Insert(index, item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        public bool Remove(T item)
        {
            // The index is taken before removing, because afterwards the item is no longer found;
            // it is the position the Remove event reports.
            int index = IndexOf(item);
            bool removed = base.Remove(item);
            if (removed)
                OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
            return removed;
        }

        public void RemoveAt(int index)
        {
            // The item is read before removal so the Remove event can carry it.
            object item = base[index];
            base.RemoveAt(index);
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        public void Clear()
        {
            base.Clear();
            // Reset is raised with no item and an index of -1.
            OnCollectionChanged(NotifyCollectionChangedAction.Reset, null, -1);
        }

        #region Observable stuff

        /// <summary>
        /// Fired when list add/delete.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedAction action, object changedItem, int index)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(action, changedItem, index));
        }
        #endregion
    }
}
