/*
 * Monitors the health of disks and RAID objects that the Windows Virtual Disk Service exposes on a
 * host. The sensor is persisted through NHibernate attributes and serialized by XML and data
 * contracts. A user picks objects from QueryAllObservableItems into ObservedObjects. Check then
 * queries their health, either in this process or, for a service with a stored credential, through
 * a helper process started under that credential and reached over WCF. Per-object health becomes
 * CheckResults that the private CheckResult setter merges into one result, while the sensor data
 * keeps the highest Health value.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Net;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using ExtensionMethods;
    using Cysaren.ServerSentinel;
    using Cysaren.ServerSentinel.Actions;
    using DataModel;
    using DataModel.Attributes;
    using DataModel.Interfaces;
    using DataModel.Sensors;
    using DataModel.Service;
    using Conditions;
    using Jam.Utils;
    using Group;
    using Cysaren.ServerSentinel.Attributes;
    using Net;
    using Persistence;
    using SensorControls;
    using Jam.ServiceModel;
    using Utils;
    using VDS;
    using VDS.COM.Enumerations;
    using NHibernate.Mapping.Attributes;

    /// <summary>
    /// Sensor for all external Windows Disk Subsystems.
    /// This is mainly used as a HardwareRAID sensor because software-raid is monitored by the <see cref="RAIDSensor"/>
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    [SensorEditor(typeof(EditVDSSensor))]
    [TypeCategory(SensorCategory.Harddisk)]
    [SentinelObject(HelpUrl = "Sensors_RaidSensor.html")]
    [DataContract]
    public class VDSSensor : Sensor, IHasCredential
    {
        /// <summary>
        /// Logs errors that occurred while quering observable objects in <see cref="QueryAllObservableItems"/>
        /// </summary>
        private readonly List<string> _observeItemsQueryErrors = new List<string>();

        /// <summary>
        /// Objects that this sensor watches.
        /// </summary>
        private IList<VDSSensor_Observable> _observables = new List<VDSSensor_Observable>();

        /// <summary>
        /// Hostname of the target server.
        /// </summary>
        private string _target = "localhost";

        /// <summary>
        /// Set to Invalid when querying observables fails and reset to Valid by BeforeUpdate;
        /// reported through SettingsInvalid.
        /// </summary>
        private SettingsStatus _settingsStatus;
        private Credential _credential;
        private Nullable<Guid> _credentialGuid;
        /// <summary>
        /// Result of the latest Check, rebuilt at its start and merged into by the CheckResult
        /// setter.
        /// </summary>
        private CheckResult _checkResult = new CheckResult(SensorStatus.OK);

        /// <summary>
        /// Gets or sets username password pairs that represent which credentials should be used
        /// when connecting to a network resource on this sensor. If this is null the credentials
        /// the target computer are used.
        /// </summary>
        [ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [XmlIgnore]
        [DataMember]
        public virtual Credential Credential
        {
            get { return _credential; }
            set
            {
                _credential = value;
                // Keeps CredentialGuid in step so the XML form, which skips Credential, still
                // records which credential is used; a null credential clears it.
                CredentialGuid = value != null ? _credential.Guid : (Nullable<Guid>)null;
            }
        }

        /// <summary>
        /// Serialized under the XML name Credential in place of the ignored Credential object;
        /// setting it alone does not change Credential.
        /// </summary>
        [XmlElement("Credential")]
        public virtual Nullable<Guid> CredentialGuid
        {
            get { return _credentialGuid; }
            set { _credentialGuid = value; }
        }

        /// <summary>
        /// Gets or sets objects that this sensor watches.
        /// </summary>
        [Bag(0, Table = "MM_VDSSensor_ObservedObjects", Cascade = "all", Lazy = CollectionLazy.Extra, Fetch = CollectionFetchMode.Subselect)]
        [Key(1, Column = "VDSSensor_Id")]
        [ManyToMany(2, Column = "VDSSensor_ObservableId", ClassType = typeof(VDSSensor_Observable))]
        [XmlIgnore]
        [DataMember]
        public virtual IList<VDSSensor_Observable> ObservedObjects
        {
            get { return _observables; }
            set { _observables = value; }
        }

        /// <summary>
        /// Array view of ObservedObjects, used by serializers and by the checker calls in Check;
        /// the getter copies into a new array sized to the current count.
        /// </summary>
        public virtual VDSSensor_Observable[] SerializableObservedObject
        {
            get
            {
                var result = new VDSSensor_Observable[ObservedObjects.Count];
                ObservedObjects.CopyTo(result, 0);
                return result;
            }
            set
            {
                // A null array leaves the current list untouched.
                if (value == null)
                {
                    return;
                }

                // Replaces, rather than appends to, the existing list, then adds the given items
                // in order.
                _observables = new List<VDSSensor_Observable>();
                foreach (var vdsSensorObservable in value)
                {
                    ObservedObjects.Add(vdsSensorObservable);
                }
            }
        }

        /// <summary>
        /// Gets or sets hostname of the target server.
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string Host
        {
            get
            {
                return _target;
            }

            set
            {
                // Setting the same host is a no-op, so observed objects survive re-assignment of
                // an unchanged value.
                if (_target.Equals(value))
                {
                    return;
                }

                // Null or empty falls back to Localhost, and longer names are cut to the 255
                // characters the column allows. BeforeUpdate then drops the objects chosen for the
                // old host and resets the status and result.
                _target = string.IsNullOrEmpty(value) ? "Localhost" : value.Truncate(255);
                BeforeUpdate();
                OnPropertyChanged("Host");
            }
        }

        public override string Target
        {
            get { return Host; }
        }

        public override string Information
        {
            get
            {
                // For example, objects named C and D on host srv yield "C,D", passed with srv into
                // the MonitoringOf format.
                var observables = new StringCollectionEx();
                for (var i = 0; i < ObservedObjects.Count; i++)
                {
                    observables.Add(ObservedObjects[i].FriendlyName);
                }

                return string.Format(CultureInfo.InvariantCulture, VDSSensorResources.MonitoringOf, observables.ToString(","), Host);
            }
        }

        public override Cysaren.ServerSentinel.Conditions.Condition CreateDefaultCondition()
        {
            ConditionRelation ret = new ConditionRelation();
            ret.Description = string.Format(CultureInfo.CurrentCulture, VDSSensorResources.DefaultCondition, Name, GetType().Name);
            // The condition compares the sensor data's Health against Healthy with LESSER, and on
            // a match runs the configuration's default mail action.
            ret.PropertyName = "Health";
            ret.Operator = ConditionOperator.LESSER;
            ret.Value = Health.Healthy.ToString();
            ret.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            return ret;
        }

        public virtual bool IsObjectObserved(VDSSensor_Observable observable)
        {
            // Matches by the argument's Equals, so a null argument throws.
            foreach (VDSSensor_Observable item in ObservedObjects)
            {
                if (observable.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }

        public override CheckResult Check()
        {
            // Each run starts from fresh sensor data and an OK result; with nothing observed it
            // ends as UNKNOWN without contacting the host.
            ResetSensorData();
            _checkResult = new CheckResult(SensorStatus.OK);
            if (ObservedObjects.Count == 0)
            {
                _checkResult.Status = SensorStatus.UNKNOWN;
                _checkResult.Message = VDSSensorResources.NothingToCheck;
                return _checkResult;
            }

            VDSCheckResult checkResult = null;

            // Without a credential, the check runs in this process under its own account.
            if (Credential == null)
            {
                var localhost = new ImpersonatedSensorChecker(Host);
                checkResult = localhost.CheckObservables(SerializableObservedObject);
            }
            else if (!WatchConfig.IsService)
            {
                // With a credential but outside the service, impersonation is not used: a warning
                // box explains that the check runs as the logged-in user, and then the same
                // in-process check runs.
                string text = string.Format(CultureInfo.InvariantCulture, VDSSensorResources.PleaseNoteThatTheTestOfTheSensorViaTheGUIWillNot, 
                    "ServerSentinel", Credential.Username);

                text += Environment.NewLine;
                text += string.Format(CultureInfo.InvariantCulture, VDSSensorResources.ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser,
                    Environment.UserName);
                MessageBox.Show(text, VDSSensorResources.ExecutionWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                var localhost = new ImpersonatedSensorChecker(Host);
                checkResult = localhost.CheckObservables(SerializableObservedObject);
            }
            else
            {
                // Service with credential: a helper executable is started under the credential's
                // domain, user and password, with the sensor Id on its command line. A WCF host
                // created from the same Id lets this process call ImpersonatedCheck on it.
                try
                {
                    // ReSharper disable PossibleNullReferenceException
                    NetworkCredential netCred = Credential.ToNetworkCredential();
                    // ReSharper restore PossibleNullReferenceException
                    ImpersonationInfo impInfo = new ImpersonationInfo(netCred.Domain, netCred.UserName, netCred.Password);
                    impInfo.Application = ImpersonationVDSHelper.ExecutablePath;
                    impInfo.Commandline = Id.ToString(CultureInfo.InvariantCulture);
                    ImpersonatedProcess.CreateProcess(impInfo);

                    using (WCFServiceHost wcfService = ImpersonationVDSHelper.CreateWcfServiceInstance(Id))
                    {
                        IImpersonationVDSHelper wcf = ImpersonationVDSHelper.GetWcfObject(wcfService);
                        try
                        {
                            checkResult = wcf.ImpersonatedCheck(SerializableObservedObject, Host);
                        }
                        finally
                        {
                            // Shutdown runs in finally, so the helper is asked to exit even if the
                            // check call throws.
                            IApplicationControl control = ImpersonationVDSHelper.GetWcfControlObject(wcfService);
                            if (control != null)
                            {
                                control.ShutdownApplication();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A CommunicationException raised after a result already arrived, such as one
                    // from the shutdown in finally, is ignored and the result is used. Otherwise
                    // an ImpersonationException gives ERROR and anything else gives UNKNOWN.
                    if (!(ex is CommunicationException) || checkResult == null)
                    {
                        _checkResult.Exception = ex;
                        _checkResult.Message = ex.Message;
                        if (ex is ImpersonationException)
                        {
                            _checkResult.Status = SensorStatus.ERROR;
                        }
                        else
                        {
                            _checkResult.Status = SensorStatus.UNKNOWN;
                        }
                    }
                }
            }

            if (checkResult != null)
            {
                // Only sensors with a non-negative Id write the GUIDs reported back by the checker
                // into the stored observables.
                if (Id >= 0)
                {
                    SerilizedObservablesUpdatedCallback(checkResult.UpdatedObservables);
                }

                // An exception carried in the checker's result marks the whole check ERROR and
                // skips the per-object results.
                if (checkResult.Exception != null)
                {
                    _checkResult.Exception = checkResult.Exception;
                    _checkResult.Message = checkResult.Exception.Message;
                    _checkResult.Status = SensorStatus.ERROR;
                    return _checkResult;
                }

                // HealthResults is read by the same index as ObservedObjects, so the checker must
                // return one health value per observable in the order sent. Each result passes
                // through the CheckResult setter, which decides what survives.
                for (int i = 0; i < ObservedObjects.Count; i++)
                {
                    CheckResult = GenerateCheckResult(checkResult.HealthResults[i], ObservedObjects[i]);
                }
            }

            return _checkResult;
        }

        /// <summary>
        /// Copies each non-null GUID at index i onto ObservedObjects[i], relying on both arrays
        /// sharing their order. One database update follows if anything changed, and none
        /// otherwise.
        /// </summary>
        private void SerilizedObservablesUpdatedCallback(VDSSensor_Observable[] updatedObservables)
        {
            bool sensorIdUpdated = false;
            for (int i = 0; i < updatedObservables.Length; i++)
            {
                if (updatedObservables[i] != null)
                {
                    ObservedObjects[i].Guid = updatedObservables[i].Guid;
                    sensorIdUpdated = true;
                }
            }

            if (sensorIdUpdated)
            {
                UpdateDatabase();
            }
        }

        /// <summary>
        /// Generates a CheckResult object from the given health statemant
        /// </summary>
        /// <param name="health">Health state of an external storage device</param>
        /// <param name="observable">
        /// Observed object which generated the error
        /// </param>
        private CheckResult GenerateCheckResult(Health health, VDSSensor_Observable observable)
        {
            var checkResult = new CheckResult(SensorStatus.OK);
            // Healthy and Rebuilding stay OK, while Unknown and Stale give UNKNOWN. The listed
            // failure states give ERROR naming the object and host, and any other value gives
            // UNKNOWN with the value in the message.
            switch (health)
            {
                case Health.Unknown:
                    checkResult = new CheckResult(VDSSensorResources.NoValidObject, SensorStatus.UNKNOWN);
                    break;
                
                case Health.Stale:
                    checkResult = new CheckResult(VDSSensorResources.StaleHealth, SensorStatus.UNKNOWN);
                    break;
                
                case Health.Failing:
                case Health.FailingRedundancy:
                case Health.FailedRedundancy:
                case Health.FailedRedundancyFailing:
                case Health.Failed:
                case Health.PendingFailure:
                case Health.Degraded:
                case Health.RaidFailure:
                    checkResult = new CheckResult(string.Format(CultureInfo.InvariantCulture,
                                                                 VDSSensorResources.CheckObject,
                                                                 observable.FriendlyName, Host),
                                                   SensorStatus.ERROR);
                    break;
                
                case Health.Healthy: // fall through
                case Health.Rebuilding: // fall through
                    break;
                
                default:
                    checkResult = new CheckResult(string.Format(CultureInfo.InvariantCulture,
                                                                 VDSSensorResources.NotClassifiedHealth, health),
                                                                 SensorStatus.UNKNOWN);
                    break;
            }

            // Order must be descending in severity.
            var sensorData = SensorData as VDSSensorData;
            if (sensorData != null)
            {
                // Keeps the largest Health value seen across the observables of this check.
                if (health > sensorData.Health)
                {
                    sensorData.Health = health;
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Gets or sets CheckResult, this property strips some messages that might be attached to the property in case
        /// this wasn't called from background task
        /// </summary>
        private CheckResult CheckResult
        {
            get { return _checkResult; }
            // Merge rule for per-object results: OK is replaced by anything, UNKNOWN gets the new
            // message appended and is replaced by an ERROR, and ERROR only collects the messages
            // of further errors. For example, with Healthy, Stale, Failed, the result becomes the
            // OK result, then the Stale UNKNOWN, then the Failed ERROR.
            set
            {
                if (_checkResult.Status == SensorStatus.UNKNOWN)
                {
                    _checkResult.Message += ", " + value.Message;
                    if (value.Status == SensorStatus.ERROR)
                    {
                        _checkResult = value;
                    }
                }
                else if (_checkResult.Status != SensorStatus.ERROR)
                {
                    _checkResult = value;
                }
                else if (value.Status == SensorStatus.ERROR)
                {
                    // Simply append more informations
                    _checkResult.Message += ", " + value.Message;
                }
            }
        }

        /// <summary>
        /// Called from the Host setter; the null checks guard both lists before clearing.
        /// </summary>
        private void BeforeUpdate()
        {
            if (_observables != null)
            {
                _observables.Clear();
            }

            if (_observeItemsQueryErrors != null)
            {
                _observeItemsQueryErrors.Clear();
            }

            _settingsStatus = SettingsStatus.Valid;
            _checkResult = new CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Persists this sensor through the configured repository; Check uses it after GUIDs
        /// change.
        /// </summary>
        public virtual void UpdateDatabase()
        {
            WatchConfig.Instance.SensorRepository.Update(this);
        }

        public override SensorData CreateSensorData()
        {
            return new VDSSensorData();
        }

        [XmlIgnore]
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // An Invalid status from the base class takes precedence over this sensor's own
                // query status.
                if (base.SettingsInvalid == SettingsStatus.Invalid)
                {
                    return SettingsStatus.Invalid;
                }

                return _settingsStatus;
            }
        }

        [XmlIgnore]
        public override IEnumerable<string> SettingsHints
        {
            get
            {
                // Base hints are appended to the query error list, and that same list is returned.
                _observeItemsQueryErrors.AddRange(base.SettingsHints);
                return _observeItemsQueryErrors;
            }
        }

        /// <summary>
        /// Lists the objects available on Host, queried in this process. A VDSException marks the
        /// settings Invalid and records its message, plus a hint shown only outside the service,
        /// and leaves an empty list. Other exceptions propagate.
        /// </summary>
        public virtual IList<VDSSensor_Observable> QueryAllObservableItems()
        {
            var observable = new ImpersonatedSensorChecker(Host);
            IList<VDSSensor_Observable> ret;
            try
            {
                ret = observable.GetObservables();
            }
            catch (VDSException ex)
            {
                _settingsStatus = SettingsStatus.Invalid;
                _observeItemsQueryErrors.Add(ex.Message);

                if (!WatchConfig.IsService)
                {
                    _observeItemsQueryErrors.Add(VDSSensorResources.NotAuthorizedGUI);
                }

                ret = new List<VDSSensor_Observable>();
            }

            return ret;
        }

        public override void CleanUp()
        {
            base.CleanUp();

            // Marks each observed object and its direct children with Id -1; deeper descendants
            // are not visited.
            using (IEnumerator<VDSSensor_Observable> enumerator = ObservedObjects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    VDSSensor_Observable child = enumerator.Current;
                    child.Id = -1;
                    using (List<VDSSensor_Observable>.Enumerator childEnumerator =
                        child.ChildObservables.GetEnumerator())
                    {
                        while (childEnumerator.MoveNext())
                        {
                            VDSSensor_Observable grandChild = childEnumerator.Current;
                            grandChild.Id = -1;
                        }
                    }
                }
            }
        }
    }
}
