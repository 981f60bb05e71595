/*
 * Watches a directory with a FileSystemWatcher and reports the create, delete, rename and change
 * events whose paths pass the filter patterns as sensor data. LifetimeInitialize validates the
 * settings, points the watcher at Path and attaches one shared handler for each enabled trigger,
 * and LifetimeDestruct detaches those handlers and stops event raising. Event data and watcher
 * failures both go through ProcessSensorData, which is synchronized on the instance. After a
 * watcher error, a one-shot timer calls BeginWatch to rebuild the watcher, retrying until
 * initialization succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using Cysaren;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SensorControls;
using Cysaren.ServerSentinel.Text.PatternMatching;
using NHibernate.Mapping.Attributes;
using Timer = System.Threading.Timer;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Checks a directory for changes in file or folder creation, name changes or deletions.
	/// </summary>
	[DataContract]
	[JoinedSubclass(ExtendsType = typeof(Sensor))]
	[Key(1, Column = "Sensor_Id")]
	[SensorEditor(typeof(EditFileSystemSensor))]
	[SentinelObject(TestButtonEnabled = true, HelpUrl = "Sensors_FileSystemSensor.html")]
	[TypeCategory(SensorCategory.Harddisk)]
	public class FileSystemSensor : Sensor, IEventbasedSensor, IDisposable
	{
		#region class Members
		private static readonly ILog mLogger = LogManager.GetLogger(typeof(FileSystemSensor));

		/// <summary>
		/// Patterns a changed path has to match to be reported.
		/// </summary>
		[DataMember]
		private readonly ICollection<PatternBase> m_FilterPatterns = new HashSet<PatternBase>();

		/// <summary>
		/// Filled only by the SettingsInvalid getter, so SettingsHints stays empty until
		/// SettingsInvalid has been read.
		/// </summary>
		private string[] _settingsHints = new string[0];

		private bool disposed;
		/// <summary>
		/// Counts consecutive failed restarts and picks the retry delay; it is reset to zero on a
		/// new watcher error and on a successful restart.
		/// </summary>
		private long eventCounter;
		private FileSystemWatcher watcher;
		/// <summary>
		/// One-shot retry timer, created in OnWatcherError and disposed once a restart succeeds.
		/// </summary>
		private Timer reportWinder;
		private string path;
		private NotifyFilters notifyFilters;
		private bool triggerOnCreate;
		private bool triggerOnDelete;
		private bool triggerOnRename;
		private bool triggerOnChange;
		private bool includeSubdirectories;
		/// <summary>
		/// True only between a successful LifetimeInitialize and the next LifetimeDestruct;
		/// BeginWatch and OnWatcherError check it.
		/// </summary>
		private bool isListening;
		#endregion

		public override LifetimeOperation LifetimeOperation
		{
			get { return LifetimeOperation.EventCollector; }
		}

		[Property]
		[DataMember]
		public virtual bool TriggerOnCreate
		{
			get { return triggerOnCreate; }
			set { triggerOnCreate = value; }
		}

		[Property]
		[DataMember]
		public virtual bool TriggerOnDelete
		{
			get { return triggerOnDelete; }
			set { triggerOnDelete = value; }
		}

		[Property]
		[DataMember]
		public virtual bool TriggerOnRename
		{
			get { return triggerOnRename; }
			set { triggerOnRename = value; }
		}

		[Property]
		[DataMember]
		public virtual bool TriggerOnChange
		{
			get { return triggerOnChange; }
			set { triggerOnChange = value; }
		}

		[Property]
		[DataMember]
		public virtual NotifyFilters NotifyFilters
		{
			get { return notifyFilters; }
			set { notifyFilters = value; }
		}

		[Property]
		[DataMember]
		public virtual bool IncludeSubdirectories
		{
			get { return includeSubdirectories; }
			set { includeSubdirectories = value; }
		}

		[Property]
		[DataMember]
		public virtual string Path
		{
			get { return path; }
			// A null or empty value is ignored and the previous path is kept; a 1023-character
			// path is accepted and a 1024-character one throws.
			set
			{
				if (value.IsNullOrEmpty())
					return;

				if (value.Length >= 1024)
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The path must be shorter than {0} characters.", 1024), "value");

				path = value;
			}
		}

		[Set(Lazy = CollectionLazy.Extra, Table = "FileSystemSensor_FilterPatterns", Access = "nosetter.pascalcase-m-underscore", Fetch = CollectionFetchMode.Subselect)]
		[Key(1)]
		[Element(2, TypeType = typeof(PatternUserType))]
		[Column(3, Name = "Pattern")]
		[Column(4, Name = "Type")]
		[Column(5, Name = "Active")]
		[Column(6, Name = "Discriminator")]
		[XmlIgnore]
		public virtual ICollection<PatternBase> FilterPatterns
		{
			get { return m_FilterPatterns; }
		}

		/// <summary>
		/// Gives XML serialization a settable array form of the getter-only FilterPatterns; the
		/// getter returns a new array, and the setter replaces all patterns but ignores null.
		/// </summary>
		[XmlArray(ElementName = "FilterPatterns")]
		public virtual PatternBase[] FilterPatternsDoNotUse
		{
			get { return m_FilterPatterns.ToArray(); }
			set
			{
				if (value == null)
					return;

				m_FilterPatterns.Clear();
				foreach (var pattern in value)
					m_FilterPatterns.Add(pattern);
			}
		}

		public virtual bool IsListening
		{
			get { return isListening; }
			set { isListening = value; }
		}

		public override SettingsStatus SettingsInvalid
		{
			// Reading this property has side effects: it rebuilds the hint list and may rewrite
			// Path.
			get
			{
				List<string> hints = base.SettingsHints.ToList();
				SettingsStatus status = SettingsStatus.Valid;

				if (Path == null)
				{
					hints.Add(FileSystemSensorResources.PathInvalid);
					status = SettingsStatus.Invalid;
				}
				else if ((!System.IO.Path.IsPathRooted(Path) | Path.StartsWith(@"\", StringComparison.OrdinalIgnoreCase)) & !Path.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
				{
					// Reached for relative paths and paths starting with a single backslash that
					// are not UNC paths, so "logs" and "\logs" fail while "C:\logs" and
					// "\\srv\share" pass.
					hints.Add(FileSystemSensorResources.PathNotRooted);
					status = SettingsStatus.Invalid;
				}
				else if (Path.StartsWith(@"\\?\", StringComparison.OrdinalIgnoreCase))
				{
					// Paths with the \\?\ prefix pass the UNC check above, so they are rejected
					// here.
					hints.Add(FileSystemSensorResources.PathInvalid);
					status = SettingsStatus.Invalid;
				}
				else if (!Path.StartsWith(@"\", StringComparison.OrdinalIgnoreCase) && Directory.GetDirectoryRoot(Path).Contains(Path))
				{
					// A bare drive such as "C:" is contained in its root "C:\", so Path becomes
					// "C:\"; ordinary directories are left unchanged.
					Path = Directory.GetDirectoryRoot(Path);
				}

				// With no trigger enabled, the watcher would have no handler to raise.
				if (!(TriggerOnChange | TriggerOnCreate | TriggerOnDelete | TriggerOnRename))
				{
					status = SettingsStatus.Invalid;
					hints.Add(FileSystemSensorResources.NoTriggerSelected);
				}

				if (NotifyFilters == 0)
				{
					status = SettingsStatus.Invalid;
					hints.Add(FileSystemSensorResources.NoNotifyFilterSelected);
				}

				_settingsHints = hints.ToArray();
				return status;
			}
		}

		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get { return _settingsHints; }
		}

		public override SensorData CreateSensorData()
		{
			return new FileSystemSensorData();
		}

		public virtual void ClearRegexFilter()
		{
			m_FilterPatterns.Clear();
		}

		/// <summary>
		/// Handles how to monitor file or folder changes on the specified sensors path.
		/// </summary>
		public override bool LifetimeInitialize()
		{
			if (!base.LifetimeInitialize())
				return false;

			// Validation runs before watcher.Path is set because it can also normalize Path.
			if (SettingsInvalid != SettingsStatus.Valid)
				return false;

			try
			{
				// The watcher is reused across restarts, and BeginWatch calls LifetimeDestruct
				// first so that handlers are not attached twice.
				if (watcher == null)
					watcher = new FileSystemWatcher();

				watcher.Path = Path;
				watcher.NotifyFilter = NotifyFilters;
				watcher.IncludeSubdirectories = IncludeSubdirectories;

				if (TriggerOnCreate)
					watcher.Created += OnFileSystemEvent;
				if (TriggerOnDelete)
					watcher.Deleted += OnFileSystemEvent;
				if (TriggerOnRename)
					watcher.Renamed += OnFileSystemEvent;
				if (TriggerOnChange)
					watcher.Changed += OnFileSystemEvent;

				// Error is attached whatever triggers are set, so every failure reaches the
				// restart logic.
				watcher.Error += OnWatcherError;
				watcher.EnableRaisingEvents = true;
				IsListening = true;
				return true;
			}
			catch (FileNotFoundException ex)
			{
				// A missing directory or a bad argument is logged and reported as ERROR sensor
				// data instead of being thrown, and IsListening stays false.
				mLogger.InfoFormat(FileSystemSensorResources.WatcherInitializationFailed, ex.Message);
				var sensorData = CreateSensorData();
				sensorData.Exception = ex;
				sensorData.StatusFlag = SensorStatus.ERROR;
				ProcessSensorData(sensorData);
				return false;
			}
			catch (ArgumentException ex)
			{
				mLogger.InfoFormat(FileSystemSensorResources.WatcherInitializationFailed, ex.Message);
				var sensorData = CreateSensorData();
				sensorData.Exception = ex;
				sensorData.StatusFlag = SensorStatus.ERROR;
				ProcessSensorData(sensorData);
				return false;
			}
		}

		public override void LifetimeDestruct()
		{
			base.LifetimeDestruct();

			if (watcher == null)
				return;

			// Handlers are removed according to the current trigger flags, so these flags must
			// match the ones used in LifetimeInitialize.
			if (TriggerOnCreate)
				watcher.Created -= OnFileSystemEvent;
			if (TriggerOnDelete)
				watcher.Deleted -= OnFileSystemEvent;
			if (TriggerOnRename)
				watcher.Renamed -= OnFileSystemEvent;
			if (TriggerOnChange)
				watcher.Changed -= OnFileSystemEvent;

			watcher.EnableRaisingEvents = false;
			IsListening = false;
			watcher.Error -= OnWatcherError;
		}

		/// <summary>
		/// The instance lock makes watcher threads, the timer callback and initialization pass data
		/// to SubExecute one at a time, each marked with this sensor as origin.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void ProcessSensorData(SensorData pSensorData)
		{
			pSensorData.DataOrigin = this;
			SubExecute(pSensorData, true, false, true);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool pDisposing)
		{
			// Repeated calls do nothing, and the watcher and timer are released only on the
			// Dispose() path.
			if (disposed)
				return;

			if (pDisposing)
			{
				if (watcher != null)
					watcher.Dispose();
				if (reportWinder != null)
					reportWinder.Dispose();
			}

			disposed = true;
		}

		#region dtor and Helper methods
		/// <summary>
		/// Rebuilds the watcher only when it is not listening; on success it drops the retry timer
		/// and counter, and on failure it reschedules.
		/// </summary>
		private void BeginWatch()
		{
			if (IsListening)
				return;

			LifetimeDestruct();
			if (LifetimeInitialize())
			{
				eventCounter = 0;
				if (reportWinder != null) reportWinder.Dispose();
				reportWinder = null;
				return;
			}

			ReleaseReportingEvents();
		}

		private void ReleaseReportingEvents()
		{
			// The counter is incremented before it is compared: after a watcher error, the first
			// nine failed restarts each wait 30 seconds, and the tenth and later ones wait 300
			// seconds.
			++eventCounter;
			if (eventCounter < 10)
				reportWinder.Change(30000, Timeout.Infinite);
			else
				reportWinder.Change(300000, Timeout.Infinite);
		}

		private void OnWatcherError(object sender, ErrorEventArgs e)
		{
			// Errors that arrive after listening has stopped are ignored, so one failure triggers
			// only one restart cycle.
			if (!IsListening)
				return;

			LifetimeDestruct();
			ResetSensorData();
			// The exception is reported on the sensor's own freshly reset SensorData, not on a new
			// instance.
			var sensorData = (FileSystemSensorData)SensorData;
			sensorData.Exception = e.GetException();
			sensorData.StatusFlag = SensorStatus.ERROR;
			ProcessSensorData(sensorData);

			if (reportWinder != null) reportWinder.Dispose();
			eventCounter = 0;
			// A new one-shot timer is started each time, firing once after 30 seconds;
			// BeginWatch's ReleaseReportingEvents reschedules it on failure.
			reportWinder = new Timer(OnReportWinderElapsed, null, 30000, Timeout.Infinite);
		}

		private void OnFileSystemEvent(object sender, FileSystemEventArgs e)
		{
			// Paths rejected by the filter patterns are dropped before any sensor data is created.
			if (!m_FilterPatterns.IsMatch(e.FullPath))
				return;

			// For renames, e.FullPath is the new name, so only the new path is reported.
			var sensorData = new FileSystemSensorData { Event = e.ChangeType, Path = e.FullPath };
			ProcessSensorData(sensorData);
		}

		private void OnReportWinderElapsed(object state)
		{
			// Runs on a thread-pool thread, while watcher events may still be processed elsewhere
			// under the ProcessSensorData lock.
			BeginWatch();
		}
		#endregion
	}
}
