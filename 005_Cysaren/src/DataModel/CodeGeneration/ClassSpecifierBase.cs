/*
 * Describes a sensor data type to be generated: a subclass supplies the property definitions,
 * while this base turns the requested name into an identifier-like string, places it in a
 * namespace and exposes the target assembly and base type. Property definitions travel as XML
 * through the paired XmlParse and XmlCreate, which share one list of extra serializer types so
 * each can read what the other writes. ApplyData then copies string values from such definitions
 * onto an existing SensorData object by property name, using reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Sensors;
using Jam.Diagnostics.Logging;

namespace Cysaren.DataModel.CodeGeneration
{
    public abstract class ClassSpecifierBase : IClassSpecifier
    {

        private const string _defaultNamespace = "Jam.DataModel.Management.GeneratedSensorData";
        private readonly string _typeName;
        private Assembly _assembly;
        private Type _baseType;
        private IFormatProvider _formatProvider;
        private string _namespace = _defaultNamespace;

        public abstract IEnumerable<PropDef> PropertyDefinitionData { get; }

        public string TypeName
        {
            get { return _typeName; }
        }

        public string TypeNamespace
        {
            get { return _namespace; }
        }

        /// <summary>
        /// Joins the namespace and the cleaned name; with the default namespace and a requested
        /// name of "cpu load" this gives Jam.DataModel.Management.GeneratedSensorData.cpuload.
        /// </summary>
        public string TypeNameFull
        {
            get { return TypeNamespace + '.' + TypeName; }
        }

        public Assembly Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }

        public Type BaseType
        {
            get { return _baseType; }
            set { _baseType = value; }
        }


        protected virtual IFormatProvider FormatProvider
        {
            // Created on first access and cached in the field; being virtual, a subclass can
            // return a different provider.
            get { return _formatProvider ?? (_formatProvider = CultureInfo.InvariantCulture.NumberFormat); }
        }

        protected ClassSpecifierBase(string pTypeName)
        {
            // The name is cleaned once here, so TypeName holds only letters, digits, underscores
            // and @, and cannot change afterwards.
            _typeName = CleanupTypeString(pTypeName);
        }

        public static string CleanupTypeString(string pValue)
        {
            if (pValue == null)
                throw new ArgumentNullException("pValue");

            // Each run of characters other than letters, digits, underscore and @ is dropped, so
            // "CPU-Temp #2" becomes "CPUTemp2".
            var keepTheseChars = new Regex(@"[^A-Za-z_0-9@]+", RegexOptions.Compiled);
            pValue = keepTheseChars.Replace(pValue, string.Empty);
            var startsWithValidChar = new Regex(@"[A-Za-z_@]", RegexOptions.Compiled);
            // An identifier cannot start with a digit, so "9Volt" becomes "_9Volt".
            if (pValue.Length > 0 && !startsWithValidChar.IsMatch(pValue[0].ToString(CultureInfo.InvariantCulture)))
                pValue = "_" + pValue;
            // Input made only of dropped characters, such as "--", ends up empty and falls back to
            // the fixed name, with an error logged.
            if (pValue.Length == 0)
            {
                Logger.Error("Cleaning up the name resulted in an empty string, using 'Sensor'");
                pValue = "Sensor";
            }
            return pValue;
        }

        /// <summary>
        /// Extra types handed to XmlSerializer alongside List&lt;PropDef&gt;; XmlParse and
        /// XmlCreate use the same array so their XML matches.
        /// </summary>
        private static readonly Type[] _xmlTypes = { typeof(string), typeof(Type) };

        public static List<PropDef> XmlParse(string pXml)
        {
            List<PropDef> ret;
            var ser = new XmlSerializer(typeof(List<PropDef>), _xmlTypes);
            // A null pXml already fails here, because the StringReader constructor throws
            // ArgumentNullException.
            using (var reader = new StringReader(pXml))
                using (var xmlReader = new XmlTextReader(reader))
                {
                    // With no resolver set, the reader does not fetch external resources
                    // referenced in the XML.
                    xmlReader.XmlResolver = null;
                    ret = ser.Deserialize(xmlReader) as List<PropDef>;
                }
                return ret;
        }

        public static string XmlCreate(List<PropDef> pList)
        {
            if (pList == null)
                throw new ArgumentNullException("pList");

            var ser = new XmlSerializer(pList.GetType(), _xmlTypes);
            var text = new StringBuilder();
            using (var writer = new StringWriter(text, CultureInfo.CurrentCulture.NumberFormat))
                using (var xmlWriter = new XmlTextWriter(writer))
                {
                    // Writes the list without indentation or line breaks, as one compact string.
                    xmlWriter.Formatting = Formatting.None;
                    ser.Serialize(xmlWriter, pList);
                }
                return text.ToString();
        }

        /// <summary>
        /// Returns null unless a subclass overrides it; DescriptionOf below behaves the same way.
        /// </summary>
        public virtual string DisplayNameOf(PropDef pPropertyDefinition)
        {
            return null;
        }

        public virtual string DescriptionOf(PropDef pPropertyDefinition)
        {
            return null;
        }

        public static SensorData CreateInstance()
        {
            return null;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(ClassSpecifierBase));

        public void ApplyData(SensorData pDestination, IEnumerable<PropDef> pPropertyValues)
        {
            if (pDestination == null)
                throw new ArgumentNullException("pDestination");
            var t = pDestination.GetType();

            foreach (var pv in pPropertyValues)
            {
                // Looks up a public property on the runtime type of the destination, so properties
                // of a generated subclass are found too; unknown names are logged and skipped
                // instead of ending the loop.
                var prop = t.GetProperty(pv.Name);
                if (prop == null)
                {
                    Logger.ErrorFormat("{0} was not found in {1}", pv.Name, t.FullName);
                    continue;
                }
                // Value is passed only if it is a string; any other value reaches Parser.SetValue
                // as null, together with the declared Datatype.
                Parser.SetValue(prop, pDestination, pv.Datatype, pv.Value as string);
            }

        }
    }
}
