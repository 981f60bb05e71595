/*
 * Supplies WPF binding helpers for event log entries. EventLogLevelToImageConverter picks a 16x16
 * icon from the shared Jam resources by severity, and LogItemPropsDialogViewModelBase<T> keeps
 * display-ready copies of one EventLogEntryBase<T>'s time, message, machine, source and level. The
 * view model can be filled either by its entry constructor or later through SetEntry. Each
 * property setter raises a change notification only when the value actually changes.
 */
using Jam.Diagnostics.Logging.WindowsEventLog;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.UI.Logging
{
    public class EventLogLevelToImageConverter : IValueConverter
    {
        /// <summary>
        /// One-way conversion only. The value is unboxed straight to EventLogLevel, so a value of
        /// another type or a null value throws instead of falling through to the default icon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            switch ((EventLogLevel)value)
            {
                // Error and Critical share the error icon.
                case EventLogLevel.Error:
                case EventLogLevel.Critical:
                    return Jam.Properties.Resources.Error_16x16_72.ToBitmapImage();
                case EventLogLevel.Warning:
                    return Jam.Properties.Resources.Warning_16x16_72.ToBitmapImage();
                // Informational and any level not listed above get the info icon.
                case EventLogLevel.Informational:
                default:
                    return Jam.Properties.Resources.Info_16x16_72.ToBitmapImage();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // ConvertBack is unsupported, so the converter fits only one-way bindings.
            throw new NotSupportedException();
        }
    }
}
namespace Cysaren.UI.Logging
{
    #region Base Classes
    /// <summary>
    /// Holds copies of an entry's fields as bindable strings and values, while LogEntry keeps the
    /// entry itself for derived dialogs.
    /// </summary>
    public abstract class LogItemPropsDialogViewModelBase<T> : ObservableObject
    {
        private string _eventTime, _message, _machineName, _source, _levelText;
        private EventLogLevel _level;
        private EventLogEntryBase<T> _entry;

        #region Properties
        public string LogTime
        {
            get { return _eventTime; }
            set
            {
                // Assigning an equal value is a no-op and raises no PropertyChanged.
                if (value == _eventTime) return;
                _eventTime = value;
                OnPropertyChanged(() => LogTime);
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                if (value == _message) return;
                _message = value;
                OnPropertyChanged(() => Message);
            }
        }

        public string MachineName
        {
            get { return _machineName; }
            set
            {
                if (_machineName == value) return;
                _machineName = value;
                OnPropertyChanged(() => MachineName);
            }
        }

        public string Source
        {
            get { return _source; }
            set
            {
                if (_source == value) return;
                _source = value;
                OnPropertyChanged(() => Source);
            }
        }

        public EventLogLevel LogLevel
        {
            get { return _level; }
            set
            {
                if (_level == value) return;
                _level = value;
                OnPropertyChanged(() => LogLevel);
            }
        }

        public string LogLevelText
        {
            get { return _levelText; }
            set
            {
                if (_levelText == value) return;
                _levelText = value;
                OnPropertyChanged(() => LogLevelText);
            }
        }

        public EventLogEntryBase<T> LogEntry
        {
            get { return _entry; }
            set
            {
                if (_entry == value) return;
                _entry = value;
                OnPropertyChanged(() => LogEntry);
            }
        }
        #endregion

        /// <summary>
        /// All properties start null or default until SetEntry is called.
        /// </summary>
        protected LogItemPropsDialogViewModelBase() { }

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged fires while the object is
        /// being built. Passing a null entry throws on the first member access.
        /// </summary>
        protected LogItemPropsDialogViewModelBase(EventLogEntryBase<T> pEntry)
        {
            // DateTime-style ToString uses the current culture, so the same entry can show
            // different LogTime text on different machines.
            _eventTime = pEntry.TimeCreated.ToString();
            _message = pEntry.Message;
            _machineName = pEntry.MachineName;
            _source = pEntry.Source;
            _level = pEntry.Level;
            _levelText = pEntry.Level.GetDisplayName();
            _entry = pEntry;
        }
        
        /// <summary>
        /// Goes through the property setters, so bindings refresh for each changed value. LogEntry
        /// is assigned last, so a handler reacting to it already sees the other properties updated.
        /// Overrides should call this base method to keep that behaviour.
        /// </summary>
        public virtual void SetEntry(EventLogEntryBase<T> pEntry)
        {
            LogTime = pEntry.TimeCreated.ToString();
            Message = pEntry.Message;
            MachineName = pEntry.MachineName;
            Source = pEntry.Source;
            LogLevel = pEntry.Level;
            LogLevelText = pEntry.Level.GetDisplayName();
            LogEntry = pEntry;
        }
    }
    #endregion
}
