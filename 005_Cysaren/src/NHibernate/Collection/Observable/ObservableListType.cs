using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NHibernate.Engine;
using NHibernate.Persister.Collection;
using NHibernate.UserTypes;

namespace NHibernate.Collection.Observable
{
    /// <summary>
    /// Collection type of the mapped lists that report their changes: NHibernate keeps them as
    /// <see cref="PersistentObservableList{T}"/> over an <see cref="ObservableCollection{T}"/>.
    /// </summary>
    [Serializable]
    public class ObservableListType<T> : IUserCollectionType
    {
        public IPersistentCollection Instantiate(ISessionImplementor session, ICollectionPersister persister)
        {
            return new PersistentObservableList<T>(session);
        }

        public IPersistentCollection Wrap(ISessionImplementor session, object collection)
        {
            // A list set by the entity that is not observable yet is copied into one.
            var list = collection as ObservableCollection<T> ?? new ObservableCollection<T>((IEnumerable<T>)collection);

            return new PersistentObservableList<T>(session, list);
        }

        public IEnumerable GetElements(object collection)
        {
            return (IEnumerable)collection;
        }

        public bool Contains(object collection, object entity)
        {
            return ((IList<T>)collection).Contains((T)entity);
        }

        public object IndexOf(object collection, object entity)
        {
            return ((IList<T>)collection).IndexOf((T)entity);
        }

        public object ReplaceElements(object original, object target, ICollectionPersister persister, object owner, IDictionary copyCache, ISessionImplementor session)
        {
            var result = (IList<T>)target;

            result.Clear();

            foreach (var item in (IEnumerable)original)
                result.Add((T)item);

            return result;
        }

        public object Instantiate(int anticipatedSize)
        {
            return new ObservableCollection<T>();
        }
    }
}
