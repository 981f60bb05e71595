namespace Cysaren.ServerSentinel
{
	using System;
	using System.Data;
	using System.Linq;

	using Jam.Diagnostics.Logging;
	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.Cleware;
	using Cysaren.ServerSentinel.Device;
	using Cysaren.ServerSentinel.Persistence;

	using NHibernate;

	/// <summary>
	/// Updates an older database of the USB library: the database counterpart of
	/// <see cref="USBLibraryXmlConfigurationUpdater"/>.
	/// </summary>
	public class USBLibraryDatabaseUpdater : IDatabaseUpdater
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="USBLibraryDatabaseUpdater"/> class.
		/// </summary>
		/// <param name="pPersistenceProvider">The persistence provider of the database to update.</param>
		public USBLibraryDatabaseUpdater(PersistenceProvider pPersistenceProvider)
		{
			_persistenceProvider = pPersistenceProvider;
		}

		/// <summary>
		/// Applies the step for the version the stored database is at.
		/// </summary>
		/// <param name="pVersion">The version of the stored database.</param>
		public void PerformUpdates(Version pVersion)
		{
			if (pVersion == new Version(4, 1))
			{
				_log.Info("Applying USB library database changes for version 4.1.");

				// Up to 4.1 sensors and actions kept the serial number of their Cleware device
				// themselves; now they refer to a Cleware device, one per serial number.
				AddMissingClewareDevices("HumiditySensor", "Sensor_Id", typeof(ClewareHumidityDevice));
				AddMissingClewareDevices("TemperatureSensor", "Sensor_Id", typeof(ClewareTemperatureDevice));
				AddMissingClewareDevices("ActionSignalLight", "Action_Id", typeof(ClewareSignalLightDevice));
				// Contact sensors and switchable sockets name no device type, so the kind of each
				// serial number is learned from the attached USB hardware.
				AddMissingClewareDevices("ContactSensor", "Sensor_Id", null);
				AddMissingClewareDevices("ActionSwitchableSocket", "Action_Id", null);
			}
		}

		/// <summary>
		/// Creates a Cleware device for each serial number stored in the table and points the rows
		/// with that serial number at it; the serial number column is emptied afterwards.
		/// </summary>
		/// <param name="pTable">The table of the sensor or action type.</param>
		/// <param name="pIdColumn">The key column of the table.</param>
		/// <param name="pDeviceType">The device type, or null to look the serial number up on the USB bus.</param>
		private void AddMissingClewareDevices(string pTable, string pIdColumn, Type pDeviceType)
		{
			using (var session = _persistenceProvider.SessionFactory.OpenStatelessSession())
			{
				using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					if (!session.ExistTable(pTable) || !session.ExistColumns(pTable, "SerialNumber", "Device"))
					{
						_log.InfoFormat("Skipping Cleware devices of {0}: nothing to move.", pTable);
						return;
					}

					var serialNumbers = session
						.CreateSQLQuery("SELECT DISTINCT SerialNumber FROM " + pTable + " WHERE SerialNumber IS NOT NULL AND Device IS NULL")
						.AddScalar("SerialNumber", NHibernateUtil.Int64)
						.List<long>()
						.ToList();

					foreach (var serialNumber in serialNumbers)
					{
						var deviceType = pDeviceType;
						if (deviceType == null)
						{
							var cleware = ClewareApi.Instance.GetDevices<ClewareDevice>().SingleOrDefault(d => d.SerialNumber == serialNumber);
							if (cleware == null || !_deviceTypes.ContainsKey(cleware.GetType()))
							{
								// As in the Xml update, rows of a device that is not plugged in
								// keep their serial number and get no device.
								_log.WarnFormat("Could not create device object for Cleware device with serial number '{0}'", serialNumber);
								continue;
							}

							deviceType = _deviceTypes[cleware.GetType()];
						}

						var guid = Guid.NewGuid();
						session
							.CreateSQLQuery("INSERT INTO ClewareDevice (Version, Guid, Name, DeviceType, SerialNumber) VALUES (1, :guid, :name, :type, :serial)")
							.SetParameter("guid", guid)
							.SetParameter("name", deviceType.GetDisplayName() ?? deviceType.Name)
							.SetParameter("type", deviceType.Name)
							.SetParameter("serial", serialNumber)
							.ExecuteUpdate();
						var deviceId = session
							.CreateSQLQuery("SELECT Id FROM ClewareDevice WHERE Guid = :guid")
							.AddScalar("Id", NHibernateUtil.Int64)
							.SetParameter("guid", guid)
							.UniqueResult<long>();

						session
							.CreateSQLQuery("UPDATE " + pTable + " SET Device = :device, SerialNumber = NULL WHERE SerialNumber = :serial")
							.SetParameter("device", deviceId)
							.SetParameter("serial", serialNumber)
							.ExecuteUpdate();
						_log.DebugFormat("Created Cleware device {0} (serial number {1}) for {2}.", deviceId, serialNumber, pTable);
					}

					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// Log instance.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(typeof(USBLibraryDatabaseUpdater));

		/// <summary>
		/// The map from the USB device types to the persistent Cleware device types.
		/// </summary>
		private static readonly System.Collections.Generic.IDictionary<Type, Type> _deviceTypes = new System.Collections.Generic.Dictionary<Type, Type>
		{
			{ typeof(ContactDevice), typeof(ClewareContactDevice) },
			{ typeof(IO16Device), typeof(ClewareIO16Device) },
			{ typeof(SwitchDevice), typeof(ClewareSwitchDevice) },
			{ typeof(MultiSwitchDevice), typeof(ClewareMultiSwitchDevice) },
		};

		/// <summary>
		/// The persistence provider of the database to update.
		/// </summary>
		private readonly PersistenceProvider _persistenceProvider;
	}
}
