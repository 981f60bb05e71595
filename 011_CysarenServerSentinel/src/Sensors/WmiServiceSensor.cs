/*
 * Monitors one Windows service over WMI and records its details plus figures for the process
 * behind it. Check resets the sensor data, looks the service up by name in Win32_Service, copies
 * its fields into a WmiServiceSensorData and fails when the service is missing or stopped. It then
 * passes the process id, the data and the same session to WmiProcessSensor.QueryProcess and
 * QueryCpuLoad. The constructor fixes the namespace and query, which are hidden from display.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

using NHibernate.Mapping.Attributes;

using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Management.CIMV2;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Stored in its own table joined to WmiSensor's through the WmiSensor_Id key column.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
    [Key(1, Column = "WmiSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_ServiceSensor.html")]
    [TypeCategory(SensorCategory.OperatingSystem)]
    [DataContract]
    public class WmiServiceSensor : WmiSensor, IProvideInitialSetup
    {
        #region Constants

        private const string _SERVICE_NAME_NAME = "ServiceName";

        /// <summary>
        /// Composite format with two placeholders: {0} for the selected properties and {1} for the
        /// quoted service name.
        /// </summary>
        private const string _select = "select {0} from Win32_Service Where Name = '{1}'";

        #endregion Constants

        #region Members

        private string _serviceName;

        #endregion Members

        #region Properties


        /// <summary>
        /// Mapped with length 255, matching the Truncate(255) in the setter, which then calls
        /// OnPropertyChanged with the ServiceName name.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        [DataMember]
        [TemplateEngineSource(typeof(WmiServiceSensor), _SERVICE_NAME_NAME, "Sensor")]
        [ImportantProperty]
        public virtual string ServiceName
        {
            get
            {
                return _serviceName;
            }
            set
            {
                _serviceName = value.Truncate(255);
                OnPropertyChanged(_SERVICE_NAME_NAME);
            }
        }

        public override string Information
        {
            get
            {
                // Without a service name the text falls back to Description, or an empty string if
                // that is null; otherwise the resource template receives the service name.
                if (string.IsNullOrEmpty(ServiceName))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}", Description ?? string.Empty);
                }
                else
                {
                    return string.Format(CultureInfo.CurrentCulture, WmiServiceSensorResources.TemplateMonitoredService, ServiceName);
                }
            }
        }

        /// <summary>
        /// Overridden only to hide the setting with Visibility.None; reads and writes go straight
        /// to the base.
        /// </summary>
        [Visibility(Visibility.None)]
        public override string ManagementPath
        {
            get
            {
                return base.ManagementPath;
            }
            set { base.ManagementPath = value; }
        }

        [Visibility(Visibility.None)]
        public override string Query
        {
            get
            {
                return base.Query;
            }
            set
            {
                base.Query = value;
            }
        }


        #endregion

        #region Constructors && Destructors

        /// <summary>
        /// Fixes the WMI namespace to root\CIMV2 and stores the select template as the query,
        /// writing through base to the inherited members.
        /// </summary>
        public WmiServiceSensor()
        {
            base.ManagementPath = @"\root\CIMV2";
            base.Query = WmiServiceSensor._select;
        }
        #endregion Constructors

        #region interface IProvideInitialSetup

        public override void SetupInitialValues()
        {
            // Base defaults are applied first, then the service name is set through the property
            // so its change notification runs.
            base.SetupInitialValues();
            ServiceName = "ServerSentinelService";
        }

        #endregion interface IProvideInitialSetup

        /// <summary>
        /// Check casts SensorData to WmiServiceSensorData, which is the type supplied here.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            return new WmiServiceSensorData();
        }

        public override CheckResult Check()
        {
            QueryRawDataResult queryRaw;
            //Reset the sensorData
            ResetSensorData();

            //check whether necessary data is available
            if (String.IsNullOrEmpty(ServiceName))
            {
                // A null or empty name is reported by exception rather than as an ERROR result.
                throw new SensorCheckException(Properties.Resources.msgErrorProcessNameMissing);
            }

            //cast generic SensorData to a WmiServiceSensorData object
            var data = (WmiServiceSensorData)SensorData;

            var session = new WmiSession(UncHost, Credential);

            try
            {
                // The two Select calls list the seven Win32_Service properties to fetch; Where
                // filters on the configured name and FirstOrDefault yields null when no service
                // matches.
                var process = session.Query<Win32_Service>()
                    .Select(x => x.DisplayName, x => x.Name, x => x.PathName, x => x.ProcessId)
                    .Select(x => x.Started, x => x.StartMode, x => x.State)
                    .Where(x => x.Name == ServiceName)
                    .FirstOrDefault();

                if (process == null)
                {
                    return new CheckResult(Properties.Resources.msgProcessNotFound, SensorStatus.ERROR);
                }

                {
                    data.DisplayName = process.DisplayName;
                    data.Name = process.Name;
                    data.Path = process.PathName;
                    // Converted with the invariant culture so the number is read the same on every
                    // locale.
                    data.ProcessId = Convert.ToInt32(process.ProcessId, CultureInfo.InvariantCulture);
                    data.Started = process.Started;
                    // Enum.Parse is case-sensitive and throws ArgumentException when the WMI text
                    // names no member; neither catch below handles that exception.
                    data.StartMode = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), process.StartMode);
                    data.State = process.State;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                return new CheckResult(ex.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException)
            {
                return new CheckResult(Properties.Resources.msgWmiConnectionNotAuthorized, SensorStatus.ERROR);
            }

            // A stopped service ends the check here, so the process, CPU load and private bytes
            // are not queried.
            if (!data.Started)
            {
                return new CheckResult(Properties.Resources.msgServiceStopped, SensorStatus.ERROR);
            }

            // These calls run outside the try block and reuse the session opened for the service
            // lookup.
            WmiProcessSensor.QueryProcess(data.ProcessId, data, session);

            queryRaw = WmiProcessSensor.QueryCpuLoad(data.ProcessId, session);

            // Only CPU load and private bytes come from the raw result; a service reaching this
            // point yields OK.
            data.CpuLoad = queryRaw.CpuLoad;
            data.MemoryUsagePrivateBytes = queryRaw.PrivateBytes;

            return new CheckResult(SensorStatus.OK);
        }
    }
}
