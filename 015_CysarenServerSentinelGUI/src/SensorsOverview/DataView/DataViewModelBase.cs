using System;
using System.Collections.Generic;
using System.IO;
using Cysaren.ServerSentinel.Sensors;
using Jam.Observables;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	/// <summary>
	/// Base of the chart and table views of a sensor's data: holds the shown sensor, its title and interval,
	/// the loading and data flags, and the path of the layout file that each view keeps per sensor.
	/// </summary>
	public abstract class DataViewModelBase : ObservableObject
	{
		#region Fields

		private readonly string _LayoutSuffix;

		private Guid _SensorGuid = Guid.Empty;

		private string _Title;

		private string _Interval;

		private bool _IsLoading;

		private bool _IsDataAvailable;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Creates a view whose layout file is named "&lt;sensor guid&gt;_grid.xml".
		/// </summary>
		protected DataViewModelBase()
			: this("_grid")
		{
		}

		/// <summary>
		/// Creates a view whose layout file is named "&lt;sensor guid&gt;&lt;pLayoutSuffix&gt;.xml".
		/// </summary>
		protected DataViewModelBase(string pLayoutSuffix)
		{
			_LayoutSuffix = pLayoutSuffix;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The name of the shown sensor.
		/// </summary>
		public string Title
		{
			get { return _Title; }
			private set
			{
				if (Equals(_Title, value))
					return;
				_Title = value;
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// The shown time range as text.
		/// </summary>
		public string Interval
		{
			get { return _Interval; }
			private set
			{
				if (Equals(_Interval, value))
					return;
				_Interval = value;
				OnPropertyChanged(() => Interval);
			}
		}

		/// <summary>
		/// True while data is being loaded.
		/// </summary>
		public bool IsLoading
		{
			get { return _IsLoading; }
			set
			{
				if (_IsLoading == value)
					return;
				_IsLoading = value;
				OnPropertyChanged(() => IsLoading);
			}
		}

		/// <summary>
		/// True while data of a sensor is shown.
		/// </summary>
		public bool IsDataAvailable
		{
			get { return _IsDataAvailable; }
			protected set
			{
				if (_IsDataAvailable == value)
					return;
				_IsDataAvailable = value;
				OnPropertyChanged(() => IsDataAvailable);
			}
		}

		/// <summary>
		/// The layout file of the shown sensor, or null while no sensor is shown.
		/// </summary>
		protected string LayoutPath
		{
			get
			{
				if (_SensorGuid == Guid.Empty)
					return null;
				return Path.Combine(ApplicationSettings.ApplicationDataConfigurationPath, _SensorGuid + _LayoutSuffix + ".xml");
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Shows the data of a sensor. Switching to another sensor first clears the view, so the layout of the
		/// previous one is saved under its own path.
		/// </summary>
		public void Update(string pTitle, string pInterval, Guid pSensorGuid, ICollection<SensorData> pData)
		{
			if (_SensorGuid != pSensorGuid)
				Clear();

			_SensorGuid = pSensorGuid;
			Title = pTitle;
			Interval = pInterval;
			IsDataAvailable = pData != null && pData.Count > 0;
			UpdateInternal(pData);
		}

		/// <summary>
		/// Empties the view; overrides save their layout before calling this.
		/// </summary>
		public virtual void Clear()
		{
			IsDataAvailable = false;
			Title = null;
			Interval = null;
			_SensorGuid = Guid.Empty;
		}

		/// <summary>
		/// Fills the view with the given data.
		/// </summary>
		protected abstract void UpdateInternal(ICollection<SensorData> pData);

		#endregion Methods
	}
}
