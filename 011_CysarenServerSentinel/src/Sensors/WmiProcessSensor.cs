/*
 * Monitors one named process on a host through WMI and reports its caption, command line, IDs,
 * priority, thread count, memory figures and CPU load. Check rejects an empty process name, resets
 * the sensor data, finds the process through a WmiSession, then samples raw performance counters
 * twice to work out CPU load. Settings checks run on a lazily created BackgroundWorker: reading
 * SettingsInvalid starts a check when the host is new, has changed or last failed, and DoWork
 * stores the resulting status and hints in fields that later reads return. The QueryProcess
 * overloads and QueryCpuLoad are static and work only on the data object and session passed to
 * them. Dispose releases the worker.
 */
#region Using Directives

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Properties;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

#endregion

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Maps the class as an NHibernate joined subclass of WmiSensor, keyed by the WmiSensor_Id
    /// column, and marks it for data-contract serialization.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(WmiSensor))]
    [Key(1, Column = "WmiSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_ProcessSensor.html")]
    [TypeCategory(Group.SensorCategory.OperatingSystem)]
    [DataContract]
    public class WmiProcessSensor : WmiSensor, IDisposable
        {

        #region Declarations:

            #region Fields:

                /// <summary>
                /// One logger shared by all instances; it records repeated name matches and failed
                /// processor-count queries.
                /// </summary>
                private static readonly ILog log = LogManager.GetLogger(typeof(WmiProcessSensor));

                /// <summary>
                /// Passed both to OnPropertyChanged and to the TemplateEngineSource attribute, so
                /// it must keep matching the ProcessName property's name.
                /// </summary>
                private const string ProcessNamePropertyName = "ProcessName";
                private const string icon16 = "sensor_wmiprocess_16";
                private string _ProcessName;
                /// <summary>
                /// Host whose settings check last got past building OperatingSystemEx; empty means
                /// no check has finished yet. SettingsInvalid compares it with UncHost to decide
                /// whether to check again.
                /// </summary>
                private string UncHostChecked = string.Empty;
                /// <summary>
                /// Hints returned by the SettingsHints override, rebuilt from the base hints plus
                /// this sensor's own hints; empty until the first rebuild.
                /// </summary>
                private string[] _SettingsHints = new string[0];
                private OperatingSystemEx _OperatingSystem;
                private BackgroundWorker SettingsInvalidBackgroundWorker;
                /// <summary>
                /// Outcome of the last background check, written on the worker thread and read by
                /// SettingsInvalid.
                /// </summary>
                private SettingsStatus _settingsStatus;
                private bool disposed = false;
                /// <summary>
                /// Format template with a column list in {0} and a process name in {1}; the
                /// constructor stores it as the sensor's Query.
                /// </summary>
                private const string _selectQuery = @"select {0} from Win32_Process Where Name = '{1}'";

            #endregion

            #region Properties:

                /// <summary>
                /// Creates the worker and attaches both handlers on first read. The setter stores a
                /// value without attaching handlers, and because Dispose nulls the backing field, a
                /// later read builds a new, wired worker.
                /// </summary>
                private BackgroundWorker _SettingsInvalidBackgroundWorker
                    {
                    get
                        {
                        var ret = SettingsInvalidBackgroundWorker;
                        if (ret != null)
                            return ret;

                        SettingsInvalidBackgroundWorker = new BackgroundWorker();
                        SettingsInvalidBackgroundWorker.DoWork += SettingsInvalidBackgroundWorker_DoWork;
                        SettingsInvalidBackgroundWorker.RunWorkerCompleted += SettingsInvalidBackgroundWorker_RunWorkerCompleted;

                        return SettingsInvalidBackgroundWorker;
                        }

                    set
                        {
                        SettingsInvalidBackgroundWorker = value;
                        }
                    }

                /// <summary>
                /// Overridden only to add the list-view visibility attribute; reads and writes go
                /// straight to the base.
                /// </summary>
                [Visibility(Visibility.ListViewOnly)]
                public override string ManagementPath
                    {
                    set { base.ManagementPath = value; }
                    get { return base.ManagementPath; }
                    }

                [Property(Length = 255)]
                [ImportantProperty]
                [TemplateEngineSource(typeof(WmiProcessSensor), ProcessNamePropertyName, "Sensor")]
                [TemplateEngineToolStripIcon(icon16)]
                [DataMember]
                public virtual string ProcessName
                    {
                    get
                        {
                        return _ProcessName;
                        }
                    set
                        {
                        // Truncates to 255 characters to fit the mapped column length, then raises
                        // the change notification under the shared property name.
                        _ProcessName = value.Truncate(255);
                        OnPropertyChanged(ProcessNamePropertyName);
                        }
                    }


                /// <summary>
                /// Excluded from XML serialization. Built from the current UncHost and Credential
                /// on first read; after that only the setter or the background check replaces it,
                /// so a host change alone does not rebuild it.
                /// </summary>
                [XmlIgnore]
                public virtual OperatingSystemEx OperatingSystem
                    {
                    get
                        {
                        if (_OperatingSystem == null)
                            _OperatingSystem = new OperatingSystemEx(UncHost, Credential);

                        return _OperatingSystem;
                        }
                    set { _OperatingSystem = value; }
                    }

                [Visibility(Visibility.ListViewOnly)]
                public override string Query
                    {
                    set
                        {
                        base.Query = value;
                        }
                    get
                        {
                        return base.Query;
                        }
                    }

                public override SettingsStatus SettingsInvalid
                    {
                    get
                        {
                        // Base status and base hints are gathered first so this sensor's hints can
                        // be rebuilt on top of them.
                        var retVal = base.SettingsInvalid;
                        var settingsHintsList = new List<string>();
                        foreach (string currentHint in base.SettingsHints)
                            settingsHintsList.Add(currentHint);

                        // status is never changed in this getter, so whenever a check is started
                        // the getter returns the base status.
                        var status = SettingsStatus.None;
                        // Parsed as (host never checked) OR (host was checked and has since
                        // changed) OR (last check failed). Otherwise the cached status is returned
                        // and base hints are left untouched.
                        if (UncHostChecked.IsNullOrEmpty() || (UncHostChecked.Equals(UncHost) == false) || _settingsStatus == SettingsStatus.Invalid)
                            {
                            // The IsBusy guard keeps the worker from being started while a run is
                            // pending, which BackgroundWorker would reject with
                            // InvalidOperationException. The getter does not wait for the result;
                            // later reads return the cached status once the host is recorded.
                            if (_SettingsInvalidBackgroundWorker.IsBusy == false)
                                _SettingsInvalidBackgroundWorker.RunWorkerAsync();
                            }
                        else
                            return _settingsStatus;

                        // Resets the exposed hints to the base hints alone, dropping this sensor's
                        // own hints until DoWork adds them again.
                        _SettingsHints = settingsHintsList.ToArray();
                        return (status != SettingsStatus.None) ? status : retVal;
                        }
                    }


                /// <summary>
                /// Runs after DoWork finishes. DoWork sets Valid only in the old-OS branch, so
                /// OnSettingsChanged is raised only there.
                /// </summary>
                void SettingsInvalidBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
                    {
                    if (_settingsStatus == SettingsStatus.Valid)
                        OnSettingsChanged();
                    }

                /// <summary>
                /// Runs on a worker thread. If building OperatingSystemEx throws, status becomes
                /// Invalid, the host is not recorded and the hints are left as they were, so the
                /// next read of SettingsInvalid starts another check.
                /// </summary>
                void SettingsInvalidBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
                    {
                    var settingsHintsList = new List<string>();
                    foreach (var currentHint in base.SettingsHints)
                        settingsHintsList.Add(currentHint);

                    _settingsStatus = SettingsStatus.None;
                    try
                        {
                        OperatingSystem = new OperatingSystemEx(UncHost, Credential);
                        }
                    catch (Exception)
                        {
                        _settingsStatus = SettingsStatus.Invalid;
                        return;
                        }

                    // Recorded only after the OS object was built, so a failed connection does not
                    // stop the next check.
                    UncHostChecked = UncHost;

                    #region Check of OSVersion:

                        // For WinNT or Win95 the status is Valid and the old-OS hint is added; for
                        // other versions the status stays None and the hints go back to the base
                        // ones.
                        if (OperatingSystem.OSVersion == OSVersion.WinNT || OperatingSystem.OSVersion == OSVersion.Win95)
                            {
                            _settingsStatus = SettingsStatus.Valid;
                            settingsHintsList.Add(Properties.Resources.badParameterWin9X);
                            _SettingsHints = settingsHintsList.ToArray();
                            return;
                            }

                    // With the host recorded and status None, SettingsInvalid keeps returning None
                    // from the cache until UncHost changes.
                    _settingsStatus = SettingsStatus.None;

                    #endregion

                    _SettingsHints = settingsHintsList.ToArray();
                    }

                [Browsable(false)]
                public override IEnumerable<string> SettingsHints
                    {
                    get { return _SettingsHints; }
                    }

            #endregion

            #region Constructors:

                /// <summary>
                /// Initializes a new instance of the <see cref="WmiProcessSensor"/> class.
                /// </summary>
                public WmiProcessSensor()
                    {
                    // Points the sensor at the CIMV2 namespace and stores the select template as
                    // its query.
                    ManagementPath = @"\root\CIMV2";
                    Query = _selectQuery;
                    }

            #endregion

        #endregion

        #region Methods and Events:

            /// <summary>
            /// Base defaults are applied first, then the process name defaults to explorer.exe.
            /// </summary>
            public override void SetupInitialValues()
                {
                base.SetupInitialValues();

                ProcessName = "explorer.exe";
                }

            /// <summary>
            /// Check casts SensorData to WmiProcessSensorData, so this factory must keep returning
            /// that type.
            /// </summary>
            public override SensorData CreateSensorData()
                {
                return new WmiProcessSensorData();
                }

            /// <summary>
            /// A null or empty name returns an error result before any WMI call. Socket,
            /// access-denied and sensor-check exceptions from the process lookup become ERROR
            /// results, with access denial shown as a resource message.
            /// </summary>
            public override CheckResult Check()
                {
                if (ProcessName.IsNullOrEmpty())
                    return new CheckResult(Properties.Resources.settingsProcessSensorNoProcess, SensorStatus.ERROR);

                ResetSensorData();
                var sensorData = (WmiProcessSensorData)SensorData;
                var session = new WmiSession(UncHost, Credential);
                try
                    {
                    QueryProcess(ProcessName, sensorData, session);
                    }
                catch (System.Net.Sockets.SocketException ex)
                    {
                    return new CheckResult(ex.Message, SensorStatus.ERROR);
                    }
                catch (UnauthorizedAccessException)
                    {
                    return new CheckResult(Properties.Resources.accessDenied, SensorStatus.ERROR);
                    }
                catch(SensorCheckException ex)
                    {
                    return new CheckResult(ex.Message, SensorStatus.ERROR);
                    }

                // CPU sampling runs after the try block, using the process ID the lookup just
                // wrote into sensorData; -1 values come back when no time passed between samples.
                var result = QueryCpuLoad(sensorData.ProcessId, session);
                sensorData.CpuLoad = result.CpuLoad;
                sensorData.MemoryUsagePrivateBytes = result.PrivateBytes;

                return new CheckResult(SensorStatus.OK);
                }

            /// <summary>
            /// Matches Name exactly and fetches only the listed columns. Zero matches throws
            /// SensorCheckException with the localized wrong-name message; several matches are
            /// logged at debug level, and only the oldest one is used.
            /// </summary>
            public static void QueryProcess(string pProcessName, WmiProcessSensorDataBase pSensorData, WmiSession pSession)
                {
                IList<Win32_Process> process = null;

                process = (from x in pSession.Query<Win32_Process>().Select(it => it.Caption, it => it.CommandLine, it => it.CreationDate).Select(it => it.ParentProcessId, it => it.Priority, it => it.ProcessId).Select(it => it.ThreadCount, it => it.VirtualSize, it => it.WorkingSetSize) where x.Name == pProcessName select x).ToList();
                if (process.Count == 0)
                    throw new SensorCheckException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.wrongProcessName, pProcessName));

                if (process.Count > 1)
                    log.DebugFormat("More than one result returned for '{0}', only the oldest one is considered.", pProcessName);
                // OrderBy is stable, so processes with equal CreationDate keep query order. For
                // example, with two explorer.exe processes the one started first supplies all
                // values.
                var oldestProcess = process.OrderBy(it => it.CreationDate).First();
                if (pSensorData == null)
                    pSensorData = new WmiProcessSensorData();
                pSensorData.Caption = oldestProcess.Caption;
                pSensorData.CommandLine = oldestProcess.CommandLine;
                // Values are converted with the invariant culture; a value outside the Int32 or
                // Int64 range makes Convert throw OverflowException.
                pSensorData.ParentProcessId = Convert.ToInt32(oldestProcess.ParentProcessId, CultureInfo.InvariantCulture);
                pSensorData.Priority = Convert.ToInt32(oldestProcess.Priority, CultureInfo.InvariantCulture);
                pSensorData.ProcessId = Convert.ToInt32(oldestProcess.ProcessId, CultureInfo.InvariantCulture);
                pSensorData.ThreadCount = Convert.ToInt32(oldestProcess.ThreadCount, CultureInfo.InvariantCulture);
                pSensorData.MemoryUsageBytes = Convert.ToInt64(oldestProcess.WorkingSetSize, CultureInfo.InvariantCulture);
                pSensorData.MemoryUsageVirtualBytes = Convert.ToInt64(oldestProcess.VirtualSize, CultureInfo.InvariantCulture);
                }

            /// <summary>
            /// Queries the process.
            /// </summary>
            /// <param name="pPID">The P ID.</param>
            /// <exception cref="Jam.DataModel.Sensors.SensorCheckException">No process of PID '{0}'</exception>
            public static void QueryProcess(Int32 pPID, WmiProcessSensorDataBase pSensorData, WmiSession pSession)
                {
                // Same column set and field copy as the name overload, but matches a single PID,
                // and a missing process gives an unlocalized message.
                Win32_Process process = null;

                process = (from x in pSession
                                    .Query<Win32_Process>()
                                    .Select(it => it.Caption,
                                            it => it.CommandLine,
                                            it => it.CreationDate)
                                    .Select(it => it.ParentProcessId,
                                            it => it.Priority,
                                            it => it.ProcessId)
                                    .Select(it => it.ThreadCount,
                                            it => it.VirtualSize,
                                            it => it.WorkingSetSize)
                           where
                              x.ProcessId == pPID
                           select x).FirstOrDefault();


                if (process == null)
                    throw new SensorCheckException(string.Format(CultureInfo.CurrentCulture, "No process of PID '{0}'", pPID));

                if (pSensorData == null)
                    pSensorData = new WmiProcessSensorData();
                pSensorData.Caption = process.Caption;
                pSensorData.CommandLine = process.CommandLine;
                pSensorData.ParentProcessId = Convert.ToInt32(process.ParentProcessId, CultureInfo.InvariantCulture);
                pSensorData.Priority = Convert.ToInt32(process.Priority, CultureInfo.InvariantCulture);
                pSensorData.ProcessId = Convert.ToInt32(process.ProcessId, CultureInfo.InvariantCulture);
                pSensorData.ThreadCount = Convert.ToInt32(process.ThreadCount, CultureInfo.InvariantCulture);
                pSensorData.MemoryUsageBytes = Convert.ToInt64(process.WorkingSetSize, CultureInfo.InvariantCulture);
                pSensorData.MemoryUsageVirtualBytes = Convert.ToInt64(process.VirtualSize, CultureInfo.InvariantCulture);
                }

            /// <summary>
            /// Queries the CPU load.
            /// </summary>
            public static QueryRawDataResult QueryCpuLoad(Int32 pID, WmiSession pSession)
                {
                // Stays 1 when the processor-count query fails with InvalidQuery, which is logged;
                // any other ManagementException is rethrown.
                ulong numberOfLogicalProcessors = 1;
                try
                    {
                    numberOfLogicalProcessors = pSession.Query<Win32_ComputerSystem>().Select(it => it.NumberOfLogicalProcessors).FirstOrDefault().NumberOfLogicalProcessors;
                    }
                catch (ManagementException ex)
                    {
                        if (ex.ErrorCode == ManagementStatus.InvalidQuery)
                            {
                            log.Debug("Exception white querying \"NumberOfLogicalProcessors\". Possibly a WinXP or WinServer2003 system.", ex);
                            }
                        else
                            throw;
                    }

                var process = (from x in pSession.Query<Win32_PerfRawData_PerfProc_Process>().Select(it => it.PrivateBytes, it => it.PercentProcessorTime, it => it.Timestamp_Sys100NS) where x.IDProcess == pID select x).FirstOrDefault();
                if (process == null)
                    throw new SensorCheckException(string.Format(CultureInfo.CurrentCulture, "Error querying CPU load. Could not obtain data for process with ID {0}.", pID));
                // First sample. Private bytes are taken from this sample only.
                ulong fstValueCpu = process.PercentProcessorTime;
                ulong fstValueSys = process.Timestamp_Sys100NS;
                ulong privateBytes = process.PrivateBytes;
                // Blocks the calling thread for 100 ms so the second sample covers a measurable
                // interval.
                Thread.Sleep(100);
                // Second sample fetches only the CPU counter and the timestamp; a process that
                // exited in between gives the same exception as the first query.
                process = (from x in pSession.Query<Win32_PerfRawData_PerfProc_Process>().Select(it => it.PercentProcessorTime, it => it.Timestamp_Sys100NS) where x.IDProcess == pID select x).FirstOrDefault();
                if (process == null)
                    throw new SensorCheckException(string.Format(CultureInfo.CurrentCulture, "Error querying CPU load. Could not obtain data for process with ID {0}.", pID));
                ulong sndValueCpu = process.PercentProcessorTime;
                ulong sndValueSys = process.Timestamp_Sys100NS;


                // Equal timestamps mean no elapsed interval, and the pair -1, -1 is returned for
                // both CPU load and private bytes.
                if (sndValueSys - fstValueSys == 0)
                    return new QueryRawDataResult(-1, -1);

                decimal divider;
                // Example: a CPU delta of 500,000 over a timestamp delta of 1,000,000 gives
                // 50,000,000 / 1,000,000 = 50; with 4 logical processors that is 12.5, which the
                // final cast truncates to 12.
                var dividend = (decimal)((sndValueCpu - fstValueCpu) * 100);
                var divisor = (decimal)(sndValueSys - fstValueSys);
                if (divisor == 0)
                    divider = 0;
                else
                    divider = dividend / divisor;

                // Divides by the processor count so that a process using every logical processor
                // fully shows about 100.
                divider /= numberOfLogicalProcessors;

                // Caps the result at 100, as sampling jitter can push the ratio above it.
                if (divider > 100)
                    divider = 100;

                // The cast to int truncates the fraction; private bytes come from the first
                // sample.
                return new QueryRawDataResult((int)divider, (long)privateBytes);
                }

            /// <summary>
            /// Releases managed resources, then stops the finalizer from running for this instance.
            /// </summary>
            public void Dispose()
                {
                Dispose(true);
                GC.SuppressFinalize(this);
                }

            /// <summary>
            /// The disposed flag makes repeated calls do nothing. The worker is disposed only when
            /// called from Dispose(), and the field is nulled, so a later read of SettingsInvalid
            /// would create a new worker.
            /// </summary>
            protected virtual void Dispose(bool pDisposing)
                {
                if (disposed) return;
                if (pDisposing)
                    {
                    if (SettingsInvalidBackgroundWorker != null)
                        {
                        SettingsInvalidBackgroundWorker.Dispose();
                        SettingsInvalidBackgroundWorker = null;
                        }
                    }
                disposed = true;
                }

        #endregion

        }
}
