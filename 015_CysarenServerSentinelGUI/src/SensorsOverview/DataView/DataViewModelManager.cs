/*
 * Loads one sensor's stored readings for a date range into a chart view model and a table view
 * model. The range comes either from a preset DataSelectionTimeSpan, which rewrites FilterFrom and
 * FilterTo, or from setting those filters directly, which switches the selection to Custom. Load
 * takes a snapshot of the range, cancels any earlier load's token source, and runs LoadAsync on
 * the thread pool. LoadAsync reads the repository once and updates both views in parallel.
 * Database failures are reported through the Notification event.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Persistence;


namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public class DataViewModelManager : ObservableObject,
		INotify
	{
		private readonly DataChartViewModel _ChartViewModel;
		private readonly DataTableViewModel _TableViewModel;
		private readonly System.Timers.Timer _RefreshTimer;
		private DateTime _FilterFrom;
		private DateTime _FilterTo;
		private DataSelectionTimeSpan _DataSelectionTimeSpan;
		private SensorViewModel _SensorViewModel;
		private CancellationTokenSource _CancellationTokenSource;
		private ICommand _LoadSensorDataCommand;


		public DataChartViewModel ChartViewModel
		{
			get { return _ChartViewModel; }
		}


		public DataTableViewModel TableViewModel
		{
			get { return _TableViewModel; }
		}


		public DataSelectionTimeSpan DataSelectionTimeSpan
		{
			get { return _DataSelectionTimeSpan; }
			set
			{
				// The filters are updated before the value is stored because each filter setter
				// forces the selection to Custom. Storing the value afterwards overwrites that.
				// Going from LastSevenDays to Today briefly raises a change to Custom, then
				// another change to Today.
				if (Equals(_DataSelectionTimeSpan, value)) return;

				UpdateFiltersBasedOnDataSelectionTimeSpan(value);

				_DataSelectionTimeSpan = value;

				OnPropertyChanged(() => DataSelectionTimeSpan);
			}
		}


		public DateTime FilterFrom
		{
			get
			{
				// MinValue is the default of a never-set DateTime, so an unset filter reads as
				// today's date and caches it.
				if (_FilterFrom == DateTime.MinValue)
				{
					_FilterFrom = DateTime.Today;
				}

				return _FilterFrom;
			}
			set 
			{
				if (Equals(_FilterFrom, value)) return;
				
				_FilterFrom = value;

				// Any direct change to a filter marks the selection as Custom.
				DataSelectionTimeSpan = DataSelectionTimeSpan.Custom;

				OnPropertyChanged(() => FilterFrom);
			}
		}


		public DateTime FilterTo
		{
			get
			{
				if (_FilterTo == DateTime.MinValue)
				{
					_FilterTo = DateTime.Today;
				}

				return _FilterTo;
			}
			set 
			{
				if (Equals(_FilterTo, value)) return;
				
				_FilterTo = value;

				DataSelectionTimeSpan = DataSelectionTimeSpan.Custom;

				OnPropertyChanged(() => FilterTo);
			}
		}


		public ICommand LoadSensorDataCommand
		{
			get { return _LoadSensorDataCommand; }
			private set { _LoadSensorDataCommand = value; }
		}


		public SensorViewModel SensorViewModel
		{
			get { return _SensorViewModel; }
			set
			{
				if (Equals(_SensorViewModel, value)) return;

				_SensorViewModel = value;

				// Both views are cleared and the timer restarted on every sensor change. The timer
				// runs only while a sensor is selected.
				Clear();

				OnPropertyChanged(() => SensorViewModel);

				_RefreshTimer.Stop();

				if (_SensorViewModel.IsNotNull())
				{
					_RefreshTimer.Start();
				}
			}
		}


		private void Clear()
		{
			ChartViewModel.Clear();
			TableViewModel.Clear();
		}


		private bool CanLoad()
		{
			return SensorViewModel.IsNotNull();
		}


		private async void Load()
		{
			ChartViewModel.IsLoading = true;
			TableViewModel.IsLoading = true;

			// For presets, the filters are recomputed on each load so that "Today" follows the
			// current date. The filter setters turn the selection into Custom, so the preset is
			// saved and written back.
			if (DataSelectionTimeSpan != DataSelectionTimeSpan.Custom)
			{
				var SelectedTimeSpan = DataSelectionTimeSpan;

				UpdateFiltersBasedOnDataSelectionTimeSpan(DataSelectionTimeSpan);

				DataSelectionTimeSpan = SelectedTimeSpan;
			}

			// Copies the range into locals so the background work uses the range as of this call.
			var DateTimeFrom = FilterFrom;
			var DateTimeTo = FilterTo;

			try
			{
				// Signals the previous load, which checks its token between steps and stops early.
				if (_CancellationTokenSource != null)
				{
					_CancellationTokenSource.Cancel();
				}

				_CancellationTokenSource = new CancellationTokenSource();

				await Task.Run(() => LoadAsync(DateTimeFrom, DateTimeTo, SensorViewModel));
			}
			finally
			{
				ChartViewModel.IsLoading = false;
				TableViewModel.IsLoading = false;
			}
		}


		private async Task LoadAsync(
			DateTime pDateTimeFrom,
			DateTime pDateTimeTo,
			SensorViewModel pSensorViewModel)
		{
			// Keeps the source that is current at start, so the finally block can tell whether a
			// newer load has replaced it.
			var TokenSource = _CancellationTokenSource;
			var Token = TokenSource.Token;

			try
			{
				if (Token.IsCancellationRequested) return;

				// The repository call takes no token, so cancellation is seen only before and
				// after the read.
				var Data = SensorDataRepository.Instance.Get(
					pSensorViewModel.Sensor,
					pDateTimeFrom,
					pDateTimeTo);

				if (Token.IsCancellationRequested) return;

				var SensorName = pSensorViewModel.Name;
				// The D format gives the long date pattern of the current culture for both ends of
				// the range.
				var Interval = string.Format(CultureInfo.CurrentCulture, "{0:D} - {1:D}", pDateTimeFrom, pDateTimeTo);

				// Both views get the same Data. The token only stops a task that has not started
				// yet.
				var ChartTask = Task.Run(() => ChartViewModel.Update(
					SensorName,
					Interval,
					pSensorViewModel.Sensor.Guid, Data), Token);

				var TableTask = Task.Run(() => TableViewModel.Update(
					SensorName,
					Interval,
					pSensorViewModel.Sensor.Guid, Data), Token);

				await Task.WhenAll(ChartTask, TableTask);
			}
			catch (OperationCanceledException)
			{
				// A newer load has taken over; this one has nothing left to show.
			}
			catch (Database.DatabaseException pDatabaseException)
			{
				// The message is the sentence, then the reason, a blank line from the two
				// newlines, and the solution.
				var NotificationEventArgs = new NotificationEventArgs(
					"Error loading data",
					"{0} {1}{2}{2}{3}".FormatString(
						"Could not load the data for sensor '{0}'.".FormatString(pSensorViewModel.Name),
						pDatabaseException.Reason,
						Environment.NewLine,
						pDatabaseException.Solution),
					NotificationType.Error);

				OnNotify(NotificationEventArgs);
			}
			finally
			{
				// Only clears the field if it still holds this load's source, so a newer load's
				// source is kept.
				TokenSource.Dispose();

				if (TokenSource.Equals(_CancellationTokenSource))
				{
					_CancellationTokenSource = null;
				}
			}
		}


		private void UpdateFiltersBasedOnDataSelectionTimeSpan(DataSelectionTimeSpan pDataSelectionTimeSpan)
		{
			// Custom leaves the filters as they are. A value with no case below does the same.
			if (pDataSelectionTimeSpan == DataSelectionTimeSpan.Custom)
			{
				return;
			}

			switch (pDataSelectionTimeSpan)
			{
				case DataSelectionTimeSpan.Today:
					FilterFrom = DateTime.Today;
					FilterTo = DateTime.Today;
					break;

				case DataSelectionTimeSpan.Yesterday:
					FilterFrom = DateTime.Today.AddDays(-1);
					FilterTo = DateTime.Today.AddDays(-1);
					break;

				case DataSelectionTimeSpan.LastSevenDays:
					// For example, on day 10 this gives day 3 to day 10, which spans eight
					// calendar days counting both ends.
					var From = DateTime.Today.AddDays(-7);
					FilterFrom = From;
					FilterTo = DateTime.Today;
					break;

				case DataSelectionTimeSpan.LastThirtyDays:
					var Month = DateTime.Today.AddDays(-30);
					FilterFrom = Month;
					FilterTo = DateTime.Today;
					break;
			}
		}


		/// <summary>
		/// Has the signature of a System.Timers.Timer Elapsed handler. It does nothing while no
		/// sensor is selected.
		/// </summary>
		private void Refresh(object pObject, ElapsedEventArgs pElapsedEventArgs)
		{
			if (!CanLoad()) return;

			Load();
		}


		#region INotify Implementation
		public event EventHandler<NotificationBaseEventArgs> Notification;


		private void OnNotify(NotificationBaseEventArgs pNotificationBaseEventArgs)
		{
			// Requires at least one subscriber. Otherwise it throws instead of dropping the
			// notification.
			if (!HasNotificationEventHandlerRegistered) throw new InvalidOperationException("No event handler registered for Notification event.");

			Notification(this, pNotificationBaseEventArgs);
		}


		private bool HasNotificationEventHandlerRegistered
		{
			get
			{
				bool HasRegisteredNotificationEventHandler =
					Notification != null;

				return HasRegisteredNotificationEventHandler;
			}
		}
		#endregion
	}
}
