namespace Cysaren.UI.Logging
{
    using Jam.Diagnostics.Logging.WindowsEventLog;

    public abstract partial class EventLogViewModelBase<T, TData>
    {
        #region MessageFilter

        /// <summary>
        /// The filter of the entries view: lets an entry through when its level passes the selected
        /// <see cref="MessageFilter"/> (all messages; warnings and errors; errors only, critical
        /// entries counting as errors).
        /// </summary>
        /// <param name="item">An entry of the view.</param>
        /// <returns>Whether the entry is shown.</returns>
        private bool EntriesCollectionViewSourceFilter(object item)
        {
            if (!(item is T entry))
            {
                return false;
            }

            switch (MessageFilter)
            {
                case MessageFilter.WarningsAndErrors:
                    return entry.Level == EventLogLevel.Critical || entry.Level == EventLogLevel.Error || entry.Level == EventLogLevel.Warning;
                case MessageFilter.Errors:
                    return entry.Level == EventLogLevel.Critical || entry.Level == EventLogLevel.Error;
                default:
                    return true;
            }
        }

        #endregion MessageFilter
    }
}
