using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.TemplateEngine;
using Jam.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel.Sensors
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    /// <summary>
    /// Abstract class that represents a generic sensor that needs a username and password to 
    /// authenticate the access to a network server
    /// </summary>
	[Serializable]
    [Visibility(Visibility.None)]
    [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [DataContract]
    public abstract class NetworkAuthenticateSensor : NetworkSensor, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
    {
        #region Private Static Fields
        private static readonly ILog mLogger = LogManager.GetLogger(typeof(NetworkAuthenticateSensor));
        #endregion

        #region Private Constants
        /// <summary>
        /// This property stores the remote host
        /// </summary>
        private const string cPropertyRemoteHost = "RemoteHost";

        /// <summary>
        /// This property stores the remote port
        /// </summary>
        private const string cPropertyRemotePort = "RemotePort";
        #endregion

        #region Private Fields
        /// <summary>
        /// This data member stores the authentication
        /// </summary>
        private Credential mCredential;

        private Guid? aCredentialGuid = null;
        private string mRemoteHost;
        private int mRemotePort;
        private bool mUseSsl = false;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the object's extended information
        /// </summary>
        /// <value>The object's extended information</value>
        public override string Information
        {
            get
            {
                CultureInfo lCulture = CultureInfo.CurrentCulture;
                // A null host is shown as the default domain text, while the port is shown as
                // stored.
                return string.Format(lCulture, NetworkAuthenticateSensorResources.NetworkAuthenticateSensorInformationTemplate, RemoteHost ?? Resources.Domain_Default, RemotePort);
            }
        }

        /// <summary>
        /// Gets the sensor's target
        /// </summary>
        /// <value>The sensor's target</value>
        [DataMember]
        public override string Target
        {
            get { return RemoteHost; }
        }

        #region IHasCredential Interface Related
        /// <summary>
        /// Gets or sets a stored authentication
        /// </summary>
        [ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [XmlIgnore]
        [DataMember]
        public virtual Credential Credential
        {
            get { return mCredential; }
            set
            {
                mCredential = value;
                // Keeps CredentialGuid in step with the credential object; assigning null clears
                // both.
                CredentialGuid = value == null ? null : (Guid?)(value.Guid);
            }
        }

        /// <summary>
        /// Gets or sets a stored authentication by the guid
        /// </summary>
        [XmlElement("Credential")]
        public virtual Guid? CredentialGuid
        {
            get { return aCredentialGuid; }
            set { aCredentialGuid = value; }
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Gets or sets the Remote host address where the sensor will verify data
        /// </summary>
        [Property(0, Length = 1024)]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), cPropertyRemoteHost, "Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        [ImportantProperty]
        [DataMember]
        public virtual string RemoteHost
        {
            get { return mRemoteHost; }
            // Cut to 1024 characters to fit the mapped column length; Truncate is called on the
            // incoming value, including null.
            set { mRemoteHost = value.Truncate(1024); }
        }

        /// <summary>
        /// Gets or sets the Remote port used to exchange information with the host
        /// </summary>
        [Property(0)]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), cPropertyRemotePort, "Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        [ImportantProperty]
        [DataMember]
        public virtual int RemotePort
        {
            get { return mRemotePort; }
            set { mRemotePort = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use or not SSL when connecting with the server to check
        /// </summary>
        [Property(0)]
        [DataMember]
        public virtual bool UseSSL
        {
            get { return mUseSsl; }
            set { mUseSsl = value; }
        }
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// SSL starts switched off for every new sensor.
        /// </summary>
        protected NetworkAuthenticateSensor()
        {
            mUseSsl = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets if there are any invalid settings configurations that will make the 
        /// sensor to check to fail
        /// </summary>
        /// <returns>The settings status</returns>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base status and hints are gathered first so that this override adds to them
                // rather than replacing them.
                SettingsStatus lSettingsStatus = base.SettingsInvalid;

                List<string> lSettingsHints = new List<string>();
                foreach (string lHint in base.SettingsHints)
                    lSettingsHints.Add(lHint);

                SettingsStatus lSettingsInvalid = SettingsStatus.Valid;

                // A null host is replaced by an empty string and written back through the setter,
                // so reading this property changes RemoteHost and the checks below never see null.
                if (RemoteHost == null)
                    RemoteHost = String.Empty;

                // Only text containing a dot, comma or hash is checked; a single-label name such
                // as a machine name, or an empty host, passes without a hint.
                if (RemoteHost.IndexOfAny(new[] { '.', ',', '#' }) >= 0)
                {
                    if (!StringUtils.ValidateDomainName(RemoteHost))
                    {
                        System.Net.IPAddress lResult;
                        if (!System.Net.IPAddress.TryParse(RemoteHost, out lResult))
                        {
                            lSettingsHints.Add(Resources.NetworkAuthenticateSensor_RemoteHost_InvalidDomainName);
                            lSettingsInvalid = SettingsStatus.Invalid;
                        }
                    }
                }

                // The hints are cached here, so SettingsHints only reflects the last evaluation of
                // SettingsInvalid; reading the hints first returns the empty array.
                mSettingsHints = lSettingsHints.ToArray();
                // An error found here wins; otherwise the base status is returned unchanged, so a
                // base warning or error still shows.
                return lSettingsInvalid == SettingsStatus.Invalid ? lSettingsInvalid : lSettingsStatus;
            }
        }

        #region IExtendedObject Interface Related
        private string[] mSettingsHints = new string[0];
        /// <summary>
        /// Gets if there are any invalid settings before trying to check
        /// some criteria
        /// </summary>
        /// <returns>The settings status</returns>
        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get { return mSettingsHints; }
        }
        #endregion
        #endregion

        #region TemplateEngine Members Enhanced Support Methods
        /// <summary>
        /// Check the criterium
        /// </summary>
        /// <remarks>
        /// It is not mandatory that every sensor will explicit their own method
        /// </remarks>
        public override CheckResult Check()
        {
            // Subclasses are expected to override this; the base logs a warning naming the sensor
            // and type, and reports OK so an unimplemented check never raises an alert.
            mLogger.WarnFormat(Resources.Log_BaseCheckMethodCalled, Name, Id, GetType().FullName);
            return new CheckResult(SensorStatus.OK);
        }
        #endregion
    }
}
