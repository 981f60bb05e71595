/*
 * Abstract base for sensors that work on a scan path on a given host, stored as an NHibernate
 * joined subclass keyed by Sensor_Id. Both string properties pass their values through
 * Truncate(1024), matching the mapped column length, and raise a change notification. UncPath
 * turns the scan path into a path usable from this machine when the host is remote.
 */
using System;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using Jam.Net;

namespace Cysaren.ServerSentinel.Sensors
{
    [JoinedSubclass(ExtendsType = typeof(Sensor))]
    [Key(Column = "Sensor_Id")]
    [DataContract]
    public abstract class SizeSensor : Sensor
    {
        protected const string cIcon = "sensorFolder_16";
        protected const string cLargeIcon = "sensorFolder_32";
        private const string cScanPath = "ScanPath";
        private const string cHost = "Host";
        protected const string cDefaultScanPath = @"C:\";

        private string _scanPath = string.Empty;
        /// <summary>
        /// The initializer runs on every construction, so a new sensor targets the current machine
        /// until Host is set.
        /// </summary>
        private string _host = Network.GetCurrentHost();

        [Property(Length = 1024)]
        [TemplateEngineSource(typeof(SizeSensor), nameof(ScanPath), "Sensor")]
        [TemplateEngineToolStripIcon(cIcon)]
        [ImportantProperty]
        [DataMember]
        public virtual string ScanPath
        {
            get { return _scanPath; }
            set
            {
                _scanPath = value.Truncate(1024);
                OnPropertyChanged(nameof(ScanPath));
            }
        }

        [Property(Length = 1024)]
        [ImportantProperty]
        [DataMember]
        public virtual string Host
        {
            get { return _host; }
            set
            {
                _host = value.Truncate(1024);
                OnPropertyChanged(nameof(Host));
            }
        }

        [TemplateEngineSource(typeof(SizeSensor), nameof(Information), "Sensor")]
        [TemplateEngineToolStripIcon(cIcon)]
        public override string Information
        {
            // A null scan path or host is shown as the NotAvailable resource text.
            get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Properties.Resources.SizeSensor_Information, ScanPath ?? Cysaren.ServerSentinel.Properties.Resources.NotAvailable, Host ?? Cysaren.ServerSentinel.Properties.Resources.NotAvailable); }
        }

        public override string Target { get{return Host;} }

        protected virtual string UncPath
        {
            get
            {
                string result = ScanPath;

                // For the local host, the scan path is returned unchanged.
                if (!Network.IsLocalHost(Host))
                {
                    result = UncHelper.GetUniversalPath(ScanPath, Host);

                    // An unchanged result means no universal form was found for the remote host,
                    // so an empty string is returned instead of a local path.
                    if (result.Equals(ScanPath))
                    {
                        return string.Empty;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Goes through the property setters, so change notifications fire for both values.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            Host = Network.GetCurrentHost();
            ScanPath = cDefaultScanPath;
        }
    }
}
