namespace Cysaren.ServerSentinel
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Xml.Linq;

	using Jam.Diagnostics.Logging;
	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.Cleware;
	using Cysaren.ServerSentinel.Device;

	using NHibernate.Id;

	/// <summary>
	/// Updates an older Xml configuration file to include e.g. new entity or property definitions.
	/// </summary>
	internal class USBLibraryXmlConfigurationUpdater : IXmlConfigurationUpdater
	{
		/// <summary>
		/// Gets a new updated stream if the version matched entries that should be modified so the old configuration file can be completely replaced by the new file.
		/// </summary>
		/// <param name="pInputStream">
		/// The old stream of the older version of the xml configuration file.
		/// </param>
		/// <param name="pVersion">Version of the configuration file stream given as first parameter.</param>
		/// <returns>A stream where the configuration xml file has been updated and the stream position is 0.</returns>
		/// <remarks>
		/// The configuration file stream from an older version is located in an embedded resource in the assembly of the current Sentinel version installed.
		/// </remarks>
		public Stream PerformUpdates(Stream pInputStream, Version pVersion)
		{
			var stream = pInputStream;

			// Only a file of exactly version 4.1 is changed; any other version is returned
			// untouched as the same stream.
			if (pVersion == new Version(4, 1))
			{
				_log.Info("Applying USB library database changes for version 4.1.");

				// Add missing Cleware devices and update circuits
				stream = AddMissingClewareDevicesAndCircuits(stream, "Sensors", "Sensor", "ContactSensor");
				// Humidity, temperature and signal light entries pass a fixed device type and
				// name, so no hardware lookup is needed for them.
				stream = AddMissingClewareDevicesAndCircuits(
					stream,
					"Sensors",
					"Sensor",
					"HumiditySensor",
					"ClewareHumidityDevice",
					typeof(ClewareHumidityDevice).GetDisplayName());
				stream = AddMissingClewareDevicesAndCircuits(
					stream,
					"Sensors",
					"Sensor",
					"TemperatureSensor",
					"ClewareTemperatureDevice",
					typeof(ClewareTemperatureDevice).GetDisplayName());
				stream = AddMissingClewareDevicesAndCircuits(
					stream,
					"Actions",
					"Action",
					"ActionSignalLight",
					"ClewareSignalLightDevice",
					typeof(ClewareSignalLightDevice).GetDisplayName());
				// Contact sensors and switchable sockets pass no device type, so each serial
				// number must be found on the attached USB hardware to learn its kind.
				stream = AddMissingClewareDevicesAndCircuits(
					stream,
					"Actions",
					"Action",
					"ActionSwitchableSocket");
			}

			return stream;
		}

		/// <summary>
		/// Adds the missing cleware devices and for existsing also adds the missing cleware circuits.
		/// </summary>
		/// <param name="pStream">The stream with the configuration version file.</param>
		/// <param name="pSensorActionListName">
		/// The name of the list of sensors or actions
		/// e.g. Sensors or Actions.
		/// </param>
		/// <param name="pSensorActionName">
		/// The name of the sensor or action
		/// e.g. Sensor or Action.
		/// </param>
		/// <param name="pXsiType">The type attribute.</param>
		/// <param name="pName">The xsi type of the Cleware device e.g. ClewareSignalLightDevice.</param>
		/// <param name="pDefinedIn">The name written for the Cleware device.</param>
		/// <returns>Returns a stream of the updated configuration file.</returns>
		private static Stream AddMissingClewareDevicesAndCircuits(Stream pStream, string pSensorActionListName, string pSensorActionName, string pXsiType, string pName = null, string pDefinedIn = null)
		{
			// Each call reads the whole stream and returns a new one, so the calls above must be
			// chained in order.
			var xmlDoc = XDocument.Load(pStream);
			XElement devicesElement;
			if (xmlDoc.Root.Element("Devices") != null)
			{
				// Devices element exists.
				devicesElement = xmlDoc.Root.Element("Devices");
			}
			else
			{
				// Create a Devices element.
				devicesElement = new XElement("Devices");
				xmlDoc.Root.Add(devicesElement);
			}

			var xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
			var sensorsActionsElement = xmlDoc.Root.Element(pSensorActionListName);
			// A missing list yields null here and the file is saved back without changes except
			// possibly an added empty Devices element.
			var xElements = sensorsActionsElement == null ? null : sensorsActionsElement.Elements(pSensorActionName).Where(sa => (string)sa.Attribute(xsi + "type") == pXsiType);
			if (xElements != null)
			{
				// Entries sharing a serial number form one group, so one device is created per
				// serial and all of its entries point to it.
				foreach (var xElementGroup in xElements.GroupBy(sa => (long?)sa.Element("SerialNumber")))
				{
					// Entries with no serial number have nothing to link to and are left as they
					// are.
					if (xElementGroup.Key == null)
					{
						continue;
					}

					string name = pName;
					string definedIn = pDefinedIn;
					if (name == null)
					{
						// SingleOrDefault throws if two attached devices report the same serial
						// number.
						var cleware = ClewareApi.Instance.GetDevices<ClewareDevice>().SingleOrDefault(d => d.SerialNumber == xElementGroup.Key.Value);
						if (cleware == null)
						{
							// When the device is not plugged in, its entries keep their
							// SerialNumber element and get no Device link.
							_log.WarnFormat("Could not create device object for Cleware device with serial number '{0}'", xElementGroup.Key);
							continue;
						}

						// The indexer throws for a Cleware type not listed in the static maps.
						name = _xsiTypes[cleware.GetType()];
						definedIn = _definedIns[cleware.GetType()];
					}

					// Create the new ClewareDevice.
					var guid = new GuidCombGenerator().Generate(null, null);
					var newDeviceElement = new XElement("Device");
					newDeviceElement.Add(new XAttribute(xsi + "type", name));
					newDeviceElement.Add(new XElement("Name", definedIn));
					newDeviceElement.Add(new XElement("Guid", guid));
					newDeviceElement.Add(new XElement("SerialNumber", xElementGroup.Key));
					devicesElement.Add(newDeviceElement);

					// Also create all the Circuits that uses it and make them also uses the new Device.
					foreach (var circuit in xElementGroup)
					{
						var serialLong = circuit.Element("SerialNumber");
						if (serialLong != null)
						{
							// The serial number now lives only on the device element, so it is
							// removed from each entry.
							serialLong.Remove();
						}

						circuit.Add(new XElement("Device", guid));
					}
				}
			}

			var memoryStream = new MemoryStream();
			try
			{
				xmlDoc.Save(memoryStream);
				// Callers expect the returned stream to be read from the start.
				memoryStream.Position = 0;
			}
			catch
			{
				// The stream is only disposed on failure; on success the caller owns it.
				memoryStream.Dispose();
				throw;
			}

			return memoryStream;
		}

		/// <summary>
		/// Log instance.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger<USBLibraryXmlConfigurationUpdater>();

		/// <summary>
		/// The map from Cleware device types to xsi types.
		/// </summary>
		private static readonly System.Collections.Generic.IDictionary<Type, string> _xsiTypes;

		/// <summary>
		/// The map from Cleware device types to the device names.
		/// </summary>
		private static readonly System.Collections.Generic.IDictionary<Type, string> _definedIns;

		/// <summary>
		/// Initializes static members of the <see cref="USBLibraryXmlConfigurationUpdater"/> class.
		/// </summary>
		static USBLibraryXmlConfigurationUpdater()
		{
			// Keys are the hardware classes returned by the USB API; values are the xsi type names
			// written into the configuration file.
			var xsiTypes = new System.Collections.Generic.Dictionary<Type, string>();
			xsiTypes.Add(typeof(ContactDevice), "ClewareContactDevice");
			xsiTypes.Add(typeof(IO16Device), "ClewareIO16Device");
			xsiTypes.Add(typeof(SwitchDevice), "ClewareSwitchDevice");
			xsiTypes.Add(typeof(MultiSwitchDevice), "ClewareMultiSwitchDevice");
			_xsiTypes = xsiTypes;

			// Must hold the same keys as the map above, since both are looked up with the same
			// type.
			var definedIns = new System.Collections.Generic.Dictionary<Type, string>();
			definedIns.Add(typeof(ContactDevice), typeof(ClewareContactDevice).GetDisplayName());
			definedIns.Add(typeof(IO16Device), typeof(ClewareIO16Device).GetDisplayName());
			definedIns.Add(typeof(SwitchDevice), typeof(ClewareSwitchDevice).GetDisplayName());
			definedIns.Add(typeof(MultiSwitchDevice), typeof(ClewareMultiSwitchDevice).GetDisplayName());
			_definedIns = definedIns;
		}
	}
}
