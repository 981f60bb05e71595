namespace Cysaren.DataModel.Utils
{
    // .NET namespaces
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// Registers and unregister events of the collection
    /// </summary>
    public static class CollectionEvent
    {
        /// <summary>
        /// Registrates the specified old value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="notificationHandler">The notification handler.</param>
        /// <returns>
        /// The collection
        /// </returns>
        public static IList<T> Registration<T>(IList<T> oldValue, IList<T> newValue, NotifyCollectionChangedEventHandler notificationHandler) where T : class
        {
            // Unsubscribe first: if old and new are the same instance, this ends with exactly one
            // subscription.
            var notifyOld = oldValue as INotifyCollectionChanged;
            if (notifyOld != null)
            {
                notifyOld.CollectionChanged -= notificationHandler;
            }

            // Null lists and lists that do not raise change notifications are skipped silently.
            var notifyNew = newValue as INotifyCollectionChanged;
            if (notifyNew != null)
            {
                notifyNew.CollectionChanged += notificationHandler;
            }
            // Returned so that a setter can assign the result to its field in one statement.
            return newValue;
        }
    }
}
