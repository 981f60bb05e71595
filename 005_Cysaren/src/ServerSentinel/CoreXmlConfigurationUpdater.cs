/*
 * Upgrades a monitoring configuration XML stream from an older schema version, running each
 * rewriting step as its own load-modify-save pass over an XDocument. PerformUpdates picks the
 * steps for the given version and chains them, so each step reads the stream returned by the one
 * before it. A step either returns a new MemoryStream at position 0 holding the rewritten
 * document, or, when the document lacks the section it works on, rewinds and returns the stream it
 * was given; the steps never dispose their input. Elements are matched by unqualified name, while
 * the type discriminator is an attribute in one fixed namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using static Cysaren.DataModel.Service.WatchConfig;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Id;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls.
    /// </summary>
    public class CoreXmlConfigurationUpdater : IXmlConfigurationUpdater
    {
        /// <summary>
        /// Version equality compares all four components, so only a version built from exactly
        /// major and minor matches; new Version(4, 1, 0) has Build 0 rather than -1 and matches
        /// neither branch. A version can equal at most one of the two, so a call runs one group of
        /// steps, never both.
        /// </summary>
        public Stream PerformUpdates(Stream pInputStream, Version pVersion)
        {
            // When the version matches neither branch, the caller's stream comes back as it was,
            // without being read.
            var retval = pInputStream;

            if (pVersion == new Version(4, 1))
            {
                retval = ToAttributedConfigversion(pInputStream);
            }

            if (pVersion == new Version(4, 2))
            {
                retval = ConvertOptionPairs(retval);
                retval = ConvertDownloadFrom(retval);
                // ToBlobPropertyType has to run before ToMultiConditionConfigVersion, because the
                // latter removes the Key elements that the former matches and renames.
                retval = ToBlobPropertyType(retval);
                retval = EncryptSmtpCredentials(retval);
                retval = ToMultiConditionConfigVersion(retval);
            }

            return retval;
        }

        /// <summary>
        /// Key passed to Encrypt when passphrases are rewritten; this is its only use.
        /// </summary>
        static readonly string Salt = "ENCRYPTION_SALT_PLACEHOLDER";

        /// <summary>
        /// For each Credential entry under Actions whose namespaced type is Credential, passes the
        /// Passphrase text through Decrypt with an empty string and then Encrypt with Salt. Entries
        /// without a Passphrase, and those whose passphrase already begins with the ordinally
        /// compared prefix checked below, are left as they are.
        /// </summary>
        private static Stream EncryptSmtpCredentials(Stream i)
        {
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/"),};

            XDocument z = XDocument.Load(i);

            IEnumerable<XElement> d = z.Root?.Element("Actions")
                ?.Elements("Credential")
                .Where(c => (string) c.Attribute(x.NS + "type") == "Credential");

            // d is null only when the root or the Actions element is missing; an Actions element
            // without matching credentials still goes through the save path and yields a new
            // stream.
            if (d == null)
            {
                // Load has read the stream to its end, so it is rewound before being handed on;
                // this needs a seekable stream.
                i.Position = 0;
                return i;
            }

            foreach (XElement element in d)
            {
                XElement smtpPassphrase = element.Element("Passphrase");
                string passphraseMaybe = smtpPassphrase != null ? smtpPassphrase.Value : null;

                if (passphraseMaybe == null || passphraseMaybe.StartsWith("{0EEC4", StringComparison.Ordinal))
                {
                    continue;
                }

                smtpPassphrase.Value = passphraseMaybe.Decrypt(string.Empty)
                                         .Encrypt(Salt);
            }

            var data = new MemoryStream();


            // A failed save disposes the new stream before rethrowing, so a caller only ever
            // receives a stream that was written completely.
            try
            {
                z.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }

        /// <summary>
        /// Moves the connection details of Netio230BDevice entries out into shared Netio230B device
        /// elements. Entries are grouped by address, port and credential; each group gets one new
        /// device with a fresh comb GUID Id, a display name, AccessType HttpClassic and the group's
        /// connection values. Each member then drops its own three connection elements and gains a
        /// Devices child holding that Id. For example, entries A1 and A2 on the same address, port
        /// and credential plus B1 on another port give two new devices, with A1 and A2 both
        /// referring to the first one's Id.
        /// </summary>
        private static Stream ToAttributedConfigversion(Stream i)
        {
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/"),};

            XDocument @do = XDocument.Load(i);

            XElement rootMaybe = @do.Element("WatchConfig");
            // Only a root named WatchConfig is handled; a missing Devices container is created
            // here so the query and the later Add both find it. With any other root devicesMaybe
            // stays null and the document is only re-saved.
            if (rootMaybe != null && rootMaybe.Element("Devices") == null)
            {
                rootMaybe.Add(new XElement("Devices"));
            }

            IEnumerable<XElement> devicesMaybe = rootMaybe?.Element("Devices")
                ?.Elements("Devices")
                .Where(xe => (string) xe.Attribute(x.NS + "type") == "Netio230BDevice");

            if (devicesMaybe != null)
            {
                // The group key is made of the values of the IpAddress, IpPort and Credential
                // elements. Each key element is dereferenced here, so an entry missing any of
                // them makes the conversion throw.
                var deviceGroups = devicesMaybe.GroupBy(xe => new
                {
                    Address = xe.Element("IpAddress").Value,
                    Port = xe.Element("IpPort").Value,
                    Credential = xe.Element("Credential").Value
                });

                // GroupBy reads its whole source on the first iteration, and the appended elements
                // carry the type Netio230B rather than Netio230BDevice, so devices added in this
                // loop are never grouped themselves.
                foreach (var deviceGroup in deviceGroups)
                {
                    var idElement = new XElement("Id") {Value = new GuidCombGenerator().Generate(null, null).ToString()};
                    var nameElement = new XElement("Name");
                    nameElement.Value = typeof(Netio230B).GetDisplayName();
                    var accessTypeElement = new XElement("AccessType") {Value = "HttpClassic"};
                    var credentialElement = new XElement("Credential") {Value = deviceGroup.Key.Credential};
                    var portElement = new XElement("IpPort") {Value = deviceGroup.Key.Port};
                    var addressElement = new XElement("IpAddress") {Value = deviceGroup.Key.Address};

                    var netio230BDevice = new XElement("Devices");
                    netio230BDevice.SetAttributeValue(x.NS + "type", "Netio230B");
                    netio230BDevice.Add(nameElement);
                    netio230BDevice.Add(accessTypeElement);
                    netio230BDevice.Add(credentialElement);
                    netio230BDevice.Add(portElement);
                    netio230BDevice.Add(addressElement);
                    netio230BDevice.Add(idElement);

                    rootMaybe.Element("Devices")?.Add(netio230BDevice);

                    foreach (XElement d in deviceGroup)
                    {
                        d.Element("IpPort")?.Remove();
                        d.Element("IpAddress")?.Remove();
                        d.Element("Credential")?.Remove();

                        // The reference child reuses the element name Devices and holds only the
                        // new Id as its text.
                        d.Add(new XElement("Devices") {Value = idElement.Value});
                    }
                }
            }

            var data = new MemoryStream();


            try
            {
                @do.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }

        /// <summary>
        /// Rewrites each WebDownloadSensor's OptionPairs children, each holding Name and Value,
        /// into an Options element of Option children carrying Name and Data. A matching sensor
        /// without OptionPairs, or a pair missing Name or Value, throws. The pairs are copied into
        /// a list so they can all be read first and then removed together.
        /// </summary>
        private static Stream ConvertOptionPairs(Stream i)
        {
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/"),};

            XDocument z = XDocument.Load(i);

            IEnumerable<XElement> sensorNodesMaybe = z.Root?.Element("Sensors")
                ?.Elements("Sensors.Sensor")
                .Where(i1 => (string) i1.Attribute(x.NS + "type") == "WebDownloadSensor");

            if (sensorNodesMaybe == null)
            {
                i.Position = 0;
                return i;
            }

            foreach (XElement sensorElement in sensorNodesMaybe)
            {
                IEnumerable<XElement> optionPairs = sensorElement.Element("OptionPairs").Elements();
                List<XElement> optionPairList = optionPairs.ToList();
                var optionsElement = new XElement("Options");

                foreach (XElement optionPair in optionPairList)
                {
                    string name = optionPair.Element("Name").Value;
                    string value = optionPair.Element("Value").Value;

                    var optionElement = new XElement("Option");
                    optionElement.Add(new XElement("Name", name));
                    optionElement.Add(new XElement("Data", value));
                    optionsElement.Add(optionElement);
                }

                sensorElement.Add(optionsElement);
                // Detaches every old pair from its parent; the OptionPairs element itself stays,
                // now empty, beside the new Options element.
                optionPairList.Remove();
            }

            var data = new MemoryStream();

            try
            {
                z.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }

        /// <summary>
        /// Converts OptionPair conditions of the listed sensor types into Condition elements. For
        /// each condition with Key, ConditionOperator and Value, it fills a missing or empty Name,
        /// builds a criterion from key, parsed operator and value through CoreDatabaseUpdaterV4,
        /// writes its string form as a new ConditionOperator element, removes the three old
        /// elements and sets the type attribute to Condition. Conditions lacking any of the three
        /// are left untouched.
        /// </summary>
        private static Stream ToMultiConditionConfigVersion(Stream i)
        {
            // NOTICE: 
            // Much of this code is similar to CoreDatabaseUpdaterV4.cs approach the same problem.

            //The sensors with a single conditions are to be upgraded to multiple conditions

            XDocument y = XDocument.Load(i);
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/")};

            // Only sensors whose namespaced type is one of these names are converted; any other
            // sensor keeps its conditions as they are.
            var availableSensorTypes = new HashSet<string>
            {
                "AddressResolutionSensor",
                "BasicHttpRequestSensor",
                "ClientPingSensor",
                "DirectoryCountSensor",
                "DiskSpaceSensor",
                "FileSystemSensor",
                "HttpClientSensor",
                "InternetConnectionSensor",
                "MemoryUsageSensor",
                "NetworkShareSensor",
                "PingSensor",
                "ProcessSensor",
                "PsiSensor",
                "SmtpCommunicationSensor",
                "ServerRebootSensor",
                "ServiceSensor",
                "WebDownloadSensor"
            };

            IEnumerable<XElement> devicesMaybe = y.Root?.Element("Sensors")
                ?.Elements("Sensors.Sensor")
                .Where(xe => availableSensorTypes.Contains((string) xe.Attribute(x.NS + "type")));

            if (devicesMaybe == null)
            {
                i.Position = 0;
                return i;
            }

            // Resolved once here and passed to the name generator, which matches a sensor's type
            // attribute against the Name of these types.
            List<Type> sensorTypes = InstanceFactory.GetAvailableTypesForBaseType(
                typeof(Sensor));

            foreach (XElement sensorElement in devicesMaybe)
            {
                // ToList fixes the set and order up front, giving each condition a stable index j
                // for its generated name; j counts skipped conditions too, so if the first lacks a
                // Key the second still gets number 2.
                List<XElement> conditionsMaybe = sensorElement.Element("Conditions")?
                    .Elements("Condition").Where(i1 => (string) i1.Attribute(x.NS + "type") == "OptionPair").ToList();

                if (conditionsMaybe != null)
                {
                    for (int j = 0; j < conditionsMaybe.Count; j++)
                    {
                        XElement conditionElement = conditionsMaybe[j];

                        XElement nameElement = conditionElement.Element("Name");
                        XElement propertyElement = conditionElement.Element("Key");
                        XElement operatorElement = conditionElement.Element("ConditionOperator");
                        XElement valueElement = conditionElement.Element("Value");

                        if (propertyElement == null)
                        {
                            continue;
                        }

                        if (operatorElement == null || valueElement == null)
                        {
                            continue;
                        }

                        // Enum.Parse accepts an operator name or a numeric string and throws on
                        // anything else, which stops the whole conversion.
                        var c = (ConditionOperator) Enum.Parse(typeof(ConditionOperator), operatorElement.Value);

                        if (string.IsNullOrEmpty(nameElement?.Value))
                        {
                            if (nameElement == null)
                            {
                                nameElement = new XElement("Name");
                                conditionElement.Add(nameElement);
                            }

                            nameElement.Value =
                                MakeMultiConditionOptionsValue(
                                    propertyElement.Value,
                                    c,
                                    valueElement.Value,
                                    sensorElement.Attribute(x.NS + "type")?.Value,
                                    sensorTypes,
                                    j);
                        }

                        // Value is read here, before its element is removed further down.
                        object targetValue = CoreDatabaseUpdaterV4.MakeTargetValueForOldDataSet(c, valueElement.Value);

                        Criterion condition = CoreDatabaseUpdaterV4.MakeCondition(
                            propertyElement.Value,
                            c,
                            targetValue);

                        // The new element shares the name ConditionOperator with the old one; it
                        // is added first, and removal below works on the held reference, so only
                        // the old element goes.
                        var conditionOperatorElement = new XElement("ConditionOperator", condition.ToString());
                        conditionElement.Add(conditionOperatorElement);

                        propertyElement.Remove();
                        operatorElement.Remove();
                        valueElement.Remove();

                        // Make it the new style <Condition ...></Condition> from <OptionsPair .../>
                        XAttribute typeAttrib = conditionElement.Attribute(x.NS + "type");
                        // typeAttrib cannot be null here, because the filter above kept only
                        // conditions whose type attribute equals OptionPair.
                        typeAttrib.Value = "Condition";
                    }
                }
            }

            var data = new MemoryStream();

            try
            {
                y.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }

        /// <summary>
        /// Builds a condition name. The fallback is the Condition display name followed by index +
        /// 1, so j = 0 gives that name with 1. If exactly one sensor type has a Name equal to type,
        /// an instance is created with its parameterless constructor and the result is "Ping to "
        /// plus the criterion's description built with the word Ping and the type of that sensor's
        /// SensorData. A null type matches nothing; more than one match, or any failure while
        /// creating or describing, is swallowed and the fallback returned.
        /// </summary>
        private static string MakeMultiConditionOptionsValue(
            string propertyValue,
            ConditionOperator conditionOperatorValue,
            string valueValue,
            string type,
            IEnumerable<Type> sensorTypes, int index)
        {
            var opc = $"{typeof(Condition).GetDisplayName()}" + $" {index + 1}";

            try
            {
                var criterion = new ConditionRelation();
                criterion.PropertyName = propertyValue;
                criterion.Operator = conditionOperatorValue;
                criterion.Value = valueValue;

                Type conditionRelationType = sensorTypes.SingleOrDefault(i => i.Name.Equals(type));

                if (conditionRelationType != null)
                {
                    var condition = (Sensor) Activator.CreateInstance(conditionRelationType);

                    return
                        "Ping to " +
                        criterion.GetHumanReadableDescription("Ping", condition.SensorData.GetType());
                }
            }
            catch (Exception)
            {
            }

            return opc;
        }

        /// <summary>
        /// For each HttpClientSensor, sets the Key of every Condition whose Key is Bytes to Range;
        /// other conditions, and sensors without a Conditions element, stay as they are.
        /// </summary>
        private static Stream ToBlobPropertyType(Stream i)
        {
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/"),};

            XDocument y = XDocument.Load(i);
            IEnumerable<XElement> sensorNodesMaybe = y.Root?.Element("Sensors")
                ?.Elements("Sensors.Sensor")
                .Where(i1 => (string) i1.Attribute(x.NS + "type") == "HttpClientSensor");

            if (sensorNodesMaybe == null)
            {
                i.Position = 0;
                return i;
            }

            foreach (XElement item in sensorNodesMaybe)
            {
                // Conditions are matched by their Key text alone, whatever their type attribute.
                IEnumerable<XElement> conditionsMaybe = item.Element("Conditions")
                    ?.Elements("Condition")
                    .Where(i1 => Equals(i1.Element("Key")?.Value, "Bytes"));

                if (conditionsMaybe == null)
                {
                    continue;
                }

                foreach (XElement condition in conditionsMaybe)
                {
                    XElement bytesMaybe = condition.Element("Key");
                    if (bytesMaybe != null)
                    {
                        bytesMaybe.Value = "Range";
                    }
                }
            }

            var data = new MemoryStream();

            try
            {
                y.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }

        /// <summary>
        /// Maps the integer DownloadFrom of each WebDownloadSensor onto a new DownloadRange
        /// element: a positive value gives Partial and keeps DownloadFrom, a negative one gives
        /// Nothing and zero gives Everything, both removing DownloadFrom. For example 500 yields
        /// Partial with DownloadFrom 500 kept, while -1 yields Nothing alone. A missing or
        /// non-integer DownloadFrom leaves the sensor unchanged.
        /// </summary>
        private static Stream ConvertDownloadFrom(Stream i)
        {
            var x = new {NS = XNamespace.Get("http://ns.vendor.example/monitor/"),};

            XDocument z = XDocument.Load(i);

            IEnumerable<XElement> sensorNodesMaybe = z.Root.Element("Sensors")
                ?.Elements("Sensors.Sensor")
                .Where(t => (string) t.Attribute(x.NS + "type") == "WebDownloadSensor");

            if (sensorNodesMaybe == null)
            {
                i.Position = 0;
                return i;
            }

            foreach (XElement e in sensorNodesMaybe)
            {
                int billBoardValue;

                XElement downloadFromElement = e.Element("DownloadFrom");
                string downloadFromValue = downloadFromElement != null ? downloadFromElement.Value : null;

                if (int.TryParse(downloadFromValue, out billBoardValue))
                {
                    if (billBoardValue > 0)
                    {
                        // The enum member is stored as text through its ToString, so the element
                        // holds the member name.
                        e.Add(new XElement("DownloadRange", DownloadRange.Partial));
                    }

                    if (billBoardValue < 0)
                    {
                        e.Add(new XElement("DownloadRange", DownloadRange.Nothing));

                        if (downloadFromElement != null)
                            downloadFromElement.Remove();
                    }

                    if (billBoardValue == 0)
                    {
                        e.Add(new XElement("DownloadRange", DownloadRange.Everything));

                        if (downloadFromElement != null)
                            downloadFromElement.Remove();
                    }
                }
            }

            var data = new MemoryStream();

            try
            {
                z.Save(data);
                data.Position = 0;
            }
            catch
            {
                data.Dispose();
                throw;
            }

            return data;
        }
    }
}
