/*
 * Upgrades an XML configuration stream one schema version at a time. PerformUpdates picks the
 * migrations by the stored version. Each migration loads the whole stream into an XDocument,
 * rewrites elements and returns a new MemoryStream rewound to position 0, and chained migrations
 * read the stream the previous one returned. For 4.1, the port, baud rate and credit of SMS
 * notification actions move into new GsmDevice entries that the actions reference by Guid. For
 * 4.2, WMI event log sensors get their pipe-separated log list as Log elements, and leading
 * backslashes are stripped from UncHost values.
 */
namespace Cysaren.ServerSentinel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Jam.Diagnostics.Logging;
    using Cysaren.ExtensionMethods;
    using Jam.Xml.Serialization;
    using Jam.Net;
    using Cysaren.ServerSentinel.GSM;
    using NHibernate.Id;

    /// <summary>
    /// Holds no state of its own beyond the static logger; every migration is a static method
    /// working only on the stream it is given.
    /// </summary>
    internal class ConfigurationUpdater : IXmlConfigurationUpdater
    {
        private static readonly ILog _Logger = LogManager.GetLogger<ConfigurationUpdater>();

        /// <summary>
        /// Versions are compared for exact equality, so a 4.1 input receives only the 4.2 migration
        /// in one call, and any other version returns the caller's stream untouched.
        /// </summary>
        public Stream PerformUpdates(Stream pInputStream, Version pVersion)
        {
            Stream inputStream = pInputStream;
            
            // Upgrade 4.1 => 4.2
            if (pVersion == new Version(4, 1))
            {
                _Logger.Info("Applying OS library configuration changes for version 4.1.");

                inputStream = MigrateTo4_2(inputStream);
            }
            // Upgrade 4.2 => 4.3
            if (pVersion == new Version(4, 2))
            {
                _Logger.Info("Applying OS library configuration changes for version 4.2.");

                inputStream = MigrateTo4_3_WmiSensors(inputStream);
                // The action migration reads whatever the sensor migration returned, which is
                // either a new MemoryStream or the original input rewound.
                inputStream = MigrateTo4_3_WmiActions(inputStream);
            }

            return inputStream;
        }

        private static Stream MigrateTo4_2(Stream pInputStream)
        {
            XDocument _ConfigXml = XDocument.Load(pInputStream);
            XNamespace _Xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

            XElement _Configuration = _ConfigXml.Element("Configuration");

            // Devices is created up front so the lookup further down finds a container for the new
            // devices; without a Configuration root the document is saved back unchanged.
            if (_Configuration != null && _Configuration.Element("Devices") == null)
                _Configuration.Add(new XElement("Devices"));

            // Get all action elements of type ActionNotificationSms
            var _Elements = _Configuration?.Element("Actions")?.Elements("Action")
                .Where(c => c.Attribute(_Xsi + "type")?.Value == "ActionNotificationSms");

            if (_Elements != null)
            {
                // Extract all sensors configured for sms notification and add them to a new device dictionary
                var _Grouping =
                    from e in _Elements
                    group e by new
                    {
                        ComPort = e.Element("ComPort"),
                        BaudRate = e.Element("BaudRate"),
                        Credit = e.Element("Credit"),
                    };

                XElement _Devices = _Configuration.Element("Devices");

                foreach (var _Group in _Grouping)
                {
                    XElement _Guid = new XElement("Guid");
                    // The same id string is later written into each grouped action's new Device
                    // element, which links the action to this device.
                    _Guid.Value = new GuidCombGenerator().Generate(null, null).ToString();

                    XElement _Name = new XElement("Name");
                    _Name.Value = typeof(GsmDevice).GetDisplayName();

                    XElement _ComPort = new XElement("ComPort");
                    _ComPort.Value = _Group.Key.ComPort?.Value ?? "3";

                    XElement _BaudRate = new XElement("BaudRate");
                    // A missing BaudRate falls back to 128000. Enum.Parse accepts a member name or
                    // a number, and ToString writes back the member name when one matches; any
                    // other text throws and aborts the whole migration.
                    _BaudRate.Value = Enum.Parse(typeof(BaudRates), (_Group.Key.BaudRate?.Value ?? "128000")).ToString();

                    XElement _Credit = new XElement("Credit");
                    // An SMS action lacking a Credit element leaves the device without one.
                    if (_Group.Key.Credit != null)
                        _Credit.Value = _Group.Key.Credit.Value;

                    XElement _Timeout = new XElement("Timeout");
                    // Every new device gets a fixed 300 millisecond timeout, stored in the form
                    // XmlTimeSpan produces.
                    _Timeout.Value = new XmlTimeSpan(TimeSpan.FromMilliseconds(300)).Default;

                    XElement _Device = new XElement("Device");
                    _Device.SetAttributeValue(_Xsi + "type", "GsmDevice");

                    _Device.Add(_Name);
                    _Device.Add(_ComPort);
                    _Device.Add(_BaudRate);
                    if (_Group.Key.Credit != null)
                        _Device.Add(_Credit);
                    _Device.Add(_Timeout);
                    _Device.Add(_Guid);

                    if (_Devices != null)
                        _Devices.Add(_Device);

                    foreach (var _SmsSender in _Group)
                    {
                        // _Name is reused as scratch here, which leaves the Name element already
                        // added to the device unaffected. Each moved setting is removed from the
                        // action before the action gains its Device reference.
                        _Name = _SmsSender.Element("BaudRate");

                        if (_Name != null)
                            _Name.Remove();

                        _Name = _SmsSender.Element("ComPort");

                        if (_Name != null)
                            _Name.Remove();

                        _Name = _SmsSender.Element("Credit");

                        if (_Name != null)
                            _Name.Remove();

                        _SmsSender.Add(new XElement("Device") { Value = _Guid.Value });
                    }
                }
            }

            // Saving into a fresh MemoryStream and rewinding it lets the next step read from the
            // start; on failure the buffer is disposed before the exception is rethrown.
            MemoryStream _Result = new MemoryStream();

            try
            {
                _ConfigXml.Save(_Result);
                _Result.Position = 0;
            }
            catch
            {
                _Result.Dispose();

                throw;
            }

            return _Result;
        }

        private static Stream MigrateTo4_3_WmiSensors(Stream pInputStream)
        {
            XDocument _ConfigXml = XDocument.Load(pInputStream);

            XNamespace _Xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

            var _Elements = _ConfigXml.Root?.Element("Sensors")?.Elements("Sensor")
                .Where(c => (string)c.Attribute(_Xsi + "type") == "WmiEventLogSensor");

            // Null means there is no root or no Sensors element. Load has already read the input
            // to its end, so the input must be seekable to be rewound and returned as is. A
            // Sensors element with no matching sensor is still re-serialized.
            if (_Elements == null) {
                pInputStream.Position = 0;

                return pInputStream;
            }

            foreach (var _Element in _Elements)
            {
                var _LogFiles = _Element.Element("TargetInstanceLogFiles");

                // Empty entries are dropped, so "System|Application||" yields two Log elements,
                // System and Application.
                var _Result = (_LogFiles != null) ? _LogFiles.Value.Split(new [] { '|' }, StringSplitOptions.RemoveEmptyEntries) : null;

                XElement _Logs = new XElement("Logs");

                if (_Result != null)
                    _Result.ForEach(_LogFile => _Logs.Add(new XElement("Log", _LogFile)));

                // Every matching sensor ends up with a Logs element, which is empty when
                // TargetInstanceLogFiles was absent or held only separators.
                if (_LogFiles != null)
                    _LogFiles.Remove();

                _Element.Add(_Logs);
            }

            MemoryStream _Stream = new MemoryStream();

            try
            {
                _ConfigXml.Save(_Stream);
                _Stream.Position = 0;
            }
            catch
            {
                _Stream.Dispose();

                throw;
            }

            return _Stream;
        }

        private static Stream MigrateTo4_3_WmiActions(Stream pInputStream)
        {
            XDocument _ConfigXml = XDocument.Load(pInputStream);

            XNamespace _Xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

            // Only sensors and actions whose xsi:type exactly matches one of these names, case
            // included, have their UncHost rewritten.
            HashSet<string> _Types = new HashSet<string>
            {
                "WmiSensor",
                "WmiCpuSensor",
                "WmiDiskSensor",
                "WmiEventLogSensor",
                "WmiProcessSensor",
                "WmiServiceSensor"
            };

            var _Elements = _ConfigXml.Root?.Element("Sensors")?.Elements("Sensor")
                .Where(c => _Types.Contains((string)c.Attribute(_Xsi + "type")));

            HashSet<string> _ActionTypes = new HashSet<string>
            {
                "ActionWmi",
                "ActionCreateRestorePoint",
                "ActionExecute",
                "ActionWmiStartProcess",
                "ActionWriteEventLog",
                "ShutdownAction",
                "WindowsServiceManagementAction",
            };

            var _ActionElements = _ConfigXml.Root?.Element("Actions")?.Elements("Action")
                .Where(c => _ActionTypes.Contains((string)c.Attribute(_Xsi + "type")));

            var _Filtered = new System.Collections.Generic.List<XElement>();

            if (_Elements != null)
                _Filtered.AddRange(_Elements);

            if (_ActionElements != null)
                _Filtered.AddRange(_ActionElements);

            // When nothing matches, the input comes back rewound; in PerformUpdates that is the
            // sensor migration's output.
            if (_Filtered.IsEmpty())
            {
                pInputStream.Position = 0;

                return pInputStream;
            }

            foreach (var _Element in _Filtered)
            {
                var _Value = _Element.Element("UncHost")?.Value;

                // Only the leading pair of backslashes is stripped, so \\fileserver becomes
                // fileserver; missing, blank or unprefixed values stay as they are.
                if (!string.IsNullOrWhiteSpace(_Value) && _Value.StartsWith(@"\\", StringComparison.Ordinal))
                    _Element.Element("UncHost").Value = _Value.Substring(2);
            }

            MemoryStream _Stream = new MemoryStream();

            try
            {
                _ConfigXml.Save(_Stream);
                _Stream.Position = 0;
            }
            catch
            {
                _Stream.Dispose();

                throw;
            }

            return _Stream;
        }

    }
}
