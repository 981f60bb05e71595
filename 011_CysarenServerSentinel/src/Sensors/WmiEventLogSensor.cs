/*
 * Watches Windows event logs for records that match a filter the user configures, and turns each
 * arriving record into sensor data with a status. The filter settings (logs, sources, levels,
 * keywords, computers, user and an ID list) are kept as sets and exposed three ways: as
 * collections for NHibernate, as joined strings for editing and templates, and as arrays for XML
 * serialization. PerformEventRegistration feeds these settings through the nested query builder
 * into an XML QueryList, opens a local or remote session, and starts an EventLogWatcher. The
 * watcher calls OnEventRecordWritten, which maps the record's level to OK, WARNING or ERROR and
 * hands the data to ProcessSensorData. When a record cannot be read, the callback reports an error
 * and starts Reconnect. Reconnect releases and re-registers the watcher with a growing delay until
 * registration succeeds or a newer reconnect cancels it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using EventKeywords = System.Diagnostics.Tracing.EventKeywords;
using EventLevel = System.Diagnostics.Tracing.EventLevel;
using EventLogException = System.Diagnostics.Eventing.Reader.EventLogException;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using Jam;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Event-driven sensor: Check does no polling, and readings only come from the watcher callback
    /// once PerformEventRegistration has run.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(WmiEventSensor))]
    [Key(1, Column="WmiEventSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_WindowsEventLogSensor.html", TestButtonEnabled = false)]
    [TypeCategory(SensorCategory.OperatingSystem)]
    [DataContract]
    public class WmiEventLogSensor : WmiEventSensor, IEventbasedSensor
    {
        #region Construction and Destruction

        public WmiEventLogSensor()
        {
        }

        #endregion

        #region Interface

        /// <summary>
        /// Provider names to filter on; an empty set means no source filter. NHibernate writes the
        /// m_Sources field directly, since there is no setter.
        /// </summary>
        [Set(Table = "WmiEventLogSensor_Sources", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(string), Column = "Source", Length = 255)]
        [XmlIgnore]
        public virtual ICollection<string> Sources
        {
            get
            {
                return m_Sources;
            }
        }


        /// <summary>
        /// Pipe-separated view of Sources for editing; the setter replaces the whole set. For
        /// example, " Foo | Bar" becomes {"Foo", "Bar"}. An empty string leaves one empty entry,
        /// which WithSources drops when the query is built.
        /// </summary>
        [XmlIgnore]
        public virtual string SourceString
        {
            get
            {
                return Sources.ToString("|");
            }

            set
            {
                Sources.Clear();
                Sources.AddRange(value.Split('|').Select(q => q.Trim()));
            }
        }


        /// <summary>
        /// Sources as an array for XML serialization, since the collection property itself is
        /// XmlIgnore. The getter returns a copy, so editing the returned array does not change the
        /// sensor; only assigning through the setter does.
        /// </summary>
        [XmlArray(ElementName = "Sources")]
        [XmlArrayItem(ElementName = "Source")]
        public virtual string[] SourcesArray
        {
            get { return Sources.ToArray(); }
            set
            {
                Sources.Clear();
                Sources.AddRange(value);
            }
        }


        /// <summary>
        /// Levels are stored by enum name (EnumStringType), not by number, in their own table.
        /// </summary>
        [Set(Table = "WmiEventLogSensor_EventLevels", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(NHibernate.Type.EnumStringType<EventLevel>), Column = "EventLevel", Length = 255)]
        [XmlIgnore]
        public virtual ICollection<EventLevel> EventLevels
        {
            get
            {
                return m_EventLevels;
            }
        }


        /// <summary>
        /// XML form of EventLevels; the getter returns a snapshot copy and the setter replaces the
        /// contents.
        /// </summary>
        [XmlArray(ElementName = "EventLevels")]
        [XmlArrayItem(ElementName = "EventLevel")]
        public virtual EventLevel[] EventLevelsArray
        {
            get { return EventLevels.ToArray(); }
            set
            {
                EventLevels.Clear();
                EventLevels.AddRange(value);
            }
        }


        /// <summary>
        /// Account name as DOMAIN\ACCOUNT or ACCOUNT; it is translated to a SID only when the query
        /// is built. Empty means no user filter.
        /// </summary>
        [DataMember]
        [Property]
        public virtual string User
        {
            get { return m_User; }
            set { m_User = value; }
        }


        /// <summary>
        /// Machine names compared with the event's Computer field; an empty set means events from
        /// any computer.
        /// </summary>
        [Set(Table = "WmiEventLogSensor_Computers", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(string), Column = "Computer", Length = 255)]
        [XmlIgnore]
        public virtual ICollection<string> Computers
        {
            get
            {
                return m_Computers;
            }
        }


        /// <summary>
        /// Joined with ", " and split on ',' with trimming, so the string round-trips. For example,
        /// "A, B" splits into "A" and " B", and trimming gives {"A", "B"}.
        /// </summary>
        [XmlIgnore]
        public virtual string ComputersString
        {
            get
            {
                return Computers.ToString(", ");
            }

            set
            {
                Computers.Clear();
                Computers.AddRange(value.Split(',').Select(q => q.Trim()));
            }
        }


        /// <summary>
        /// XML form of Computers; the getter returns a copy and the setter replaces the contents.
        /// </summary>
        [XmlArray(ElementName = "Computers")]
        [XmlArrayItem(ElementName = "Computer")]
        public virtual string[] ComputersArray
        {
            get { return Computers.ToArray(); }
            set
            {
                Computers.Clear();
                Computers.AddRange(value);
            }
        }


        /// <summary>
        /// Comma-separated list of single IDs or ranges. An entry with a leading '-' excludes those
        /// IDs. Null or blank means no ID filter; see WithEventIds.
        /// </summary>
        [DataMember]
        [Property]
        public virtual string IDs
        {
            get { return m_IDs; }
            set { m_IDs = value; }
        }


        [Set(Table = "WmiEventLogSensor_Keywords", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(NHibernate.Type.EnumStringType<EventKeywords>), Column = "Keyword", Length = 255)]
        [XmlIgnore]
        public virtual ICollection<EventKeywords> Keywords
        {
            get
            {
                return m_Keywords;
            }
        }


        [XmlArray(ElementName = "Keywords")]
        [XmlArrayItem(ElementName = "Keyword")]
        public virtual EventKeywords[] KeywordsArray
        {
            get { return Keywords.ToArray(); }
            set
            {
                Keywords.Clear();
                Keywords.AddRange(value);
            }
        }


        [XmlIgnore]
        public virtual bool IsListening
        {
            get { return m_IsListening; }
            set { m_IsListening = value; }
        }


        public override LifetimeOperation LifetimeOperation
        {
            get { return LifetimeOperation.EventCollector; }
        }

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Log names; each one becomes its own Query element in the built QueryList. The set starts
        /// as Application and System.
        /// </summary>
        [Set(Table = "WmiEventLogSensor_Logs", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(string), Column = "Log", Length = 255)]
        [XmlIgnore]
        public virtual ICollection<string> Logs
        {
            get
            {
                return m_Logs;
            }
        }


        /// <summary>
        /// Joined log names, published to the template engine. PerformEventRegistration also checks
        /// this value to decide whether to register at all.
        /// </summary>
        [TemplateEngineSource(TargetInstanceLogFiles, "Sensor")]
        [XmlIgnore]
        public virtual string LogsString
        {
            get
            {
                return Logs.ToString("|");
            }

            set
            {
                Logs.Clear();
                Logs.AddRange(value.Split('|').Select(q => q.Trim()));
            }
        }


        /// <summary>
        /// XML form of Logs; the getter returns a copy and the setter replaces the contents.
        /// </summary>
        [XmlArray(ElementName = "Logs")]
        [XmlArrayItem(ElementName = "Log")]
        public virtual string[] LogsArray
        {
            get { return Logs.ToArray(); }
            set
            {
                Logs.Clear();
                Logs.AddRange(value);
            }
        }


        /// <summary>
        /// Gets or sets the path for the WMI management scope.
        /// </summary>
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public override string ManagementPath
        {
            // Only forwards to the base; the override exists to attach the Visibility and
            // XmlIgnore attributes.
            get { return base.ManagementPath; }
            set { base.ManagementPath = value; }
        }


        /// <summary>
        /// Gets or sets the query string that is passed to the WMI connection.
        /// </summary>
        [Visibility(Visibility.None)]
        public override string Query
        {
            // Only forwards to the base, so that Visibility.None can be attached. The watcher
            // takes its query from BuildQuery, not from this property.
            get { return base.Query; }
            set { base.Query = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Key under which LogsString is exposed to the template engine.
        /// </summary>
        private const string TargetInstanceLogFiles = "TargetInstanceLogFiles";
        private static readonly ILog s_Logger = LogManager.GetLogger<WmiEventLogSensor>();

        /// <summary>
        /// The collection fields are replaced wholesale by CopyTo, so they are not readonly.
        /// </summary>
        [DataMember]
        private ICollection<EventLevel> m_EventLevels = new HashSet<EventLevel>();

        [DataMember]
        private ICollection<EventKeywords> m_Keywords = new HashSet<EventKeywords>();

        [DataMember]
        private ICollection<string> m_Computers = new HashSet<string>();

        /// <summary>
        /// Empty by default, so WithUser adds no user condition.
        /// </summary>
        private string m_User = String.Empty;

        /// <summary>
        /// Null by default, so WithEventIds returns without setting any ID condition.
        /// </summary>
        private string m_IDs = null;

        /// <summary>
        /// Defaults to the two standard logs, so a new sensor produces a valid query without any
        /// setup.
        /// </summary>
        [DataMember]
        private ICollection<string> m_Logs = new HashSet<string> { "Application", "System" };

        [DataMember]
        private ICollection<string> m_Sources = new HashSet<string>();

        /// <summary>
        /// Created by PerformEventRegistration, then disposed and nulled by PerformEventLogRelease;
        /// it is null while the sensor is not registered.
        /// </summary>
        private EventLogWatcher m_EventLogWatcher;
        /// <summary>
        /// Belongs to the reconnect loop that is currently running. Reconnect cancels it before
        /// starting a new loop, and the finished loop clears it only if it is still its own.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource;
        private bool m_IsListening = false;


        /// <inheritdoc />
        public override CheckResult Check()
        {
            // Results come from events rather than polling, so after the base check this always
            // reports OK.
            base.Check();

            return new CheckResult(SensorStatus.OK);
        }


        /// <inheritdoc />
        public override void CopyTo(Sensor pDestinationSensor)
        {
            var _ThisSensor = this;
            // Locks the source first, then the destination. The source lock is the same monitor
            // that the Synchronized callback OnEventRecordWritten takes, so a copy never overlaps
            // event handling on this sensor.
            lock (_ThisSensor)
            {
                lock (pDestinationSensor)
                {
                    // Base
                    base.CopyTo(pDestinationSensor);

                    // Throws InvalidCastException if the destination is not a WmiEventLogSensor;
                    // this happens after the base has already copied its part.
                    var _Destination = (WmiEventLogSensor)pDestinationSensor;

                    // Our stuff
                    _Destination.m_Logs = new HashSet<string>(m_Logs);
                    // Each set is rebuilt as a new HashSet, so later edits to one sensor's
                    // collections do not show up in the other.
                    _Destination.m_Sources = new HashSet<string>(m_Sources);
                    _Destination.m_Computers = new HashSet<string>(m_Computers);
                    _Destination.m_Keywords = new HashSet<EventKeywords>(m_Keywords);
                    _Destination.m_EventLevels = new HashSet<EventLevel>(m_EventLevels);
                }
            }
        }


        /// <inheritdoc />
        public override Condition CreateDefaultCondition()
        {
            // The default rule matches when EventType equals Error, which is the value
            // OnEventRecordWritten copies from the record's Level.
            var _Result = new ConditionRelation()
                      {
                          ConsecutiveMatches = -1,
                          Criterion = new BinaryCriterion("EventType", BinaryOperator.Equality, StandardEventLevel.Error)
                      };

            // The default mail action is attached only when a watch configuration instance exists;
            // otherwise the condition has no actions.
            if (WatchConfig.InstanceAvailable)
            {
                _Result.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            }

            return _Result;
        }


        /// <inheritdoc />
        public override SensorData CreateSensorData()
        {
            return new WmiEventLogSensorData(this);
        }


        /// <summary>
        /// Conditions are added in a fixed order, but Build decides their final order. WithLogs and
        /// WithUser can throw here: WithLogs when no usable log name remains, WithUser when the
        /// account cannot be translated. Any such exception reaches the caller of
        /// PerformEventRegistration.
        /// </summary>
        private string BuildQuery()
        {
            return new EventLogQueryBuilder()
                .WithComputers(Computers)
                .WithEventIds(IDs)
                .WithKeywords(Keywords)
                .WithEventLevels(EventLevels)
                .WithLogs(Logs)
                .WithSources(Sources)
                .WithUser(User)
                .Build();
        }


        /// <summary>
        /// Maps to the numeric Level values used in event log XPath, from 1 for Critical to 5 for
        /// Verbose. Any other level, such as LogAlways, returns 0, and WithEventLevels drops it.
        /// </summary>
        private static int ConvertEventLevel(EventLevel pEventLevel)
        {
            switch (pEventLevel)
            {
                case EventLevel.Critical:
                    return 1;
                case EventLevel.Error:
                    return 2;
                case EventLevel.Warning:
                    return 3;
                case EventLevel.Informational:
                    return 4;
                case EventLevel.Verbose:
                    return 5;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Convert a account name (DOMAIN\ACCOUNT or ACCOUNT) into a SID (S-1-...)
        /// </summary>
        /// <param name="pAccount">String such as DOMAIN\ACCOUNT or ACCOUNT</param>
        /// <returns>The string with the S-1-... </returns>
        private static string ToSID(string pAccount)
        {
            // Translate throws IdentityNotMappedException for an unknown account, so an invalid
            // User makes the query build fail.
            NTAccount _NtAccount = new NTAccount(pAccount);
            var _SecurityIdentifier = (SecurityIdentifier)_NtAccount.Translate(typeof(SecurityIdentifier));
            return _SecurityIdentifier.ToString();
        }


        /// <inheritdoc />
        public override void PerformEventLogRelease()
        {
            // Disposing stops the subscription. Nulling the field makes repeated calls harmless,
            // which matters because the reconnect loop calls this before every attempt.
            if (m_EventLogWatcher != null)
            {
                m_EventLogWatcher.Dispose();
                m_EventLogWatcher = null;
            }

            base.PerformEventLogRelease();
        }


        /// <inheritdoc />
        public override void PerformEventRegistration()
        {
            // Purge the notification sensor data
            ResetSensorData();

            // With no log names there is nothing to watch, so no watcher is created. The sensor
            // data has still been reset.
            if (LogsString.IsNullOrEmpty())
            {
                return;
            }

            // Get the query string
            var _QueryString = BuildQuery();

            // The log path is null because each log is named in its own Query element inside the
            // QueryList XML.
            EventLogQuery _EventLogQuery = new EventLogQuery(null, PathType.LogName, _QueryString);
            // Local hosts use the default local session; only remote hosts get an explicit
            // EventLogSession.
            if (!Network.IsLocalHost(UncHost))
            {
                // Without stored credentials, the remote session runs as the current process
                // identity.
                if (Credential == null)
                {
                    _EventLogQuery.Session = new EventLogSession(UncHost);
                }
                else
                {
                    // The domain, user name and secure password are passed separately to the
                    // remote session, with default authentication.
                    var _NetCred = Credential.ToNetworkCredential();
                    _EventLogQuery.Session = new EventLogSession(UncHost, _NetCred.Domain, _NetCred.UserName, _NetCred.SecurePassword, SessionAuthentication.Default);
                }
            }

            // Creating the watcher only prepares it; subscription errors such as EventLogException
            // or UnauthorizedAccessException surface when Enabled is set.
            m_EventLogWatcher = new EventLogWatcher(_EventLogQuery);
            // The handler is attached before the watcher is enabled, so no early records are
            // delivered without a listener.
            m_EventLogWatcher.EventRecordWritten += OnEventRecordWritten;
            m_EventLogWatcher.Enabled = true;
        }


        /// <inheritdoc />
        protected override void Dispose(bool pDisposing)
        {
            // Stops the watcher subscription and the reconnect token source before the base
            // releases its own resources.
            if (pDisposing)
            {
                if (m_EventLogWatcher != null)
                {
                    m_EventLogWatcher.Dispose();
                }

                if (m_CancellationTokenSource != null)
                {
                    m_CancellationTokenSource.Dispose();
                }
            }

            base.Dispose(pDisposing);
        }


        private static string ParseEventIDs(string pEventIDs)
        {
            // Turns one ID entry into an XPath fragment. For example, "5" gives "EventID=5" and
            // "100-200" gives "(EventID >= 100 and EventID <= 200)". Any bad number throws
            // ArgumentException.
            if (pEventIDs.Contains("-"))
            {
                string[] _Parts = pEventIDs.Split('-');
                // An entry such as "1-2-3" splits into three parts and is rejected.
                if (_Parts.Length > 2)
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Too many '-' in part '{0}'.",
                                                              pEventIDs), "pEventIDs");
                }

                int _FirstNo;
                // TryParse accepts surrounding whitespace, so "100 - 200" parses like "100-200".
                if (!Int32.TryParse(_Parts.First(), out _FirstNo))
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "'{0}' in part '{1}' is not a valid number.",
                                                              _Parts.First(), pEventIDs), "pEventIDs");
                }

                int _LastNo;
                if (!Int32.TryParse(_Parts.Last(), out _LastNo))
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "'{0}' in part '{1}' is not a valid number.",
                                                              _Parts.Last(), pEventIDs), "pEventIDs");
                }

                // The bounds are not reordered; "200-100" yields a range that no ID can satisfy.
                return String.Concat("(EventID >= ", _FirstNo, " and EventID <= ", _LastNo, ")");
            }

            int _Id;
            // Reached for entries without '-'; for example, "abc" throws here.
            if (!Int32.TryParse(pEventIDs, out _Id))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid number.", pEventIDs),
                                            "pEventIDs");
            }

            return String.Concat("EventID=", _Id);
        }


        /// <inheritdoc />
        protected override async void Reconnect()
        {
            // The delay starts at one second and doubles after each failed attempt. Ticks are
            // multiplied only while the delay is below one minute, so it grows 1, 2, 4, 8, 16, 32,
            // 64 seconds and then stays at 64.
            var _ReconnectWaitTime = TimeSpan.FromSeconds(1);

            // Stops any earlier reconnect loop, so only one loop keeps retrying.
            if (m_CancellationTokenSource != null)
            {
                m_CancellationTokenSource.Cancel();
            }

            // Kept in a local as well as the field, so the finally block disposes this loop's own
            // source even after a newer call has replaced the field.
            var _CancellationTokenSource = new CancellationTokenSource();
            m_CancellationTokenSource = _CancellationTokenSource;
            try
            {
                // Passing the token means a loop cancelled before it starts ends at once with
                // TaskCanceledException.
                await Task.Run(async delegate
                {
                    while (true)
                    {
                        // Each attempt first disposes any half-created or stale watcher, so a
                        // retry never leaves two watchers subscribed.
                        PerformEventLogRelease();
                        // When the token is cancelled during this wait, the wait throws
                        // TaskCanceledException, which ends the loop and is caught below.
                        await Task.Delay(_ReconnectWaitTime, _CancellationTokenSource.Token);

                        try
                        {
                            // On success the loop ends, and the new watcher now delivers events.
                            PerformEventRegistration();
                            break;
                        }
                        catch (Exception exception)
                        {
                            // Each failure is reported as fresh sensor data: access problems and
                            // unexpected errors as ERROR, network socket failures as WARNING. The
                            // loop then retries.
                            ResetSensorData();
                            var _SensorData = (WmiEventLogSensorData)SensorData;

                            // User doesn't have enough privileges
                            if (exception is EventLogException
                                || exception is UnauthorizedAccessException)
                            {
                                _SensorData.StatusFlag = SensorStatus.ERROR;
                                _SensorData.Exception = exception;
                                ProcessSensorData(_SensorData);
                            }
                                // Network is down - Remote machine isn't available. (System.Net.Sockets.SocketException)
                            else if (exception is System.Net.Sockets.SocketException)
                            {
                                _SensorData.StatusFlag = SensorStatus.WARNING;
                                _SensorData.Exception = exception;
                                ProcessSensorData(_SensorData);
                            }
                                // Something really strange happened.
                            else
                            {
                                _SensorData.StatusFlag = SensorStatus.ERROR;
                                _SensorData.Exception = exception;
                                ProcessSensorData(_SensorData);
                            }
                        }

                        // Increase wait time to not spam the CPU.
                        if (_ReconnectWaitTime < TimeSpan.FromMinutes(1))
                        {
                            // The doubling lives in the loop body, so the wait before the next
                            // attempt uses the new value.
                            _ReconnectWaitTime = new TimeSpan(_ReconnectWaitTime.Ticks*2);
                        }
                    }
                }, _CancellationTokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                // Cancellation is the normal way for a superseded loop to end, so it is only
                // logged at debug level.
                s_Logger.Debug("Reconnect task was canceled.");
            }
            finally
            {
                // This loop's token source is disposed, and the field is cleared only if no newer
                // Reconnect has installed its own source.
                _CancellationTokenSource.Dispose();

                if (_CancellationTokenSource.Equals(m_CancellationTokenSource))
                {
                    m_CancellationTokenSource = null;
                }
            }
        }


        /// <summary>
        /// Synchronized locks on this sensor instance, so records are handled one at a time and
        /// never overlap CopyTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnEventRecordWritten(object pSender, EventRecordWrittenEventArgs pEventArgs)
        {
            // The base is notified of every arrival, even when the record is later ignored because
            // execution is suppressed or an exclusion time applies.
            EventArrived(pSender, null);

            // Sure, it happens that we are send an event before the sensor is really disabled
            if (SuppressExecution || IsWithinExclusionTimes())
            {
                return;
            }

            // A new data object per record, so data already passed to ProcessSensorData is not
            // changed by later events.
            var _SensorData = new WmiEventLogSensorData(this);

            if (pEventArgs.EventRecord != null)
            {
                _SensorData.ComputerName = pEventArgs.EventRecord.MachineName;
                _SensorData.Category = pEventArgs.EventRecord.TaskDisplayName;
                // The cast to ushort keeps only the low 16 bits of the ID; EventIdentifier below
                // keeps the full value.
                _SensorData.EventCode = (ushort)pEventArgs.EventRecord.Id;

                // Level can be null. In that case EventType keeps its default, and the switch
                // below may leave StatusFlag untouched.
                var _Level = pEventArgs.EventRecord.Level;
                if (_Level != null)
                {
                    _SensorData.EventType = (StandardEventLevel)_Level.Value;
                }

                _SensorData.EventIdentifier = pEventArgs.EventRecord.Id;
                // A missing record number becomes 0.
                _SensorData.RecordNumber = (int)(pEventArgs.EventRecord.RecordId ?? 0);
                _SensorData.Time = pEventArgs.EventRecord.TimeCreated;
                _SensorData.SourceName = pEventArgs.EventRecord.ProviderName;
                _SensorData.Message = pEventArgs.EventRecord.FormatDescription();
                _SensorData.CheckTime = DateTime.Now;
                // SensorData is published before StatusFlag is set. It is the same object, so the
                // status assigned below is still visible through SensorData.
                SensorData = _SensorData;

                // For example, a record with Level 2 becomes StandardEventLevel.Error and gives
                // ERROR. Level 4 gives OK. Verbose and unknown levels fall to default and keep
                // whatever status the new data object started with.
                var _EventLevel = _SensorData.EventType;
                switch (_EventLevel)
                {
                    case StandardEventLevel.LogAlways:
                    case StandardEventLevel.Informational:
                        _SensorData.StatusFlag = SensorStatus.OK;
                        break;

                    case StandardEventLevel.Critical:
                    case StandardEventLevel.Error:
                        _SensorData.StatusFlag = SensorStatus.ERROR;
                        break;

                    case StandardEventLevel.Warning:
                        _SensorData.StatusFlag = SensorStatus.WARNING;
                        break;

                    default:
                        break;
                }

                // Handlers of the after-check event can set Handled to stop this record from being
                // processed.
                var _ExceptionEventArgs = new CheckEventArgs(this);
                OnAfterCheck(_ExceptionEventArgs);
                if (_ExceptionEventArgs.Handled)
                {
                    return;
                }

                // A readable record ends here; only the read-error branch falls through to the
                // reconnect below.
                ProcessSensorData(_SensorData);
                return;
            }
            else
            {
                // This will be true if there's a problem reading the event.
                _SensorData.Message = pEventArgs.EventException.Message;
                // A null EventRecord means the watcher reported EventException instead, so the
                // record's fields are not read.
                _SensorData.CheckTime = DateTime.Now;
                _SensorData.StatusFlag = SensorStatus.ERROR;
                SensorData = _SensorData;

                var _ExceptionEventArgs = new CheckEventArgs(this);
                OnAfterCheck(_ExceptionEventArgs);
                if (_ExceptionEventArgs.Handled)
                {
                    return;
                }
            }

            // The read error is processed, and the watcher is then rebuilt, because the
            // subscription may no longer be usable.
            ProcessSensorData(_SensorData);
            // Started on a pool thread, so this callback returns without waiting for the reconnect
            // loop, which disposes the watcher that raised this event.
            Task.Run(() => Reconnect());
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Collects the XPath conditions from the With methods, then Build turns them into one XML
        /// QueryList string. Each With method replaces its own condition only when its input yields
        /// something, so an unset filter contributes nothing.
        /// </summary>
        private class EventLogQueryBuilder
        {
            private string m_ComputersCondition;
            private string m_SuppressCondition;
            private string m_EventIdsCondition;
            private string m_KeywordsCondition;
            private string m_EventLevelsCondition;
            private string m_SourcesCondition;
            private string m_UserCondition;
            /// <summary>
            /// Starts empty; if WithLogs is never called, Build throws.
            /// </summary>
            private IEnumerable<string> m_Logs = new string[0];


            internal string Build()
            {
                // Query Ids are numbered from 0 in log order.
                var _Queries = new List<XElement>();
                int _Id = 0;

                // Empty conditions are skipped, and the remaining ones are joined with "and" inside
                // one System filter, e.g. "*[System[(Level=2) and (EventID=7)]]".
                var _Conditions = new List<string>
                                  {
                                      m_EventLevelsCondition,
                                      m_EventIdsCondition,
                                      m_KeywordsCondition,
                                      m_SourcesCondition,
                                      m_ComputersCondition,
                                      m_UserCondition
                                  }.Where(q => q.IsNotNullOrEmpty()).ToList();

                // With no conditions, every record in each log is selected.
                var _Select = _Conditions.IsEmpty()
                                  ? new XElement("Select", "*")
                                  : new XElement("Select", "*[System[" + _Conditions.ToString(" and ") + "]]");

                // Excluded IDs go into a Suppress element, which removes matching records from
                // those the Select element returned.
                var _Suppress = String.IsNullOrEmpty(m_SuppressCondition)
                                    ? null
                                    : new XElement("Suppress", "*[System[" + m_SuppressCondition + "]]");

                // One Query per log, all with the same Select and Suppress content. LINQ to XML
                // copies an element that already has a parent, so each Query gets its own copy; a
                // null Suppress is simply ignored.
                foreach (var _LogName in m_Logs)
                {
                    // For example, with Logs {Application, System} this produces Query Id=0
                    // Path=Application and Query Id=1 Path=System.
                    _Queries.Add(new XElement("Query", new XAttribute("Id", _Id), new XAttribute("Path", _LogName), _Select, _Suppress));
                    _Id++;
                }

                // Only reachable when no usable logs were supplied, because WithLogs already
                // rejects an empty list.
                if (_Queries.IsEmpty())
                {
                    throw new InvalidOperationException();
                }

                // Returns the XML as text; EventLogQuery parses it as a structured query.
                var _Query = new XElement("QueryList", _Queries);
                return _Query.ToString();
            }


            /// <summary>
            /// Blank names are dropped and the rest are joined with "or". For example, {"A", "B"}
            /// gives "(Computer='A' or Computer='B')". Names are inserted without escaping.
            /// </summary>
            internal EventLogQueryBuilder WithComputers(IEnumerable<string> pComputers)
            {
                if (pComputers == null)
                {
                    throw new ArgumentNullException("pComputers");
                }

                var _Computers = pComputers.ToList();
                if (_Computers.Any())
                {
                    m_ComputersCondition = _Computers.Select(q => q.Trim())
                                                     .Where(q => q.IsNotNullOrEmpty())
                                                     .Select(q => "Computer='" + q + "'")
                                                     .ToString(" or ")
                                                     .SurroundWith("(", ")");
                }

                return this;
            }


            /// <summary>
            /// Included and excluded IDs are parsed separately. For example, "1000-1010, -1005, 7"
            /// selects "((EventID &gt;= 1000 and EventID &lt;= 1010) or EventID=7)" and suppresses
            /// "(EventID=1005)". Any malformed entry throws from ParseEventIDs.
            /// </summary>
            internal EventLogQueryBuilder WithEventIds(string pIDs)
            {
                // Splits on commas, trims each entry and drops empty ones; a null string is
                // treated as no filter.
                var _Ids = pIDs == null
                               ? null
                               : pIDs.Split(',').Select(q => q.Trim()).Where(q => q.IsNotNullOrEmpty()).ToList();

                if (_Ids == null || _Ids.IsEmpty())
                {
                    return this;
                }

                // An entry starting with '-' means exclusion, so only the other entries select
                // records.
                var _IncludedIds = _Ids.Where(q => !q.StartsWith("-", StringComparison.Ordinal)).ToList();
                if (_IncludedIds.Any())
                {
                    m_EventIdsCondition = _IncludedIds.Select(q => ParseEventIDs(q)).ToString(" or ").SurroundWith("(", ")");
                }

                // Only the first '-' is removed, so "-5-10" becomes the range "5-10" and is
                // suppressed as a range.
                var _ExcludedIds = _Ids.Where(q => q.StartsWith("-", StringComparison.Ordinal)).Select(q => q.Remove(0, 1)).ToList();
                if (_ExcludedIds.Any())
                {
                    m_SuppressCondition = _ExcludedIds.Select(q => ParseEventIDs(q)).ToString(" or ").SurroundWith("(", ")");
                }

                return this;
            }


            /// <summary>
            /// Keywords are combined with bitwise OR into one mask and tested with band. For
            /// example, flags 0x10 and 0x20 give "band(Keywords,48)", which matches records
            /// carrying either flag.
            /// </summary>
            internal EventLogQueryBuilder WithKeywords(IEnumerable<EventKeywords> pEventKeywords)
            {
                if (pEventKeywords == null)
                {
                    throw new ArgumentNullException("pEventKeywords");
                }

                var _Keywords = pEventKeywords.ToList();
                if (_Keywords.Any())
                {
                    m_KeywordsCondition = _Keywords.Aggregate((_Current, _Next) => _Current | _Next)
                                                   .CastTo<long>()
                                                   .ToString(NumberFormatInfo.InvariantInfo)
                                                   .SurroundWith("band(Keywords,", ")");
                }

                return this;
            }


            /// <summary>
            /// Levels are converted to numbers and joined with "or". For example, {Error, Warning}
            /// gives "(Level=2 or Level=3)". Levels that convert to 0 are left out.
            /// </summary>
            internal EventLogQueryBuilder WithEventLevels(IEnumerable<EventLevel> pEventLevels)
            {
                if (pEventLevels == null)
                {
                    throw new ArgumentNullException("pEventLevels");
                }

                var _EventLevels = pEventLevels.ToList();
                if (_EventLevels.Any())
                {
                    m_EventLevelsCondition = _EventLevels.Select(q => ConvertEventLevel(q))
                                                         .Where(q => q != 0)
                                                         .Select(q => "Level=" + q)
                                                         .ToString(" or ")
                                                         .SurroundWith("(", ")");
                }

                return this;
            }


            /// <summary>
            /// Unlike the other With methods, this one throws when nothing usable remains, because
            /// a query needs at least one log path.
            /// </summary>
            internal EventLogQueryBuilder WithLogs(IEnumerable<string> pLogs)
            {
                if (pLogs == null)
                {
                    throw new ArgumentNullException("pLogs");
                }

                // Names are trimmed and blank ones are dropped; the remaining order sets the Query
                // Ids in Build.
                var _Logs = pLogs.Select(q => q.Trim()).Where(q => !String.IsNullOrEmpty(q)).ToList();
                if (_Logs.IsEmpty())
                {
                    throw new ArgumentException("Collection does only contain empty entries.", "pLogs");
                }

                m_Logs = _Logs;
                return this;
            }


            internal EventLogQueryBuilder WithSources(IEnumerable<string> pSources)
            {
                if (pSources == null)
                {
                    throw new ArgumentNullException("pSources");
                }

                var _Sources = pSources.Select(q => q.Trim()).Where(q => q.IsNotNullOrEmpty()).ToList();
                if (_Sources.Any())
                {
                    m_SourcesCondition = _Sources.Select(q => q.Trim())
                                                 .Where(q => q.IsNotNullOrEmpty())
                                                 .Select(q => "@Name='" + q + "'")
                                                 .ToString(" or ")
                                                 .SurroundWith("Provider[", "]");
                }

                return this;
            }


            internal EventLogQueryBuilder WithUser(string pUser)
            {
                if (!String.IsNullOrEmpty(pUser))
                {
                    m_UserCondition = "Security[@UserID='" + ToSID(pUser.Trim()) + "']";
                }

                return this;
            }
        }

        #endregion
    }
}
