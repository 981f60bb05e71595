/*
 * Turns a collection of sensor readings into chart data points, with one series per numeric
 * property, and sorts each series into one of five panes (numeric, percentage, size, temperature,
 * time), each with its own Y axis. UpdateInternal resets every pane to NotAvailable and then picks
 * a state for each pane from the TypeConverterAttribute found on the properties of the first
 * reading and from the saved layout. It then calls CreateChartData, which builds a SeriesInfo per
 * property and a DataPoint per series and reading. Every pane state setter recomputes which pane
 * shows the X axis. The layout (series visibility and pane states) is loaded lazily and cached in
 * _ChartLayout, and Clear writes it to LayoutPath. A change of the size or time unit setting
 * rebuilds the chart on a background task, and toggling a series' visibility recomputes the pane
 * states.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Converter;
using Cysaren.ServerSentinel.Sensors;
using Jam.Text;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public partial class DataChartViewModel : DataViewModelBase
	{
		#region Constants

		/// <summary>
		/// Y-axis name for each series type. Numeric maps to null and the other four types each
		/// have a named axis. CreateSeriesInfo reads this table with the indexer, so every
		/// SeriesType that GetSeriesType can return needs an entry here, or a KeyNotFoundException
		/// is thrown.
		/// </summary>
		private static readonly IDictionary<SeriesType, string> _AxisNames = new Dictionary<SeriesType, string>
			                                                                     {
				                                                                     { SeriesType.Numeric, null },
				                                                                     { SeriesType.Percentage, "PercentageAxisY" },
				                                                                     { SeriesType.Size, "SizeAxisY" },
				                                                                     { SeriesType.Temperature, "TemperatureAxisY" },
				                                                                     { SeriesType.Time, "TimeAxisY" }
			                                                                     };

		/// <summary>
		/// Legend marker for each series type, so series in different panes can be told apart in
		/// the legend. Like the other two tables, it must cover every SeriesType.
		/// </summary>
		private static readonly IDictionary<SeriesType, LegendMarker> _AxisMarkers = new Dictionary<SeriesType, LegendMarker>
			                                                                             {
				                                                                             { SeriesType.Numeric, LegendMarker.Rectangle },
				                                                                             { SeriesType.Percentage, LegendMarker.Triagle },
				                                                                             { SeriesType.Size, LegendMarker.Diamond },
				                                                                             { SeriesType.Temperature, LegendMarker.TriagleFlipped },
				                                                                             { SeriesType.Time, LegendMarker.Circle }
			                                                                             };

		/// <summary>
		/// Pane name for each series type. It has the same shape as _AxisNames, with null for
		/// Numeric.
		/// </summary>
		private static readonly IDictionary<SeriesType, string> _PaneNames = new Dictionary<SeriesType, string>
			                                                                     {
				                                                                     { SeriesType.Numeric, null },
				                                                                     { SeriesType.Percentage, "PercentagePane" },
				                                                                     { SeriesType.Size, "SizePane" },
				                                                                     { SeriesType.Temperature, "TemperaturePane" },
				                                                                     { SeriesType.Time, "TimePane" }
			                                                                     };

		#endregion Constants

		#region Fields

		private static readonly ILog _Logger = LogManager.GetLogger(typeof(DataChartViewModel));

		/// <summary>
		/// Formatter instances keyed by the converter's assembly-qualified type name. GetData
		/// creates each one once with Activator and then reuses it. The cache is static and
		/// concurrent because GetData runs inside a parallel query.
		/// </summary>
		private static readonly ConcurrentDictionary<string, BaseFormattedTypeConverter> _TypeConverters = new ConcurrentDictionary<string,
			BaseFormattedTypeConverter>();

		/// <summary>
		/// Caches the TypeConverterAttribute for each property. A null result for a property
		/// without the attribute is stored too, so later lookups skip reflection.
		/// </summary>
		private static readonly ConcurrentDictionary<PropertyInfo, TypeConverterAttribute> _TypeConvertersDictionary =
			new ConcurrentDictionary<PropertyInfo, TypeConverterAttribute>();

		/// <summary>
		/// SizeUnit and TimeUnit are read from this shared settings object when building data. A
		/// change to either one triggers a rebuild through _GuiSettings_PropertyChanged.
		/// </summary>
		private readonly GuiSettings _GuiSettings = GuiSettings.Default;

		private bool _IsNumericAxisLogarithmic;

		private bool _IsNumericAxisVisible;

		private bool _IsPercentageAxisVisible;

		private bool _IsSizeAxisLogarithmic;

		private bool _IsSizeAxisVisible;

		private bool _IsTimeAxisLogarithmic;

		private bool _IsTemperatureAxisVisible;

		private bool _IsTimeAxisVisible;

		private bool _IsXAxisVisibleInNumericPane;

		private bool _IsXAxisVisibleInPercentagePane;

		private bool _IsXAxisVisibleInSizePane;

		private bool _IsXAxisVisibleInTemperaturePane;

		private string _SizeAxisTitle;

		private string _TimeAxisTitle;

		private ChartLayout _ChartLayout;

		private PaneState _NumericPaneState;

		private PaneState _PercentagePaneState;

		private PaneState _SizePaneState;

		private PaneState _TemperaturePaneState;

		private PaneState _TimePaneState;

		/// <summary>
		/// The readings last passed to UpdateInternal. CreateChartAsync reuses them to rebuild the
		/// points when a unit setting changes.
		/// </summary>
		private ICollection<SensorData> _SensorData;

		private IEnumerable<DataPoint> _ChartData;

		/// <summary>
		/// The series built by the last CreateChartData call. si_OnPropertyChanged reads it, and
		/// Clear saves its visibility flags into the layout.
		/// </summary>
		private IList<SeriesInfo> _SeriesInfo;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Subscribes to settings changes so that a new size or time unit rebuilds the chart.
		/// </summary>
		public DataChartViewModel()
			: base("_chart")
		{
			_GuiSettings.PropertyChanged += _GuiSettings_PropertyChanged;
		}

		#endregion Constructors

		#region Properties and Indexers

		public IEnumerable<DataPoint> ChartData
		{
			get
			{
				return _ChartData;
			}

			private set
			{
				if (Equals(_ChartData, value))
					return;

				_ChartData = value;
				// IsDataAvailable is derived here from the new value; null and an empty sequence
				// both count as no data. Clear relies on this flag to decide whether to save the
				// layout.
				IsDataAvailable = _ChartData != null && _ChartData.Any();
				OnPropertyChanged(() => ChartData);
			}
		}

		public static string NumericAxisTitle => DataViewResources.AxisYTitle_Numeric;

		public bool IsNumericAxisLogarithmic
		{
			get
			{
				return _IsNumericAxisLogarithmic;
			}

			set
			{
				if (Equals(_IsNumericAxisLogarithmic, value))
					return;

				_IsNumericAxisLogarithmic = value;
				OnPropertyChanged(() => IsNumericAxisLogarithmic);
			}
		}

		public bool IsNumericAxisVisible
		{
			get
			{
				return _IsNumericAxisVisible;
			}

			set
			{
				if (Equals(_IsNumericAxisVisible, value))
					return;

				_IsNumericAxisVisible = value;
				OnPropertyChanged(() => IsNumericAxisVisible);
			}
		}

		public bool IsPercentageAxisVisible
		{
			get
			{
				return _IsPercentageAxisVisible;
			}

			set
			{
				if (Equals(_IsPercentageAxisVisible, value))
					return;

				_IsPercentageAxisVisible = value;
				OnPropertyChanged(() => IsPercentageAxisVisible);
			}
		}

		public bool IsSizeAxisLogarithmic
		{
			get
			{
				return _IsSizeAxisLogarithmic;
			}

			set
			{
				if (Equals(_IsSizeAxisLogarithmic, value))
					return;

				_IsSizeAxisLogarithmic = value;
				OnPropertyChanged(() => IsSizeAxisLogarithmic);
			}
		}

		public bool IsSizeAxisVisible
		{
			get
			{
				return _IsSizeAxisVisible;
			}

			set
			{
				if (Equals(_IsSizeAxisVisible, value))
					return;

				_IsSizeAxisVisible = value;
				OnPropertyChanged(() => IsSizeAxisVisible);
			}
		}

		public bool IsTimeAxisLogarithmic
		{
			get
			{
				return _IsTimeAxisLogarithmic;
			}

			set
			{
				if (Equals(_IsTimeAxisLogarithmic, value))
					return;

				_IsTimeAxisLogarithmic = value;
				OnPropertyChanged(() => IsTimeAxisLogarithmic);
			}
		}

		public bool IsTemperatureAxisVisible
		{
			get
			{
				return _IsTemperatureAxisVisible;
			}

			set
			{
				if (Equals(_IsTemperatureAxisVisible, value))
					return;

				_IsTemperatureAxisVisible = value;
				OnPropertyChanged(() => IsTemperatureAxisVisible);
			}
		}

		public bool IsTimeAxisVisible
		{
			get
			{
				return _IsTimeAxisVisible;
			}

			set
			{
				if (Equals(_IsTimeAxisVisible, value))
					return;

				_IsTimeAxisVisible = value;
				OnPropertyChanged(() => IsTimeAxisVisible);
			}
		}

		public bool IsXAxisVisibleInNumericPane
		{
			get
			{
				return _IsXAxisVisibleInNumericPane;
			}

			private set
			{
				if (Equals(_IsXAxisVisibleInNumericPane, value))
					return;

				_IsXAxisVisibleInNumericPane = value;
				OnPropertyChanged(() => IsXAxisVisibleInNumericPane);
			}
		}

		public bool IsXAxisVisibleInPercentagePane
		{
			get
			{
				return _IsXAxisVisibleInPercentagePane;
			}

			private set
			{
				if (Equals(_IsXAxisVisibleInPercentagePane, value))
					return;

				_IsXAxisVisibleInPercentagePane = value;
				OnPropertyChanged(() => IsXAxisVisibleInPercentagePane);
			}
		}

		public bool IsXAxisVisibleInSizePane
		{
			get
			{
				return _IsXAxisVisibleInSizePane;
			}

			private set
			{
				if (Equals(_IsXAxisVisibleInSizePane, value))
					return;

				_IsXAxisVisibleInSizePane = value;
				OnPropertyChanged(() => IsXAxisVisibleInSizePane);
			}
		}

		public bool IsXAxisVisibleInTemperaturePane
		{
			get
			{
				return _IsXAxisVisibleInTemperaturePane;
			}

			private set
			{
				if (Equals(_IsXAxisVisibleInTemperaturePane, value))
					return;

				_IsXAxisVisibleInTemperaturePane = value;
				OnPropertyChanged(() => IsXAxisVisibleInTemperaturePane);
			}
		}

		public PaneState NumericPaneState
		{
			get
			{
				return _NumericPaneState;
			}

			set
			{
				if (Equals(_NumericPaneState, value))
					return;

				_NumericPaneState = value;
				OnPropertyChanged(() => NumericPaneState);
				// Only NotAvailable hides the axis, so a Hidden or Minimized pane keeps its axis
				// flag true. The X-axis placement depends on all five pane states, so it is
				// recomputed after every change.
				IsNumericAxisVisible = _NumericPaneState != PaneState.NotAvailable;
				UpdateAxisVisibility();
			}
		}

		public static string PercentageAxisTitle => DataViewResources.AxisYTitle_Percent;

		public PaneState PercentagePaneState
		{
			get
			{
				return _PercentagePaneState;
			}

			set
			{
				if (Equals(_PercentagePaneState, value))
					return;

				_PercentagePaneState = value;
				OnPropertyChanged(() => PercentagePaneState);
				// Same rule as the numeric pane: the axis flag follows NotAvailable, then the
				// X-axis placement is recomputed.
				IsPercentageAxisVisible = _PercentagePaneState != PaneState.NotAvailable;
				UpdateAxisVisibility();
			}
		}

		public string SizeAxisTitle
		{
			get
			{
				return _SizeAxisTitle;
			}

			private set
			{
				if (Equals(_SizeAxisTitle, value))
					return;

				_SizeAxisTitle = value;
				OnPropertyChanged(() => SizeAxisTitle);
			}
		}

		public PaneState SizePaneState
		{
			get
			{
				return _SizePaneState;
			}

			set
			{
				if (Equals(_SizePaneState, value))
					return;

				_SizePaneState = value;
				OnPropertyChanged(() => SizePaneState);
				// Same rule as the numeric pane, for the size pane.
				IsSizeAxisVisible = _SizePaneState != PaneState.NotAvailable;
				UpdateAxisVisibility();
			}
		}

		public static string TemperatureAxisTitle => DataViewResources.AxisYTitle_Temperature;

		public PaneState TemperaturePaneState
		{
			get
			{
				return _TemperaturePaneState;
			}

			set
			{
				if (Equals(_TemperaturePaneState, value))
					return;

				_TemperaturePaneState = value;
				OnPropertyChanged(() => TemperaturePaneState);
				// Same rule as the numeric pane, for the temperature pane.
				IsTemperatureAxisVisible = _TemperaturePaneState != PaneState.NotAvailable;
				UpdateAxisVisibility();
			}
		}

		public string TimeAxisTitle
		{
			get
			{
				return _TimeAxisTitle;
			}

			private set
			{
				if (Equals(_TimeAxisTitle, value))
					return;

				_TimeAxisTitle = value;
				OnPropertyChanged(() => TimeAxisTitle);
			}
		}

		public PaneState TimePaneState
		{
			get
			{
				return _TimePaneState;
			}

			set
			{
				if (Equals(_TimePaneState, value))
					return;

				_TimePaneState = value;
				OnPropertyChanged(() => TimePaneState);
				// Same rule as the numeric pane, for the time pane.
				IsTimeAxisVisible = _TimePaneState != PaneState.NotAvailable;
				UpdateAxisVisibility();
			}
		}

		#endregion Properties and Indexers

		#region Methods

		public override void Clear()
		{
			// The layout is saved only while data is shown, so pane states that were reset during
			// an empty update do not overwrite the stored layout. It saves the visibility of each
			// current series plus one PaneInfo per pane type, five in all.
			if (IsDataAvailable)
			{
				var chartLayout = new ChartLayout();
				if (_SeriesInfo != null)
					chartLayout.SeriesInfoCollection.AddRange(_SeriesInfo);

				chartLayout.PaneInfoCollection.Add(new PaneInfo(SeriesType.Numeric)
					                                   {
						                                   State = NumericPaneState
					                                   });
				chartLayout.PaneInfoCollection.Add(new PaneInfo(SeriesType.Percentage)
					                                   {
						                                   State = PercentagePaneState
					                                   });
				chartLayout.PaneInfoCollection.Add(new PaneInfo(SeriesType.Size)
					                                   {
						                                   State = SizePaneState
					                                   });
				chartLayout.PaneInfoCollection.Add(new PaneInfo(SeriesType.Temperature)
					                                   {
						                                   State = TemperaturePaneState
					                                   });
				chartLayout.PaneInfoCollection.Add(new PaneInfo(SeriesType.Time)
					                                   {
						                                   State = TimePaneState
					                                   });
				// With no LayoutPath, the layout is built but not written.
				if (LayoutPath.IsNotNullOrEmpty())
					chartLayout.Serialize(LayoutPath);
			}

			// The handlers are removed before _SeriesInfo is dropped, so old series no longer
			// recompute pane states on this view model.
			if (_SeriesInfo != null)
				foreach (var si in _SeriesInfo)
					si.PropertyChanged -= si_OnPropertyChanged;

			base.Clear();
			// Dropping the cached layout makes the next GetOrCreateChartLayout reread the file
			// that was just written.
			_ChartLayout = null;
			_SeriesInfo = null;
			ChartData = null;
		}

		protected override void UpdateInternal(ICollection<SensorData> pData)
		{
			IsLoading = true;
			_SensorData = pData;
			// Every pane starts as NotAvailable, so panes with no matching property stay
			// unavailable, including when pData is empty. Each of these assignments also
			// recomputes the X-axis placement.
			NumericPaneState = PaneState.NotAvailable;
			PercentagePaneState = PaneState.NotAvailable;
			SizePaneState = PaneState.NotAvailable;
			TemperaturePaneState = PaneState.NotAvailable;
			TimePaneState = PaneState.NotAvailable;

			// Pane availability is judged from the runtime type of the first reading only, while
			// CreateChartData looks at every distinct type in pData.
			var sensorObject = pData.FirstOrDefault();
			if (sensorObject != null)
			{
				var chartLayout = GetOrCreateChartLayout();
				// Saved pane states keyed by type. Clear writes one PaneInfo per type, which keeps
				// these keys unique.
				var paneStates = chartLayout.PaneInfoCollection.ToDictionary(pi => pi.Type, pi => pi.State);

				// A property is kept when its type is numeric and it either has no
				// BrowsableAttribute or is marked Browsable(true).
				var propertyInfos = sensorObject.GetType()
					.GetProperties()
					.Where(pi => pi.PropertyType.IsNumeric())
					.Where(pi => !Attribute.IsDefined(pi, typeof(BrowsableAttribute)) || pi.GetCustomAttribute<BrowsableAttribute>().Browsable)
					.ToList();

				// TypeConverterAttribute compares by converter type name, so Distinct leaves one
				// attribute per converter type.
				var typeConverters = propertyInfos.Where(pi => Attribute.IsDefined(pi, typeof(TypeConverterAttribute)))
					.Select(pi => pi.GetCustomAttribute<TypeConverterAttribute>())
					.Distinct()
					.ToList();

				// A pane is NotAvailable when no kept property names that exact converter type.
				// Otherwise the pane takes its saved state, or Normal when the layout has none.
				Func<Type, SeriesType, PaneState> getPaneState = (converterType, seriesType) =>
					                                                 {
						                                                 if (!typeConverters.Any(tc => tc.ConverterTypeName.Equals(converterType.AssemblyQualifiedName)))
							                                                 return PaneState.NotAvailable;
						                                                 return paneStates.GetOrDefault(seriesType, PaneState.Normal);
					                                                 };

				// The numeric pane tries three converters in turn and finally falls back to
				// properties without any converter. For example, a reading with one percentage
				// property and one property without a converter gives Percentage and Numeric a
				// Normal (or saved) state, while Size, Temperature and Time stay NotAvailable.
				NumericPaneState = getPaneState(typeof(NullableNumberTypeConverter), SeriesType.Numeric);
				if (NumericPaneState == PaneState.NotAvailable)
					NumericPaneState = getPaneState(typeof(FormattedCounterTypeConverter), SeriesType.Numeric);
				if (NumericPaneState == PaneState.NotAvailable)
					NumericPaneState = getPaneState(typeof(FormattedNumberTypeConverter), SeriesType.Numeric);
				if (NumericPaneState == PaneState.NotAvailable)
					NumericPaneState = propertyInfos.Any(pi => !Attribute.IsDefined(pi, typeof(TypeConverterAttribute)))
						                   ? paneStates.GetOrDefault(SeriesType.Numeric, PaneState.Normal)
						                   : PaneState.NotAvailable;

				PercentagePaneState = getPaneState(typeof(TypeConverterPercentage), SeriesType.Percentage);
				SizePaneState = getPaneState(typeof(ByteUnitConverter), SeriesType.Size);
				TemperaturePaneState = getPaneState(typeof(FormattedTemperatureTypeConverter), SeriesType.Temperature);
				TimePaneState = getPaneState(typeof(TimeUnitConverter), SeriesType.Time);

				ChartData = CreateChartData(pData);
			}

			IsLoading = false;
		}

		private ICollection<DataPoint> CreateChartData(ICollection<SensorData> sensorData)
		{
			// The stopwatch only feeds the debug log line below.
			var sw = Stopwatch.StartNew();
			var sensorObject = sensorData.FirstOrDefault();
			if (sensorObject == null)
				return new Collection<DataPoint>();

			// Readings can be of several runtime types. Their numeric properties are merged by
			// name into one series list, and the first property found with a given name is kept.
			var sensorTypes = sensorData.Select(s => s.GetType()).Distinct().ToList();

			var propInfos = sensorTypes.SelectMany(t => SensorDataItemFactory.GetSensorDataItemFactory(t).PropertyListNumeric)
				.DistinctBy(pi => pi.Name)
				.ToList();

			// Per-type lookup from property name to that type's own PropertyInfo, so each reading
			// is read through a property its type declares. Names must be unique within each
			// type's list.
			var propertyInfos = sensorTypes.ToDictionary(t => t,
			                                             t => SensorDataItemFactory.GetSensorDataItemFactory(t).PropertyListNumeric.ToDictionary(pi => pi.Name));

			// An explicit unit from the settings is used as is. Automatic derives the unit from
			// the largest value among the matching properties.
			var byteUnit = _GuiSettings.SizeUnit;
			if (_GuiSettings.SizeUnit == ByteUnit.Automatic)
				byteUnit = GetSizeUnit(sensorData, propInfos);

			var timeUnit = _GuiSettings.TimeUnit;
			if (timeUnit == TimeUnit.Automatic)
				timeUnit = GetTimeUnit(sensorData, propInfos);

			// Replaces the series list. Every data point below refers to one of these SeriesInfo
			// objects.
			_SeriesInfo = CreateSeriesInfo(propInfos, propertyInfos, byteUnit, timeUnit);

			// Each series takes one point per reading: 3 series and 100 readings give 300 points.
			// The final OrderBy groups the points by series type and then by display name,
			// whatever order the parallel query produced.
			var result = _SeriesInfo.AsParallel().SelectMany(si => sensorData.Select(d => new DataPoint(d.CheckTime, si.GetValue(d), si))).OrderBy(dp => dp.SeriesInfo.Type).ThenBy(dp => dp.SeriesInfo.DisplayName).ToList();

			// The count logged is the number of readings, not the number of points.
			_Logger.DebugFormat("Prepared {0} entries for chart in {1}.", sensorData.Count, sw.Elapsed);

			// Called after the units are fixed, with the same units that were used to format the
			// data points.
			UpdateNumericAxisTitle(byteUnit, timeUnit);
			return result;
		}

		/// <summary>
		/// Each merged property becomes one SeriesInfo. Its value getter looks up the property by
		/// name in the map for the reading's own type, so a reading whose type lacks the property
		/// gets null and GetData returns ComplexValue.Empty. Visibility comes from the saved layout
		/// by property name and defaults to true.
		/// </summary>
		private IList<SeriesInfo> CreateSeriesInfo(IEnumerable<PropertyInfo> propertyInfos, IDictionary<Type, Dictionary<string, PropertyInfo>> propertyInfo, ByteUnit byteUnit, TimeUnit timeUnit)
		{
			var chartLayout = GetOrCreateChartLayout();

			var seriesInfos = propertyInfos.Select(pi => new
				                                             {
					                                             PropertyInfo = pi,
					                                             Type = GetSeriesType(pi)
				                                             })
				.Select(o => new SeriesInfo(o.Type,
				                            o.PropertyInfo.Name,
				                            o.PropertyInfo.GetDisplayName(),
				                            d => GetData(d,
				                                         (propertyInfo[d.GetType()]).GetOrDefault(o.PropertyInfo.Name, null),
				                                         byteUnit,
				                                         timeUnit),
				                            _AxisNames[o.Type],
				                            _PaneNames[o.Type],
				                            _AxisMarkers[o.Type],
				                            chartLayout.SeriesInfoCollection.ToDictionary(x => x.PropertyName, x => x.IsVisible).GetOrDefault(o.PropertyInfo.Name, true)))
				.ToList();

			// Lets a visibility toggle on any series recompute the pane states. Clear removes
			// these handlers again.
			foreach (var seriesInfo in seriesInfos)
				seriesInfo.PropertyChanged += si_OnPropertyChanged;
			return seriesInfos;
		}

		private static ByteUnit GetSizeUnit(ICollection<SensorData> sensorData, IEnumerable<PropertyInfo> propertyInfos)
		{
			// The result is 0 when no property uses ByteUnitConverter. The (long) cast drops any
			// fraction before the formatter picks a unit.
			var maxValue = GetTypeConverter(sensorData, propertyInfos, typeof(ByteUnitConverter));
			var formattedObject = UnitFormatter.FormatByte((long)maxValue, new FormattingOptions<Jam.Text.ByteUnit>
				                                                               {
					                                                               Mode = FormattingMode.Smallest
				                                                               });
			// The index from the formatter is cast straight to ByteUnit, so the values of this
			// enum must line up with the unit order of Cysaren.Text.ByteUnit.
			return (ByteUnit)formattedObject.Index;
		}

		private static TimeUnit GetTimeUnit(ICollection<SensorData> sensorData, IEnumerable<PropertyInfo> propertyInfos)
		{
			// Same approach as GetSizeUnit, for properties with TimeUnitConverter.
			var maxValue = GetTypeConverter(sensorData, propertyInfos, typeof(TimeUnitConverter));
			var formattedObject = UnitFormatter.FormatTime((long)maxValue, new FormattingOptions<Jam.Text.TimeUnit>
				                                                               {
					                                                               Mode = FormattingMode.Smallest
				                                                               });
			// The same cast rule applies here: TimeUnit values must follow the unit order of
			// Cysaren.Text.TimeUnit.
			return (TimeUnit)formattedObject.Index;
		}

		/// <summary>
		/// A property without a converter is Numeric. Otherwise the first matching converter family
		/// decides the type, and subclasses count because IsAssignableFrom is used. An unknown
		/// converter also falls back to Numeric.
		/// </summary>
		private static SeriesType GetSeriesType(MemberInfo memberInfo)
		{
			var typeConverterAttribute = memberInfo.GetCustomAttribute<TypeConverterAttribute>();
			if (typeConverterAttribute == null)
				return SeriesType.Numeric;

			var converterType = Type.GetType(typeConverterAttribute.ConverterTypeName);
			if (typeof(NullableNumberTypeConverter).IsAssignableFrom(converterType) || typeof(FormattedCounterTypeConverter).IsAssignableFrom(converterType) || typeof(FormattedNumberTypeConverter).IsAssignableFrom(converterType) || typeof(FormattedNumberTypeConverter).IsAssignableFrom(converterType))
				return SeriesType.Numeric;
			if (typeof(ByteUnitConverter).IsAssignableFrom(converterType))
				return SeriesType.Size;
			if (typeof(TypeConverterPercentage).IsAssignableFrom(converterType))
				return SeriesType.Percentage;
			if (typeof(FormattedTemperatureTypeConverter).IsAssignableFrom(converterType))
				return SeriesType.Temperature;
			if (typeof(TimeUnitConverter).IsAssignableFrom(converterType))
				return SeriesType.Time;
			return SeriesType.Numeric;
		}

		private static double GetTypeConverter(IEnumerable<SensorData> sensorData, IEnumerable<PropertyInfo> propertyInfos, Type converterType)
		{
			var propInfosField = propertyInfos.Where(pi => pi.IsAttributeDefined<TypeConverterAttribute>(true))
				.Where(pi => pi.GetCustomAttribute<TypeConverterAttribute>().ConverterTypeName.Equals(converterType.AssemblyQualifiedName))
				.ToList();

			if (propInfosField.IsEmpty())
				return 0;

			return propInfosField.AsParallel().Max(pi => Convert.ToDouble(sensorData.Where(d => pi.DeclaringType.IsInstanceOfType(d)).Max(d => pi.GetValue(d)), CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Builds the value for one point: the display number parsed from the formatted text, the
		/// raw value as a double, and a unit qualifier. A missing property or a null value gives
		/// ComplexValue.Empty.
		/// </summary>
		private static ComplexValue GetData(SensorData data, PropertyInfo propertyInfo, ByteUnit byteUnit, TimeUnit timeUnit)
		{
			if (propertyInfo == null)
				return ComplexValue.Empty;

			var value = propertyInfo.GetValue(data);
			if (value == null)
				return ComplexValue.Empty;

			var numericValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			Enum qualifier = null;

			FormattedObject obj = null;
			var typeConverter = _TypeConvertersDictionary.GetOrAdd(propertyInfo, i => i.GetCustomAttribute<TypeConverterAttribute>());
			if (typeConverter != null)
			{
				// Sizes are formatted in the chosen byte unit, and that unit becomes the
				// qualifier, so all size points share one unit.
				if (typeConverter.ConverterTypeName.Equals(typeof(ByteUnitConverter).AssemblyQualifiedName))
				{
					obj = UnitFormatter.FormatByte(Convert.ToInt64(value, CultureInfo.InvariantCulture), byteUnit);
					qualifier = byteUnit;
				}
				else if (typeConverter.ConverterTypeName.Equals(typeof(TimeUnitConverter).AssemblyQualifiedName) || typeConverter.ConverterTypeName.Equals(typeof(FormattedPingTimeTypeConverter).AssemblyQualifiedName))
				{
					qualifier = timeUnit;
					obj = UnitFormatter.FormatTime(Convert.ToInt64(value, CultureInfo.InvariantCulture), timeUnit);
				}
				else
				{
					// Percentage and temperature set a fixed qualifier but are still formatted by
					// their own converter. Any other converter has no qualifier.
					if (typeConverter.ConverterTypeName.Equals(typeof(TypeConverterPercentage).AssemblyQualifiedName))
					{
						qualifier = PercentUnit.Percent;
					}
					else if (typeConverter.ConverterTypeName.Equals(typeof(FormattedTemperatureTypeConverter).AssemblyQualifiedName))
					{
						qualifier = TemperatureUnit.Celsius;
					}

					// The converter is instantiated from the attribute's type name once, then
					// reused from the static cache.
					var converter = _TypeConverters.GetOrAdd(typeConverter.ConverterTypeName, t => Activator.CreateInstance(Type.GetType(t)) as BaseFormattedTypeConverter);
					obj = converter.FormatObject(value);
				}
			}
			else
			{
				// Without a converter, the raw value's text is used. When the property is declared
				// on another type than the reading's runtime type, the property of the same name
				// on the runtime type is read instead, and if that type has none, obj stays null.
				if (propertyInfo.DeclaringType == data.GetType())
				{
					obj = new FormattedObject(value.ToString(), null);
				}
				else
				{
					var propInfo = data.GetType().GetProperty(propertyInfo.Name);
					if (propInfo != null)
						obj = new FormattedObject(propInfo.GetValue(data, null).ToString(), null);
				}
			}

			// The formatted text is parsed with the current culture. Null or unparsable text gives
			// ComplexValue.Empty, so that point carries no value.
			if (!double.TryParse(obj != null ? obj.Value : string.Empty, NumberStyles.Number, CultureInfo.CurrentCulture, out var result))
				return ComplexValue.Empty;

			return new ComplexValue(result, numericValue, qualifier);
		}

		/// <summary>
		///     Retrieve the persisted chart layout or create a new one.
		/// </summary>
		/// <returns>The loaded or generated chart layout.</returns>
		private ChartLayout GetOrCreateChartLayout()
		{
			if (_ChartLayout != null)
				return _ChartLayout;

			// The result stays cached until Clear. Only InvalidOperationException from loading is
			// caught, which falls back to an empty layout; other exceptions propagate to the
			// caller.
			try
			{
				if (File.Exists(LayoutPath))
					_ChartLayout = ChartLayout.Deserialize(LayoutPath);
				else
					_ChartLayout = new ChartLayout();
			}
			catch (InvalidOperationException ex)
			{
				_Logger.WarnFormat("Could not load configuration for sensor {0}. Will create new one.", ex, Title);
				_ChartLayout = new ChartLayout();
			}

			return _ChartLayout;
		}

		/// <summary>
		/// The X-axis flags form a chain Time → Size → Percentage → Temperature → Numeric. A pane
		/// shows the axis when the pane before it in the chain showed the axis but is itself not
		/// available, hidden or minimized, and a maximized pane always shows it. For example, with
		/// Time NotAvailable and Size Normal, only the size pane shows the X axis unless a later
		/// pane is maximized. The time pane has no flag here.
		/// </summary>
		private void UpdateAxisVisibility()
		{
			IsXAxisVisibleInSizePane = TimePaneState == PaneState.NotAvailable || TimePaneState == PaneState.Hidden || TimePaneState == PaneState.Minimized || SizePaneState == PaneState.Maximized;

			IsXAxisVisibleInPercentagePane = (IsXAxisVisibleInSizePane && (SizePaneState == PaneState.NotAvailable || SizePaneState == PaneState.Hidden || SizePaneState == PaneState.Minimized))
			                                 || PercentagePaneState == PaneState.Maximized;

			IsXAxisVisibleInTemperaturePane = (IsXAxisVisibleInPercentagePane && (PercentagePaneState == PaneState.NotAvailable || PercentagePaneState == PaneState.Hidden || PercentagePaneState == PaneState.Minimized))
			                                  || TemperaturePaneState == PaneState.Maximized;

			IsXAxisVisibleInNumericPane = (IsXAxisVisibleInTemperaturePane && (TemperaturePaneState == PaneState.NotAvailable || TemperaturePaneState == PaneState.Hidden || TemperaturePaneState == PaneState.Minimized))
			                              || NumericPaneState == PaneState.Maximized;
		}

		private async void _GuiSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var guiSettings = (GuiSettings)sender;
			// Only SizeUnit or TimeUnit changes matter, since those are the only settings
			// CreateChartData reads.
			if (!guiSettings.GetPropertyName(x => x.SizeUnit).Equals(e.PropertyName) && !guiSettings.GetPropertyName(x => x.TimeUnit)
				                                                                            .Equals(e.PropertyName))
				return;

			await CreateChartAsync();
		}

		private async Task CreateChartAsync()
		{
			// Nothing is rebuilt while no chart data is shown.
			if (ChartData == null || ChartData.IsEmpty())
				return;

			IsLoading = true;
			// The points are rebuilt off the calling thread from the stored readings, and the
			// result is assigned after the await.
			var chartData = await Task.Run(() => CreateChartData(_SensorData));
			ChartData = chartData;
			IsLoading = false;
		}

		private void si_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Groups the current series by type, so each pane's state can be judged from the
			// visibility of its own series.
			var adict = _SeriesInfo.GroupBy(si => si.Type).ToDictionary(si => si.Key);

			// A type with no series keeps its state. If all its series are hidden, the pane
			// becomes Hidden. If at least one is visible, Hidden turns back to Normal and other
			// states (Normal, Minimized, Maximized) are kept. For example, hiding both size series
			// makes the size pane Hidden, and showing one again makes it Normal.
			Func<SeriesType, PaneState, PaneState> getNewSeriesState = (t, s) =>
				                                                           {
					                                                           if (!adict.ContainsKey(t))
						                                                           return s;
					                                                           if (adict[t].All(si => !si.IsVisible))
						                                                           return PaneState.Hidden;
					                                                           return s == PaneState.Hidden ? PaneState.Normal : s;
				                                                           };
			// Each assignment that changes a state also recomputes the X-axis placement through
			// the setter.
			TimePaneState = getNewSeriesState(SeriesType.Time, TimePaneState);
			NumericPaneState = getNewSeriesState(SeriesType.Numeric, NumericPaneState);
			SizePaneState = getNewSeriesState(SeriesType.Size, SizePaneState);
			PercentagePaneState = getNewSeriesState(SeriesType.Percentage, PercentagePaneState);
			TemperaturePaneState = getNewSeriesState(SeriesType.Temperature, TemperaturePaneState);
		}

		#endregion Methods
	}
}
