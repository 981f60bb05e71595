/*
 * Shows a batch of sensor readings as a grid. UpdateInternal turns a batch into rows, which are
 * either the SensorData objects themselves or ExpandoObject rows keyed by property name. It also
 * builds column descriptions from the visible properties of each distinct data type, merged with a
 * grid layout saved at LayoutPath. Delete asks for confirmation through the Notification event,
 * then removes items from the repository in blocks of 25 on a background task while it reports
 * progress. The repository's delete event is what removes the matching rows from the collection.
 * Clear writes the current columns back to the layout file before it resets all state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Mvvm;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Converters;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public class DataTableViewModel : DataViewModelBase, INotify
	{
		/// <summary>
		/// Cached layout loaded lazily by GetGridLayout. It is reset to null by Clear, so the next
		/// batch reloads it from disk.
		/// </summary>
		private GridLayout layout = null;
		private readonly GuiSettings guiSettings;
		private readonly ICollection<object> selectedItems;
		private readonly static ILog log = LogManager.GetLogger(typeof(DataTableViewModel));
		private string filterString;
		private IEnumerable<ColumnInfo> columnHeaderCollection;
		private ObservableCollection<object> sensorDataCollection;
		#region Properties
		/// <summary>
		/// Holds either plain SensorData rows or ExpandoObject rows, never checked per item. The
		/// code that reads it looks only at the first element to decide which kind the whole
		/// collection holds.
		/// </summary>
		public ObservableCollection<object> SensorDataCollection
		{
			get { return sensorDataCollection; }
			private set
			{
				if (Object.Equals(sensorDataCollection, value))
					return;

				sensorDataCollection = value;
				OnPropertyChanged(() => SensorDataCollection);
			}
		}

		public IEnumerable<ColumnInfo> ColumnHeaderCollection
		{
			get { return columnHeaderCollection; }
			private set
			{
				if (Object.Equals(columnHeaderCollection, value))
					return;

				columnHeaderCollection = value;
				// IsDataAvailable follows the columns: null or an empty column set means no data.
				// Clear relies on this to decide whether to save the layout.
				IsDataAvailable = columnHeaderCollection != null && columnHeaderCollection.Any();
				OnPropertyChanged(() => ColumnHeaderCollection);
			}
		}

		public ICommand DeleteCommand { get; private set; }

		public ICommand DoubleClickCommand { get; private set; }

		public string FilterString
		{
			get { return filterString; }
			set
			{
				if (Object.Equals(filterString, value))
					return;

				filterString = value;
				OnPropertyChanged(() => FilterString);
			}
		}

		public ICollection<object> SelectedItems
		{
			get { return selectedItems; }
		}
		#endregion Properties
		#region PrivateMethods
		#region OnSensorDataRepositoryChanged
		/// <summary>
		/// Reacts only to Delete actions, and only when the deleted items share a DataOrigin.Id
		/// with the first displayed row. Deletions for another sensor leave the grid untouched.
		/// Only the first deleted item's origin is compared.
		/// </summary>
		private void OnSensorDataRepositoryChanged(object sender, SensorDataRepositoryChangedEventArgs e)
		{
			if (e.Action != RepositoryChangedAction.Delete)
				return;

			if (SensorDataCollection == null || SensorDataCollection.IsEmpty())
				return;

			// Runs synchronously on the UI dispatcher because the grid observes this collection.
			Application.Current.Dispatcher.Invoke(() =>
			{
				var sensorDataDictionary = SensorDataCollection.First() as IDictionary<string, object>;
				var currentTaskId = e.Items.First().DataOrigin.Id;
				if (sensorDataDictionary != null)
				{
					if (currentTaskId.Equals(((SensorData)sensorDataDictionary["SensorData"]).DataOrigin.Id))
					{
						// Dictionary rows are matched by the GUID of the SensorData stored under
						// the "SensorData" key. Plain rows are removed by the item objects
						// themselves in the else branch.
						var idList = e.Items.Select(x => x.GUID).ToList();
						SensorDataCollection.Remove(x => idList.Contains(((SensorData)((IDictionary<string, object>)x)["SensorData"]).GUID));
					}
				}
				else if (currentTaskId.Equals(((SensorData)SensorDataCollection.First()).DataOrigin.Id))
					SensorDataCollection.RemoveRange(e.Items);
			});
		}
		#endregion OnSensorDataRepositoryChanged

		#region GetColumns
		/// <summary>
		/// Builds one ColumnInfo per visible property name across all runtime types in the batch.
		/// The first type that declares a name wins, since duplicates are dropped by name.
		/// </summary>
		private IEnumerable<ColumnInfo> GetColumns(IEnumerable<SensorData> pSensorData)
		{
			Collection<ColumnInfo> columnCollection = new Collection<ColumnInfo>();
			GridLayout gridLayout = GetGridLayout();

			// Keyed by property name so that columns saved in the layout keep their settings.
			// Properties not found in the layout get a fresh ColumnInfo.
			var columnInfoDictionary = gridLayout.ColumnInfoCollection.ToDictionary(x => x.PropertyName);

			IEnumerable<SensorDataItemFactory> factoryEnumerable = pSensorData.Select(x => x.GetType()).Distinct()
														.Select(SensorDataItemFactory.GetSensorDataItemFactory);

			var qVisiblePropertyEnumerable = factoryEnumerable.SelectMany(x => x.PropertyListVisible)
															.DistinctBy(x => x.Name);

			foreach (var visibleProperty in qVisiblePropertyEnumerable)
			{
				var columnInfo = columnInfoDictionary.GetOrAdd(visibleProperty.Name,
																x => new ColumnInfo { PropertyName = x });
				var unitType = GetUnitType(visibleProperty);
				columnInfo.Unit = GetEnum(unitType);
				columnInfo.Header = visibleProperty.GetDisplayName();
				// -1 marks a column with no saved position. A saved position is kept, and a
				// missing one falls back to the default ordering rule.
				if (columnInfo.VisibleIndex == -1)
					columnInfo.VisibleIndex = GetColumnVisibleIndex(visibleProperty);
				columnInfo.UnitType = unitType;
				columnCollection.Add(columnInfo);
			}

			return columnCollection;
		}
		#endregion GetColumns

		#region Clear
		/// <summary>
		/// Layout is persisted only while columns exist. Otherwise ColumnHeaderCollection is null
		/// and there is nothing to save.
		/// </summary>
		public override void Clear()
		{
			if (IsDataAvailable)
			{
				GridLayout gridLayout = new GridLayout();
				gridLayout.ColumnInfoCollection.AddRange(ColumnHeaderCollection);
				if (LayoutPath.IsNotNullOrEmpty())
					gridLayout.Serialize(LayoutPath);
			}

			base.Clear();
			FilterString = null;
			layout = null;
			ColumnHeaderCollection = null;
			SensorDataCollection = null;
		}
		#endregion Clear
		#region GetSensorDataAsExpandoObject
		/// <summary>
		/// Every row gets a key for every visible property name of every type in the batch.
		/// Example: with type A exposing {X,Y} and type B exposing {Y,Z}, a B row has X set to
		/// null.
		/// </summary>
		private static IEnumerable<ExpandoObject> GetSensorDataAsExpandoObject(IEnumerable<SensorData> pSensorDataList)
		{
			Dictionary<Type, Dictionary<string, PropertyInfo>> propertyInfoDictionary;

			var typeList = pSensorDataList.Select(x => x.GetType()).Distinct().ToList();

			var propertyNameList = typeList.SelectMany(x => SensorDataItemFactory.GetSensorDataItemFactory(x).PropertyListVisible)
								.Select(x => x.Name)
								.Distinct().ToList();

			propertyInfoDictionary = typeList.ToDictionary(x => x, x => SensorDataItemFactory.GetSensorDataItemFactory(x).PropertyListVisible.ToDictionary(p => p.Name));

			List<ExpandoObject> returnList = new List<ExpandoObject>();
			foreach (var sensorData in pSensorDataList)
			{
				IDictionary<string, object> expandoObject = new ExpandoObject();
				// Keeps the original object so that deletion, the details view and repository
				// matching can recover it from the row.
				expandoObject["SensorData"] = sensorData;
				foreach (var propertyName in propertyNameList)
				{
					expandoObject[propertyName] = propertyInfoDictionary[sensorData.GetType()].GetOrDefault(propertyName, null)?.GetValue(sensorData);
				}

				returnList.Add((ExpandoObject)expandoObject);
			}

			return returnList;
		}
		#endregion GetSensorDataAsExpandoObject

		#region CanDelete
		private static bool CanDelete(IEnumerable<object> pData)
		{
			// Null or empty selection disables the command.
			return pData?.Any() ?? false;
		}
		#endregion CanDelete

		#region Delete
		private async void Delete(IEnumerable<object> pData)
		{
			ConfirmationEventArgs e = new ConfirmationEventArgs(DataViewResources.Confirmation_Deletion_Caption,
																DataViewResources.Confirmation_Delete_Message,
																NotificationType.Question);
			OnNotification(e);

			// Result is nullable; anything but an explicit true, including no answer, cancels.
			if (e.Result != true)
				return;

			// The first selected item decides how all items are read. Each is taken either as
			// SensorData or as a row dictionary holding it under "SensorData".
			List<SensorData> dataList = (pData.First() is SensorData) ? pData.Cast<SensorData>().ToList() : pData.Cast<IDictionary<string, object>>().Select(x => x["SensorData"]).Cast<SensorData>().ToList();

			var cancellationTokenSource = new System.Threading.CancellationTokenSource();
			// The cancel callback is handed to the progress notification, which lets its receiver
			// stop the loop between blocks.
			var progressInfoArgs = new ProgressEventArgs(DataViewResources.Progress_Delete_Header, cancellationTokenSource.Cancel) { Maximum = dataList.Count };

			OnNotification(progressInfoArgs);
			var progress = new Progress<DetailedProgress>();
			// Progress<T> posts to the context captured at construction, here the UI thread, so
			// the progress value is updated there.
			progress.ProgressChanged += (sender, detailedProgress) => progressInfoArgs.Value = detailedProgress.Value;
			var cancellationToken = cancellationTokenSource.Token;
			try
			{
				await Task.Run(() =>
				{
					log.InfoFormat("Starting deletion of {0} data entries from sensor with id '{1}'.", dataList.Count, ((SensorData)dataList.First()).DataOrigin.Id);
					const int blockSize = 25;
					int i;
					var stopwatch = Stopwatch.StartNew();
					// Example: 60 items run i = 0, 1, 2, deleting 25, 25 and 10 items. At i = 3,
					// 75 is not below 60 and the loop ends. Cancellation is checked only before
					// each block, so a block that has started always finishes.
					for (i = 0; i * blockSize < dataList.Count; i++)
					{
						if (cancellationToken.IsCancellationRequested)
						{
							log.InfoFormat("Aborted deletion. Deleted {0} data entries in {1}ms.", Math.Max(blockSize * (i - 1), 0), stopwatch.ElapsedMilliseconds);
							return;
						}

						var blockDeleteList = dataList.Skip(blockSize * i).Take(blockSize).ToList();
						SensorDataRepository.Instance.Delete(blockDeleteList);

						progress.Report(new DetailedProgress(blockSize * (i + 1), dataList.Count, null));
					}

					log.InfoFormat("Finished deletion of {0} data entries from sensor with id '{1}' in {2}ms.", dataList.Count, ((SensorData)dataList.First()).DataOrigin.Id, stopwatch.ElapsedMilliseconds);
				});
			}
			finally
			{
				// Completed in finally so the progress notification closes on success,
				// cancellation or exception alike.
				progressInfoArgs.Complete();
			}

			// Rows are removed by OnSensorDataRepositoryChanged, not here. This step only clears
			// the flag once nothing remains.
			if (SensorDataCollection.IsEmpty())
				IsDataAvailable = false;
		}
		#endregion Delete

		#region CanShowDetails
		/// <summary>
		/// The argument is ignored; details are allowed whenever any rows are shown.
		/// </summary>
		private bool CanShowDetails(object pData)
		{
			return SensorDataCollection.IsNotEmpty();
		}
		#endregion CanShowDetails

		#region ShowDetails
		private static void ShowDetails(object pData)
		{
			// Accepts either row form, unwrapping dictionary rows through their "SensorData"
			// entry.
			SensorData sensorData = pData as SensorData ?? (SensorData)((IDictionary<string, object>)pData)["SensorData"];
			SensorDataViewer sensorDataViewer = new SensorDataViewer();
			using (sensorDataViewer)
			{
				if (sensorData is IUseLaziness)
				{
					// Lazy data is fully fetched before display. If the fetched object can
					// generate its sub-class interface, that generated object is shown instead.
					// The modal viewer is disposed after it closes.
					sensorData = ((IUseLaziness)sensorData).FetchAll();

					if (sensorData is IGenerateSubClassInterface)
					{
						sensorData = ((IGenerateSubClassInterface)sensorData).GenerateInterface();
					}
				}

				sensorDataViewer.SensorData = sensorData;
				sensorDataViewer.ShowDialog();
			}
		}
		#endregion ShowDetails

		#region GetEnum
		/// <summary>
		/// Only size and time columns take a unit from the GUI settings. For every other unit type
		/// the column unit stays null.
		/// </summary>
		private Enum GetEnum(UnitType pUnitType)
		{
			switch (pUnitType)
			{
				case UnitType.Size:
					return guiSettings.SizeUnit;
				case UnitType.Time:
					return guiSettings.TimeUnit;
				default:
					return null;
			}
		}
		#endregion GetEnum

		#region GetGridLayout
		/// <summary>
		/// Returns the cached layout if present. A missing file or an InvalidOperationException
		/// while reading gives an empty layout, and the failure is logged as a warning.
		/// </summary>
		private GridLayout GetGridLayout()
		{
			if (layout != null)
				return layout;

			try
			{
				if (File.Exists(LayoutPath))
					layout = GridLayout.Deserialize(LayoutPath);
				else
					layout = new GridLayout();
			}
			catch (System.InvalidOperationException e)
			{
				log.WarnFormat("Could not load configuration for sensor {0}. Will create new one.", e, this.Title);
				layout = new GridLayout();
			}
			return layout;
		}
		#endregion GetGridLayout
		#region GetUnitType
		/// <summary>
		/// Converters are recognised by a substring match of their type name in the attribute's
		/// ConverterTypeName string, checked in the listed order, with the first match winning.
		/// Without a match it falls through to the DateTime, StatusFlag, enum and default checks.
		/// </summary>
		private static UnitType GetUnitType(PropertyInfo pPropertyInfo)
		{
			if (pPropertyInfo.IsAttributeDefined<TypeConverterAttribute>(true))
			{
				TypeConverterAttribute typeConverterAttribute = pPropertyInfo.GetCustomAttribute<TypeConverterAttribute>();
				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(ByteUnitConverter).Name))
					return UnitType.Size;

				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(TimeUnitConverter).Name))
					return UnitType.Time;

				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(TypeConverterPercentage).Name))
					return UnitType.Percentage;

				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedTemperatureTypeConverter).Name))
					return UnitType.Temperature;
				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(NullableNumberTypeConverter).Name))
					return UnitType.NullableNumber;
				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedNumberTypeConverter).Name))
					return UnitType.FormattedNumber;
				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedPingTimeTypeConverter).Name))
					return UnitType.FormattedPingTime;
				if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedCounterTypeConverter).Name))
					return UnitType.FormattedCounter;
			}

			if (pPropertyInfo.PropertyType == typeof(DateTime) ||
				pPropertyInfo.PropertyType == typeof(DateTime?))
				return UnitType.DateTime;

			// The null instance only supplies the static type for the expression; only the
			// property name is used.
			if (pPropertyInfo.Name.Equals(((SensorData)null).GetPropertyName(x => x.StatusFlag)))
				return UnitType.SensorStatus;

			if (pPropertyInfo.PropertyType.IsEnum)
				return UnitType.Enum;

			return UnitType.Default;
		}

		#endregion GetUnitType

		#region GetColumnVisibleIndex
		/// <summary>
		/// Default column order: CheckTime 0, StatusFlag 1, properties declared by a subclass 2,
		/// other base SensorData properties 3.
		/// </summary>
		private static int GetColumnVisibleIndex(PropertyInfo pPropertyInfo)
		{
			if (pPropertyInfo.Name.Equals(((SensorData)null).GetPropertyName(x => x.CheckTime)))
				return 0;

			if (pPropertyInfo.Name.Equals(((SensorData)null).GetPropertyName(x => x.StatusFlag)))
				return 1;

			if (pPropertyInfo.DeclaringType != typeof(SensorData))
				return 2;

			return 3;
		}
		#endregion GetColumnVisibleIndex
		#region GuiSettingsPropertyChanged
		/// <summary>
		/// Updates the existing ColumnInfo objects in place rather than replacing the collection.
		/// Only SizeUnit and TimeUnit changes are handled, and nothing happens before columns
		/// exist.
		/// </summary>
		private void GuiSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var genericGuiSettings = (GuiSettings)sender;
			if (columnHeaderCollection == null)
				return;
			if (genericGuiSettings.GetPropertyName(x => x.SizeUnit).Equals(e.PropertyName))
			{
				columnHeaderCollection.Where(x => x.UnitType == UnitType.Size).ForEach(m => m.Unit = genericGuiSettings.SizeUnit);
			}
			else if (genericGuiSettings.GetPropertyName(x => x.TimeUnit).Equals(e.PropertyName))
				columnHeaderCollection.Where(x => x.UnitType == UnitType.Time).ForEach(m => m.Unit = genericGuiSettings.TimeUnit);
		}
		#endregion GuiSettingsPropertyChanged

		#region UpdateInternal
		protected override void UpdateInternal(ICollection<SensorData> pData)
		{
			// An empty batch returns early, so the previous rows and columns stay shown.
			if (pData.IsEmpty())
				return;

			// The first item decides whether the whole batch is wrapped as ExpandoObject rows.
			if (pData.First() is IGenerateSubClassInterface)
			{
				var temp = DataTableViewModel.GetSensorDataAsExpandoObject(pData);
				SensorDataCollection = new ObservableCollection<object>(temp);
			}
			else
				SensorDataCollection = new ObservableCollection<object>(pData);
			ColumnHeaderCollection = GetColumns(pData);
		}
		#endregion UpdateInternal

		#region INotify Member
		public event System.EventHandler<NotificationBaseEventArgs> Notification;

		/// <summary>
		/// Throws when nothing is subscribed. Delete reads the confirmation Result right after this
		/// call returns, so a handler must set it synchronously.
		/// </summary>
		private void OnNotification(NotificationBaseEventArgs e)
		{
			if (this.Notification == null)
				throw new InvalidOperationException("No event handler registered for Notification event.");
			this.Notification(this, e);
		}
		#endregion INotify Member
		#endregion PrivateMethods
	}
}
