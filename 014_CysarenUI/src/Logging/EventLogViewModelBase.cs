namespace Cysaren.UI.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Eventing.Reader;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Jam.Diagnostics.Logging.WindowsEventLog;
    using Jam.Forms;
    using Jam.IO;
    using Jam.Observables;
    using Jam.Reflection;
    using Cysaren.UI.Commands;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// function for loading, filtering, goruping and refreshing windows event data.
    /// </summary>
    /// <typeparam name="T">type of event log entry</typeparam>
    public abstract partial class EventLogViewModelBase<T, TData> : ObservableObject, IDisposable
        where T : EventLogEntryBase<TData>, new()
    {
        private bool allDetailsLoaded;
        private ICommand clearEventLogCommand;
        private ICollectionView collectionViewSourceEntries = new ListCollectionView(new List<T>());
        private string filterString;
        private ICommand copySelectedEntriesCommand;
        private EventLogHandler<T, TData> eventLogHandler;
        private ICommand exportEventLogCommand;
        private ICommand fullRefreshCommand;
        private ICommand importEventLogCommand;
        private bool isAutoUpdating = true;
        private bool isFiltered;
        private bool isItemsGrouping;
        private DateTime lastRefreshTime;
        private LogLoadSize logLoadSize;
        private Collection<LogLoadSize> logLoadSizes;
        private MessageFilter messageFilter;
        private Collection<MessageFilter> messageFilters;
        private int newEntries;
        private ICommand openEventViewerCommand;
        private ICommand openPropertiesCommand;
        private ObservableCollection<T> selectedEntries = new ObservableCollection<T>();
        private Visibility showFilter;
        private ICommand toggleWatcherCommand;
        private ICommand disableAutoUpdatingCommand;
        private ICommand autoUpdatingEnabledCommand;
        private ICommand autoUpdatingDisabledCommand;
        private bool disposed;
        private bool moveToFocusedEntry;

        /// <summary>
        /// Timer which refreshes data to clear logging memory.
        /// </summary>
        private readonly Timer refreshTimer;

        /// <summary>
        /// Dispatcher for refreshing items from the "other" thread.
        /// </summary>
        private readonly Dispatcher dispatcher;
        
        /// <summary>
        /// This value is recomputed each time entries are added incrementally.
        /// </summary>
        private int sleepTime = 700;

        /// <summary>
        /// Lock object to make this loading sequential.
        /// </summary>
        private readonly object refreshTimerLockObject = new object();
        
        #region Constructors
        
        protected EventLogViewModelBase()
        {
            // These are the starting values: show all messages, load the smallest size, and let
            // the selection follow reading.
            messageFilter = MessageFilter.All;
            logLoadSize = LogLoadSize.VerySmall;
            moveToFocusedEntry = true;
            // This captures the dispatcher of the constructing thread. The instance must be
            // created on the UI thread so that timer ticks marshal their view work onto it.
            dispatcher = Dispatcher.CurrentDispatcher;
            // The timer is created stopped, with no due time and no period. Only
            // EventLogHandlerEntriesAdded arms it.
            refreshTimer = new Timer(RefreshTimerTick, null, Timeout.Infinite, Timeout.Infinite);
            
            // The initial load runs from the base constructor, so the GetEventLogName override is
            // called before any derived constructor body has run. It must not rely on state set
            // there.
            FullRefresh();
        }

        #endregion Constructors

        #region ClearEventLog

        /// <summary>
        /// Gets the command that clears the current contents of the event log.
        /// </summary>
        public ICommand ClearEventLogCommand
            => clearEventLogCommand ?? (clearEventLogCommand = new DelegateCommand(ClearEventLogCommandExecuted));

        /// <summary>
        /// Method that clears the current contents of the event log.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void ClearEventLogCommandExecuted(object args)
        {
            // Cancel is the default button, so pressing Enter does not clear the log.
            var messageBoxResult = MessageBox.Show(
                Jam.Properties.Resources
                   .EventLogViewModel_ClearEventLogCommand_Are_you_sure_that_you_want_to_clear_the_complete_event_log_,
                Jam.Properties.Resources.EventLogViewModel_ClearEventLogCommand_Clear_the_event_log_,
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question,
                MessageBoxResult.Cancel);

            if (messageBoxResult == MessageBoxResult.OK)
            {
                // The log is cleared first and then reread, so the view shows the emptied log.
                EventLogHandler.ClearLog();
                FullRefresh();
            }
        }
        
        #endregion ClearEventLog

        #region Properties

        public bool AllDetailsLoaded
        {
            // In design mode this always reports true, whatever the field holds.
            get => IsInDesignMode || allDetailsLoaded;
            set
            {
                if (allDetailsLoaded == value)
                {
                    return;
                }
                allDetailsLoaded = value;
                OnPropertyChanged(() => AllDetailsLoaded);
            }
        }

        /// <summary>
        /// Gets/Sets the collection of log entries that are shown in the user interface. This collection contains
        /// the original data for the <see cref="CollectionViewSourceEntries"/>.
        /// </summary>
        /// <remarks>When set, its also calls the <see cref="INotifyPropertyChanged.PropertyChanged"/> events for
        /// the <see cref="CollectionViewSourceEntries"/> property.</remarks>
        public ICollectionView CollectionViewSourceEntries
        {
            get => collectionViewSourceEntries;
            set
            {
                // The filter string is emptied before the swap and restored after it. Unless it
                // was already empty, restoring it raises PropertyChanged once the new view is in
                // place, so whatever reacts to FilterString applies it to the new view.
                var currentFilterString = FilterString;
                FilterString = string.Empty;
                collectionViewSourceEntries = value;
                OnPropertyChanged(() => CollectionViewSourceEntries);
                FilterString = currentFilterString;
            }
        }

        public string FilterString
        {
            get => filterString;
            set
            {
                if (Equals(filterString, value))
                {
                    return;
                }
                filterString = value;
                OnPropertyChanged(() => FilterString);
            }
        }

        #region CopySelectedEntries

        /// <summary>
        /// Gets the command that copies the <see cref="SelectedEntries"/> to the clipboard.
        /// </summary>
        public ICommand CopySelectedEntriesCommand
            => copySelectedEntriesCommand
            ?? (copySelectedEntriesCommand = new DelegateCommand(CopySelectedEntriesCommandExecuted));

        /// <summary>
        /// Method that executes the <see cref="CopySelectedEntriesCommand"/>.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void CopySelectedEntriesCommandExecuted(object args)
        {
            CopyEntriesToClipboard(SelectedEntries);
        }

        #endregion CopySelectedEntries

        #region EntryCount

        /// <summary>
        /// Gets the amount of visible entries.
        /// </summary>
        public int EntryCount => EventLogHandler.Entries.Count;

        #endregion EntryCount

        #region ExportEventLog

        /// <summary>
        /// Gets the command for exporting the current contents of the event log.
        /// </summary>
        public ICommand ExportEventLogCommand
            => exportEventLogCommand ?? (exportEventLogCommand = new DelegateCommand(ExportEventLogCommandExecuted));

        /// <summary>
        /// Method that exports the current contents of the event log.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void ExportEventLogCommandExecuted(object args)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = FileFilter.GetFilterString(FileFilters.OlxEvent)
            };

            var dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult is true)
            {
                using var cursorSwitch = new CursorSwitch();
                string fileName = saveFileDialog.FileName;
                // This exports every entry the handler has loaded, regardless of the view's
                // filter.
                SaveEventsToFile(EventLogHandler.Entries, fileName);
            }
        }

        /// <summary>
        /// Method that saves all <paramref name="entries"/> as XML to the given <paramref name="file"/>.
        /// </summary>
        /// <param name="entries">Entries with which an XML serialization is done.</param>
        /// <param name="file">File to save the contents in.</param>
        private static void SaveEventsToFile(IEnumerable<T> entries, string file)
        {
            var content = entries.SerializeAsXML();
            Files.SaveToTxtFile(content, file, true, false);
        }

        #endregion ExportEventLog

        #region FullRefresh

        /// <summary>
        /// Gets the command that refreshes the user interface.
        /// </summary>
        public ICommand FullRefreshCommand
            => fullRefreshCommand ?? (fullRefreshCommand = new DelegateCommand(FullRefreshCommandExecuted, FullRefreshCommandCanExecute));

        /// <summary>
        /// Method that executes <see cref="FullRefreshCommand"/> and updates the user interface.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void FullRefreshCommandExecuted(object args)
        {
            // When the command is bound to a visibility change, only becoming Visible triggers a
            // refresh. Arguments of any other type fall through.
            if (args is Visibility visibility && visibility != Visibility.Visible)
            {
                return;
            }

            // While the watcher is running it keeps the data current, so a manual refresh only
            // happens when auto-updating is off or nothing is loaded.
            if (!IsAutoUpdating || EntryCount <= 0)
            {
                FullRefresh();
            }
        }

        private bool FullRefreshCommandCanExecute(object args) => this != null;

        /// <summary>
        /// Performs a full refresh of the user interface.
        /// </summary>
        public void FullRefresh()
        {
            // The reader is reset first so that UpdateEventLog reads from the start of the log,
            // not from where the last read stopped.
            EventLogHandler.ResetEventLogReader();
            UpdateEventLog();
        }

        #endregion FullRefresh

        #region ImportEventLog

        /// <summary>
        /// Gets the visibility of the command for importing an event log.
        /// </summary>
        public Visibility ImportEventLogButtonVisibility => Visibility.Hidden;

        /// <summary>
        /// Gets the command for importing an event log.
        /// </summary>
        public ICommand ImportEventLogCommand
            => importEventLogCommand ?? (importEventLogCommand = new DelegateCommand(ImportEventCommandExecuted));

        /// <summary>
        /// Method that ipmorts an event log.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void ImportEventCommandExecuted(object args)
        {
            using var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using var cursorSwitch = new CursorSwitch();
                LoadEntriesFromXML(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Method that imports an XML file as the current data for the event log view.
        /// </summary>
        /// <param name="filename">File to load the data from.</param>
        public void LoadEntriesFromXML(string filename)
        {
            var itemsFromFile = new List<T>();
            if (File.Exists(filename))
            {
                // A missing file gives an empty view rather than an error. The type list tells the
                // deserializer which types it may meet.
                itemsFromFile.AddRange(File.ReadAllText(filename)
                    .DeserializeFromXML<List<T>>(new List<Type>
                        { typeof(T), typeof(List<T>) }));
            }

            // The imported view gets no filter or grouping. The handler's entries, and therefore
            // EntryCount, stay as they were.
            CollectionViewSourceEntries = new ListCollectionView(itemsFromFile);
        }
        
        #endregion ImportEventLog

        public bool IsAutoUpdating
        {
            get => isAutoUpdating;
            set
            {
                if (isAutoUpdating == value)
                {
                    return;
                }

                isAutoUpdating = value;

                // The reload happens before the watcher starts, so the watcher adds to a freshly
                // read list.
                if (value)
                {
                    FullRefresh();
                    EventLogHandler.StartWatcher();
                }
                else
                {
                    EventLogHandler.StopWatcher();
                }
                OnPropertyChanged(() => IsAutoUpdating);
            }
        }

        public bool IsFiltered
        {
            get => isFiltered;
            set
            {
                if (isFiltered == value)
                {
                    return;
                }
                isFiltered = value;
                OnPropertyChanged(() => IsFiltered);
            }
        }

        public bool IsItemsGrouping
        {
            get => isItemsGrouping;
            set
            {
                if (isItemsGrouping == value)
                {
                    return;
                }
                isItemsGrouping = value;

                if (value)
                {
                    using var cursorSwitch = new CursorSwitch();
                    Stopwatch.StartNew();

                    CollectionViewSourceEntries.GroupDescriptions.Clear();
                    CollectionViewSourceEntries.GroupDescriptions.Add(GetDefaultPropertyGroupDescription());
                }
                else
                {
                    CollectionViewSourceEntries.GroupDescriptions.Clear();
                }
                OnPropertyChanged(() => IsItemsGrouping);
            }
        }

        #region LogLoadSize

        /// <summary>
        /// Gets/sets the size of the message list to display.
        /// </summary>
        public LogLoadSize LogLoadSize
        {
            get => logLoadSize;
            set
            {
                if (logLoadSize == value)
                {
                    return;
                }
                logLoadSize = value;
                OnPropertyChanged(() => LogLoadSize);
                // Any size change triggers a read, either topping up the missing entries or
                // rereading the whole size.
                UpdateEventLog();
            }
        }

        /// <summary>
        /// Gets all possible value for the <see cref="LogLoadSize"/>.
        /// </summary>
        public Collection<LogLoadSize> LogLoadSizes
        {
            get
            {
                if (logLoadSizes != null)
                {
                    return logLoadSizes;
                }

                logLoadSizes = new Collection<LogLoadSize>();

                // The list is built once, in the enum's declaration order, and then cached.
                foreach (LogLoadSize item in Enum.GetValues(typeof(LogLoadSize)))
                {
                    logLoadSizes.Add(item);
                }

                return logLoadSizes;
            }
        }

        #endregion LogLoadSize

        #region MessageFilter

        /// <summary>
        /// Gets/sets the kind of messages to show in the event log.
        /// </summary>
        public MessageFilter MessageFilter
        {
            get => messageFilter;
            set
            {
                if (messageFilter == value)
                {
                    return;
                }
                messageFilter = value;
                OnPropertyChanged(() => MessageFilter);
                OnMessageFilterChanged();
            }
        }

        /// <summary>
        /// Gets all possible filter values.
        /// </summary>
        public Collection<MessageFilter> MessageFilters
        {
            get
            {
                if (messageFilters != null)
                {
                    return messageFilters;
                }

                messageFilters = new Collection<MessageFilter>();

                // The list is built once, in the enum's declaration order, and then cached.
                foreach (MessageFilter item in Enum.GetValues(typeof(MessageFilter)))
                {
                    messageFilters.Add(item);
                }

                return messageFilters;
            }
        }

        #endregion MessageFilter

        /// <summary>
        /// Gets the event log handler.
        /// </summary>
        private EventLogHandler<T, TData> EventLogHandler
        {
            get
            {
                // The handler is created once and cached. The getter returns null, and caches
                // nothing, when the log name is blank.
                if (eventLogHandler is { })
                {
                    return eventLogHandler;
                }

                var eventLogName = GetEventLogName();
                if (string.IsNullOrWhiteSpace(eventLogName))
                {
                    return null;
                }

                // The "*" query selects every event in the named log.
                var query = new EventLogQuery(eventLogName, PathType.LogName, "*");
                eventLogHandler = new EventLogHandler<T, TData>(query, eventLogName);

                // set delegates
                eventLogHandler.EntriesAdded += EventLogHandlerEntriesAdded;
                eventLogHandler.EntriesRemoved += EventLogHandlerEntriesRemoved;
                eventLogHandler.EntriesCountChanged += EventLogHandlerEntriesCountChanged;
                eventLogHandler.LoadingDetailsCompleted += EventLogHandlerLoadingDetailsCompleted;

                // start watcher
                if (IsAutoUpdating)
                {
                    eventLogHandler.StartWatcher();
                }
                return eventLogHandler;
            }
        }

        #endregion Properties

        #region OpenEventViewer

        /// <summary>
        /// Gets the command for opening the standard event log viewer.
        /// </summary>
        public ICommand OpenEventViewerCommand
            => openEventViewerCommand ?? (openEventViewerCommand = new DelegateCommand(OpenEventViewerCommandExecuted));

        /// <summary>
        /// Method that opens the standard event log viewer
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void OpenEventViewerCommandExecuted(object args)
        {
            Files.Exec("eventvwr.exe", "/c:" + GetEventLogName(), true);
        }

        #endregion OpenEventViewer

        #region OpenProperties

        /// <summary>
        /// Gets the command for opening the properties for the <see cref="SelectedEntries"/>.
        /// </summary>
        public ICommand OpenPropertiesCommand
            => openPropertiesCommand ?? (openPropertiesCommand = new DelegateCommand(OpenPropertiesCommandExecuted));

        /// <summary>
        /// Method that executes the <see cref="OpenPropertiesCommand"/>.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void OpenPropertiesCommandExecuted(object args)
        {
            int selectedItemsCount = SelectedEntries.Count;
            if (selectedItemsCount > 0)
            {
                // Only the first selected entry is shown, even when several are selected.
                T item = SelectedEntries.First();
                ShowPropertyWindow(item);
            }
        }

        protected abstract void ShowPropertyWindow(T entry);
        
        #endregion OpenProperties

        /// <summary>
        /// Gets/sets the current collection of selected items.
        /// </summary>
        public ObservableCollection<T> SelectedEntries
        {
            get => selectedEntries;
            set
            {
                // Only a different collection instance raises a change. Changing the items inside
                // the same collection does not.
                if (ReferenceEquals(selectedEntries, value))
                {
                    return;
                }

                selectedEntries = value;
                OnPropertyChanged(() => SelectedEntries);
            }
        }

        #region MoveToFocusedEntry

        /// <summary>
        /// Gets/sets the option to let the selected event log entry follow reading.
        /// </summary>
        public bool MoveToFocusedEntry
        {
            get => moveToFocusedEntry;
            set
            {
                if (moveToFocusedEntry == value)
                {
                    return;
                }
                moveToFocusedEntry = value;
                OnPropertyChanged(() => MoveToFocusedEntry);
            }
        }

        #endregion MoveToFocusedEntry

        /// <summary>
        /// Gets/sets the visibility of the filter container.
        /// </summary>
        public Visibility ShowFilter
        {
            get => showFilter;
            set => showFilter = value;
        }

        #region ToggleWatcher/AutoUpdating

        /// <summary>
        /// Gets the command for enabling and disabling autoupdating.
        /// </summary>
        public ICommand ToggleWatcherCommand
            => toggleWatcherCommand ??
               (toggleWatcherCommand = new DelegateCommand(ToggleWatcherCommandExecuted));

        /// <summary>
        /// Methods that toggles autoUpdating.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void ToggleWatcherCommandExecuted(object args)
        {
            // The state is captured before toggling, because the setter below reads and changes
            // the same flag.
            bool autoUpdating = IsAutoUpdating;

            if (autoUpdating)
            {
                EventLogHandler.StopWatcher();
            }
            else
            {
                EventLogHandler.StartWatcher();
            }

            IsAutoUpdating = !autoUpdating;
        }

        #endregion ToggleWatcher/AutoUpdating

        #region AutoUpdating

        /// <summary>
        /// Gets the command for enabling autoupdating.
        /// </summary>
        public ICommand AutoUpdatingEnabledCommand
            => autoUpdatingEnabledCommand ??
               (autoUpdatingEnabledCommand = new DelegateCommand(AutoUpdatingEnabledCommandExecuted));

        /// <summary>
        /// Gets the command for disabling autoupdating.
        /// </summary>
        public ICommand AutoUpdatingDisabledCommand
            => autoUpdatingDisabledCommand ??
               (autoUpdatingDisabledCommand = new DelegateCommand(args => { }));

        /// <summary>
        /// Method that executes <see cref="AutoUpdatingEnabledCommand"/>.
        /// </summary>
        /// <param name="args">Execution args.</param>
        private void AutoUpdatingEnabledCommandExecuted(object args)
        {
            // The selection is cleared only when auto-updating is already on. Otherwise this does
            // nothing.
            if (IsAutoUpdating)
            {
                SelectedEntries.Clear();
            }
        }

        /// <summary>
        /// Gets the command for disabling autoupdating.
        /// </summary>
        public ICommand DisableAutoUpdatingCommand
            => disableAutoUpdatingCommand ??
               (disableAutoUpdatingCommand = new DelegateCommand(DisableAutoUpdatingCommandExecuted));

        /// <summary>
        /// Method that disables autoupdating.
        /// </summary>
        /// <param name="args">Execution args</param>
        private void DisableAutoUpdatingCommandExecuted(object args)
        {
            EventLogHandler.StopWatcher();
            IsAutoUpdating = false;
        }

        #endregion AutoUpdating

        #region Destructors

        ~EventLogViewModelBase()
        {
            Dispose(false);
        }

        #endregion Destructors

        #region Dispose

        /// <summary>
        /// Releases the event log handler.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!disposed)
            {
                // On the finalizer path the handler is left alone. Only an explicit Dispose
                // releases it.
                if (disposing)
                {
                    EventLogHandler.Dispose();
                }

                disposed = true;
            }
        }

        #endregion Dispose
        
        #region EventLogHandler

        /// <summary>
        /// Occurs once when the EventLog has done loading the event details.
        /// </summary>
        /// <param name="sender">The windows event log.</param>
        /// <param name="e">The loaded entries with details.</param>
        private void EventLogHandlerLoadingDetailsCompleted(object sender, EventArgs<List<T>> e)
        {
            // This is set back to false whenever the view is rebuilt from a large batch.
            AllDetailsLoaded = true;
        }

        /// <summary>
        /// Occurs when new entries have been loaded into the event log handler.
        /// </summary>
        /// <param name="sender">The event log handler.</param>
        /// <param name="e">The new entries.</param>
        private void EventLogHandlerEntriesAdded(object sender, EventArgs<List<T>> e)
        {
            if (e.ReferencedObject is { })
            {
                int entryCountTemp = e.ReferencedObject.Count;
                const int logLoadSizeTemp = 1000;
                const int targetLoadCount = 1000;
                // A batch of 1000 or more, or a total below 1000, rebuilds the whole view instead
                // of refreshing it. With 300 loaded, a batch of 5 rebuilds; with 1500 loaded, the
                // same batch falls through to the throttled refresh below.
                if (entryCountTemp >= logLoadSizeTemp || EntryCount < targetLoadCount)
                {
                    AllDetailsLoaded = false;

                    var sw = Stopwatch.StartNew();

                    // The view wraps the handler's own list, so later changes to that list show
                    // only after Refresh is called on the view.
                    var tempList = new ListCollectionView(EventLogHandler.Entries);
                    if (IsItemsGrouping)
                    {
                        // A new view starts with no grouping and no filter, so both must be set
                        // again here to match the current settings.
                        tempList.GroupDescriptions.Add(GetDefaultPropertyGroupDescription());
                    }

                    tempList.Filter = EntriesCollectionViewSourceFilter;

                    sw.Restart();
                    CollectionViewSourceEntries = tempList;

                    if (IsAutoUpdating)
                    {
                        CollectionViewSourceEntries.MoveCurrentToFirst();
                    }
                    // The rebuild path returns early, so it neither counts the batch into
                    // newEntries nor arms the refresh timer.
                    return;
                }
            }

            if (e.ReferencedObject is { })
            {
                // The count keeps growing across calls until RefreshEntries resets it.
                newEntries += e.ReferencedObject.Count;
            }

            sleepTime = Math.Max(newEntries * 50 + 650, 5000);

            // takes some time for the grid if there are a lot of entries - wait before trigger next refresh
            DateTime now = DateTime.Now;
            TimeSpan timeSpan = now.Subtract(lastRefreshTime);
            // The refresh runs only when more than sleepTime milliseconds have passed since the
            // last one. lastRefreshTime starts at DateTime.MinValue, so the first check always
            // passes.
            if (timeSpan.TotalMilliseconds > sleepTime)
            {
                // This shares a lock with RefreshTimerTick, so a timer refresh and this refresh
                // never interleave.
                lock (refreshTimerLockObject)
                {
                    RefreshEntries();
                    CollectionViewSourceEntries.MoveCurrentToFirst();
                }
            }

            if (IsAutoUpdating)
            {
                // This is a one-shot timer. Each call pushes the due time back to 1000 ms, so a
                // burst of additions ends in a single tick one second after the last one.
                refreshTimer.Change(1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Occurs when entries have been removed from the event log handler.
        /// </summary>
        /// <param name="sender">The event log handler.</param>
        /// <param name="e">The new entries.</param>
        private void EventLogHandlerEntriesRemoved(object sender, EventArgs<List<T>> e)
        {
            // The view wraps the handler's list directly, so a refresh is enough to drop removed
            // entries.
            CollectionViewSourceEntries.Refresh();
        }

        /// <summary>
        /// Occurs when the entry count of the event log handler has changed.
        /// </summary>
        /// <param name="sender">The event log handler</param>
        /// <param name="e">The new entry count</param>
        private void EventLogHandlerEntriesCountChanged(object sender, EventArgs<int> e)
        {
            OnPropertyChanged(() => EntryCount);
        }
        
        #endregion EventLogHandler

        #region RefreshTimer

        /// <summary>
        /// Method that is called by the <see cref="refreshTimer"/>-event.
        /// </summary>
        /// <param name="state"></param>
        private void RefreshTimerTick(object state)
        {
            lock (refreshTimerLockObject)
            {
                // The timer callback runs on a thread-pool thread, and the collection view may
                // only be touched on its dispatcher thread. BeginInvoke queues the UI work and
                // returns, so the lock is not held waiting on a UI thread that waits for it.
                dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new Action(
                        () =>
                        {
                            // The view is refreshed before moving to the first item, so that
                            // "first" reflects the current list.
                            CollectionViewSourceEntries.Refresh();
                            CollectionViewSourceEntries.MoveCurrentToFirst();
                        }));
            }
        }

        #endregion RefreshTimer

        /// <summary>
        /// Gets the name of the event log path.
        /// </summary>
        /// <returns><see cref="Jam.Diagnostics.SimpleWindowsEventLog.WindowsEventLog.Log"/> when loaded in runtime, otherwise "Application".</returns>
        protected virtual string GetEventLogName()
        {
            // In design mode a fixed log name is used, so the designer never reads the configured
            // log.
            return IsInDesignMode ? "Application" : Jam.Diagnostics.SimpleWindowsEventLog.WindowsEventLog.Log;
        }

        #region LogLoadSize, AmountLoad

        /// <summary>
        /// Resets the count of new entries, trims the loaded entries to the <see cref="LogLoadSize"/>
        /// and refreshes the <see cref="CollectionViewSourceEntries"/>.
        /// </summary>
        private void RefreshEntries()
        {
            // This resets the throttle. newEntries starts counting again from zero, and the next
            // interval is measured from now.
            newEntries = 0;
            lastRefreshTime = DateTime.Now;

            // Every size except Full trims the handler's entries down to the size's numeric value
            // before the view refreshes.
            if (LogLoadSize != LogLoadSize.Full)
            {
                eventLogHandler.ClearToCount((int) LogLoadSize);
            }

            CollectionViewSourceEntries.Refresh();
        }

        /// <summary>
        /// Loads the next 1000 log entries.
        /// </summary>
        public void LoadNextEntries()
            => EventLogHandler.ReadNextEventLogEntries(1000);

        /// <summary>
        /// Reads the amount of log entries given by <see cref="LogLoadSize"/>.
        /// </summary>
        public void ReadMaxEventLog()
        {
            EventLogHandler.ReadNextEventLogEntries((int) LogLoadSize);
        }

        /// <summary>
        /// Reads the entries missing up to the <see cref="LogLoadSize"/>, or reloads them when none are missing.
        /// Moves to the first entry when <see cref="IsAutoUpdating"/> is off.
        /// </summary>
        private void UpdateEventLog()
        {
            // The result is clamped at zero. With a size whose value is 500, and 200 entries
            // loaded, 300 are read. With 600 loaded, 0 are read, and the else branch rereads from
            // the start.
            int entriesToRead = Math.Max((int) LogLoadSize - EntryCount, 0);
            if (entriesToRead > 0)
            {
                EventLogHandler.ReadNextEventLogEntries(entriesToRead);
            }
            else
            {
                // When nothing is missing, the reader is reset so that the full size is read again
                // from the start of the log.
                EventLogHandler.ResetEventLogReader();
                EventLogHandler.ReadNextEventLogEntries((int) LogLoadSize);
            }

            // While auto-updating is on, positioning is left to the entry-added handling.
            if (!IsAutoUpdating)
            {
                CollectionViewSourceEntries.MoveCurrentToFirst();
            }
        }

        #endregion LogLoadSize, AmountLoad

        #region MessageFilter

        protected abstract void CopyEntriesToClipboard(IEnumerable<T> entries);
        
        /// <summary>
        /// Updates the entries filter.
        /// </summary>
        private void OnMessageFilterChanged()
        {
            // Refreshing the view applies its filter again.
            CollectionViewSourceEntries.Refresh();
        }

        #endregion MessageFilter

        #region ItemsGrouping

        /// <summary>
        /// This method creates a new grouping for displaying the items from the display collection.
        /// </summary>
        protected abstract PropertyGroupDescription GetDefaultPropertyGroupDescription();
        
        #endregion ItemsGrouping
    }
}
