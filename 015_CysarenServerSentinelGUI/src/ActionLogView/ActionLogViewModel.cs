/*
 * Shows action log entries for a chosen date range and lets the user reload, delete selected
 * entries or clear them all. A preset range (DataSelectionTimeSpan) and the From/To dates drive
 * each other: picking a preset rewrites both dates, while editing a date by hand switches the
 * preset to Custom. LoadData turns a preset back into dates relative to today, fetches entries
 * from ActionLogRepository on a worker thread, and replaces Items. Deletions ask for confirmation,
 * show progress, change the repository first and then Items. IsDataAvailable follows Items through
 * the CollectionChanged handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cysaren.DataModel;
using Cysaren.DataModel.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.GUI.SensorsOverview.DataView;
using Cysaren.UI;
using Cysaren.UI.Commands;
using Cysaren.ServerSentinel.Utils;

namespace Cysaren.ServerSentinel.GUI.ActionLogView
{
    public class ActionLogViewModel : BaseDataViewModel<ActionLog>, IPageViewModel
    {
        private bool _IsDataAvailable;
        private bool _IsLoading;
        private bool _IsVisible;
        private ICommand _ClearCommand;
        private ICommand _LoadCommand;
        private DateTime _From = DateTime.Today;
        private DateTime _To = DateTime.Today;
        private DataSelectionTimeSpan _DataSelectionTimeSpan;

        public ActionLogViewModel()
        {
            // Subscribing before the first LoadData lets that load's Clear/AddRange set
            // IsDataAvailable.
            Items.CollectionChanged += OnItemsCollectionChanged;
            LoadData();
        }

        ///<summary>The command to clear the list of log entries</summary>
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? 
                    (_ClearCommand = new DelegateCommand(
                        async () =>
                        {
                            var confirmation = new ConfirmationEventArgs(
                                ActionLogViewResources.Notification_ConfirmDeleteAll_Caption,
                                ActionLogViewResources.Notification_ConfirmDeleteAll_Message,
                                NotificationType.Question);
                            RaiseNotification(confirmation);
                            // Result is read right after RaiseNotification returns, so only an
                            // answer set during that call counts; false or null cancels the clear.
                            var result = confirmation.Result;
                            if (result == true)
                            {
                                var progress = new ProgressEventArgs(ActionLogViewResources.Notification_ProgressDeleteAll_Header);
                                RaiseNotification(progress);
                                // The repository is cleared off the calling thread; after the
                                // await, Items is cleared on the captured context, and only after
                                // the repository call finished.
                                await Task.Run(() => ActionLogRepository.Clear());
                                Items.Clear();
                                progress.Complete();
                            }
                        })
                    );
            }
        }

        ///<summary>Gets/sets the start time of the data to load</summary>
        public DateTime From
        {
            // An unset MinValue is lazily replaced with today and stored, so From never reports
            // MinValue.
            get { return _From == DateTime.MinValue ? _From = DateTime.Today : _From; }
            set
            {
                if(Equals(_From, value))
                    return;
                _From = value;
                // A hand-entered date switches to Custom so a later LoadData keeps it instead of
                // recomputing it from a preset.
                DataSelectionTimeSpan = DataSelectionTimeSpan.Custom;
                OnPropertyChanged(() => From);
            }
        }

        ///<summary>Gets/sets the end time of the data to load</summary>
        public DateTime To
        {
            get { return _To == DateTime.MinValue ? _To = DateTime.Today : _To; }
            set
            {
                if(Equals(_To, value))
                    return;
                _To = value;
                DataSelectionTimeSpan = DataSelectionTimeSpan.Custom;
                OnPropertyChanged(() => To);
            }
        }

        ///<summary>Indicates if any data was loaded</summary>
        public bool IsDataAvailable
        {
            get { return _IsDataAvailable; }
            set
            {
                if(Equals(_IsDataAvailable, value))
                    return;
                _IsDataAvailable = value;
                OnPropertyChanged(() => IsDataAvailable);
            }
        }

        ///<summary>Indicates if data is currently loading</summary>
        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                if(Equals(_IsLoading, value))
                    return;
                _IsLoading = value;
                OnPropertyChanged(() => IsLoading);
            }
        }

        ///<summary>Gets/sets if the user is currently watching the View (i.e. this page is currently selected)</summary>
        public bool IsActive
        {
            get { return _IsVisible; }
            set
            {
                if(Equals(value, _IsVisible))
                    return;
                _IsVisible = value;
                OnPropertyChanged(() => IsActive);
                // Reloads on becoming visible only when the range can hold new entries, i.e. it
                // starts today or ends today or later; a range ending yesterday is not refetched.
                if(_IsVisible && (From == DateTime.Today || To >= DateTime.Today))
                    LoadData();
            }
        }

        ///<summary>The command to load log entries</summary>
        public ICommand LoadCommand
        {
            get { return _LoadCommand ?? (_LoadCommand = new DelegateCommand(LoadData)); }
        }

        /// <summary>Gets the name of the View/ViewModel.</summary>
        public string Name
        {
            get { return ActionLogViewResources.Label_PageName; }
        }

        protected override bool CanDelete(IEnumerable<ActionLog> pLogEntries)
        {
            // Null or empty selections cannot be deleted.
            return pLogEntries != null && pLogEntries.Any();
        }

        protected override async void Delete(IEnumerable<ActionLog> pLogEntries)
        {
            var confirmation = new ConfirmationEventArgs(
                ActionLogViewResources.Notification_ConfirmDeleteAll_Caption,
                ActionLogViewResources.Notification_ConfirmDelete_Message,
                NotificationType.Question);
            RaiseNotification(confirmation);
            var result = confirmation.Result;
            if (result == true)
            {
                // Materialized once so the count in the header, the repository delete and the
                // removal from Items all use the same entries.
                var entries = pLogEntries.ToList();
                var header = ActionLogViewResources.Progress_Delete_Header.FormatStringInv(entries.Count);
                var progress = new ProgressEventArgs(header);
                RaiseNotification(progress);
                await Task.Run(() => ActionLogRepository.Delete(entries));
                Items.RemoveRange(entries);
                progress.Complete();
            }
        }

        ///<summary>Loads the log entries for the current time span</summary>
        public async void LoadData()
        {
            IsLoading = true;
            // A preset is recomputed on each load because "today" may have moved since it was
            // chosen; for example, LastSevenDays becomes seven days before the current date
            // through today.
            if (DataSelectionTimeSpan != DataSelectionTimeSpan.Custom)
            {
                // Setting From/To below flips the preset to Custom through their setters, so the
                // preset is saved here and restored afterwards.
                var selection = DataSelectionTimeSpan;
                SetDateTimesForDataSelectionTimeSpan(DataSelectionTimeSpan);
                DataSelectionTimeSpan = selection;
            }
            // GetData reads From/To on the worker thread; Items is replaced only after the fetch,
            // with Clear then AddRange each raising CollectionChanged.
            var data = await Task.Run(() => GetData());
            Items.Clear();
            Items.AddRange(data);
            IsLoading = false;
        }

        ///<summary>Gets/sets the type of data selection that is currently active</summary>
        public DataSelectionTimeSpan DataSelectionTimeSpan
        {
            get { return _DataSelectionTimeSpan; }
            set
            {
                if(Equals(_DataSelectionTimeSpan, value))
                    return;
                // Dates are set before the field is assigned: the From/To setters inside set the
                // preset to Custom, and assigning the requested value afterwards overrides that.
                // Setting Custom itself matches no case and leaves the dates unchanged.
                SetDateTimesForDataSelectionTimeSpan(value);
                _DataSelectionTimeSpan = value;
                OnPropertyChanged(() => DataSelectionTimeSpan);
            }
        }

        void SetDateTimesForDataSelectionTimeSpan(
            DataSelectionTimeSpan dataSelectionTimeSpan)
        {
            // Ranges are whole days at midnight; Yesterday uses the same day for both ends, and
            // the last-N-days presets start N days before today and end today.
            switch(dataSelectionTimeSpan)
            {
                case DataSelectionTimeSpan.Today:
                    From = DateTime.Today;
                    To = DateTime.Today;
                    break;
                case DataSelectionTimeSpan.Yesterday:
                    From = DateTime.Today.AddDays(-1);
                    To = DateTime.Today.AddDays(-1);
                    break;
                case DataSelectionTimeSpan.LastSevenDays:
                    var seven = DateTime.Today.AddDays(-7);
                    From = seven;
                    To = DateTime.Today;
                    break;
                case DataSelectionTimeSpan.LastThirtyDays:
                    var thirty = DateTime.Today.AddDays(-30);
                    From = thirty;
                    To = DateTime.Today;
                    break;
            }
        }

        void OnItemsCollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs args)
        {
            // Any change, including Clear, re-evaluates whether entries exist.
            IsDataAvailable = Items != null && Items.Any();
        }

        ObservableCollection<ActionLog> GetData()
        {
            // Both bounds are passed to the repository as they stand, as midnight values for
            // presets.
            return ActionLogRepository.Get(From, To);
        }
    }
}
