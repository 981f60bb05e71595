/*
 * An abstract base for sensors that check something over TCP/IP. It stores a remote host and port,
 * raises a change notification whenever either is set, and exposes the host as the sensor's
 * Target. Subclasses must supply Check. The SettingsInvalid getter checks the host and caches its
 * messages in mSettingsHints, which SettingsHints then returns, so callers must read
 * SettingsInvalid before SettingsHints to get current hints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.Utils;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// This class represents a general sensor that can check some criterium using TCP/IP
    /// </summary>
	[Serializable]
    [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [DataContract]
    public abstract class SocketSensor : NetworkSensor
    {
        #region Public Constants
        /// <summary>
        /// This member indicates the remote host to check connection
        /// </summary>
        public const string cPropertyRemoteHost = "RemoteIP";

        /// <summary>
        /// This member indicates the remote port to check connection
        /// </summary>
        public const string cPropertyRemotePort = "RemotePort";
        #endregion

        #region Private Fields
        /// <summary>
        /// Backing field for RemoteIp; it can hold either a dotted address or a host name, and
        /// stays null until assigned.
        /// </summary>
        private string mRemoteIp;
        private int mRemotePort;
        #endregion

        #region Check Method
        /// <summary>
        /// Check the criterium
        /// </summary>
        /// <returns></returns>
        public abstract override CheckResult Check();
        #endregion

        #region Construction
        #endregion

        #region Properties
        #region Data Members
        /// <summary>
        /// Gets or sets the remote ip to check connection
        /// </summary>
        [Property(Length = 255)]
        [TemplateEngineSource(typeof(SocketSensor), cPropertyRemoteHost, "Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        [ImportantProperty]
        [DataMember]
        public virtual string RemoteIp
        {
            get { return mRemoteIp; }
            set
            {
                // Truncating to 255 keeps the value within the mapped column length declared on
                // this property.
                mRemoteIp = value.Truncate(255);
                // The notification carries the constant "RemoteIP", which is also the
                // template-engine source name, not the property name RemoteIp.
                OnPropertyChanged(cPropertyRemoteHost);
            }
        }

        /// <summary>
        /// Gets or sets the remote port to check connection
        /// </summary>
        [Property]
        [TemplateEngineSource(typeof(SocketSensor), cPropertyRemotePort, "Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        [ImportantProperty]
        [DataMember]
        public virtual int RemotePort
        {
            get { return mRemotePort; }
            set
            {
                mRemotePort = value;
                OnPropertyChanged(cPropertyRemotePort);
            }
        }
        #endregion

        #region Other properties
        /// <summary>
        /// Gets if there are any invalid settings configurations that will make the 
        /// sensor to check to fail
        /// </summary>
        /// <returns>The settings status</returns>
        [XmlIgnore]
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base status is kept and returned unless this level finds a problem, so an
                // issue reported by the base is not hidden when the host is valid.
                SettingsStatus lSettingsStatus = base.SettingsInvalid;

                // Base hints are copied first, so the cached list holds base messages followed by
                // any host messages added below.
                List<string> lSettingsHints = new List<string>();
                foreach (string lHint in base.SettingsHints)
                    lSettingsHints.Add(lHint);

                SettingsStatus lSettingsInvalid = SettingsStatus.Valid;

                // The pattern's dot matches any character, so input such as 10-0-0-1 also matches;
                // the Split and count check below reject it because it yields one part.
                const string lIPValidationExpression = "^([0-9]{1,3}.){3}[0-9]{1,3}$";

                // A null host is reported here and every later host check is skipped, so none of
                // them dereferences null.
                if (RemoteIp == null)
                {
                    lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                    lSettingsInvalid = SettingsStatus.Invalid;
                }

                if (lSettingsInvalid != SettingsStatus.Invalid)
                {
                    if (Regex.IsMatch(RemoteIp, lIPValidationExpression))
                    {
                        try
                        {
                            if (RemoteIp == null)
                            {
                                lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                                lSettingsInvalid = SettingsStatus.Invalid;
                            }

                            if(lSettingsInvalid != SettingsStatus.Invalid)
                            {
                                string[] lParameters = RemoteIp.Split('.');
                                // Anything other than exactly four parts is rejected; for example
                                // 1.2.3.4.5 splits into five.
                                if (lParameters.Length != 4)
                                {
                                    lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                                    lSettingsInvalid = SettingsStatus.Invalid;
                                }
                                else
                                {
                                    for (int i = 0; i < lParameters.Length; i++)
                                    {
                                        int lResult;

                                        // A part that is not an integer gets one hint, and
                                        // continue skips its range test, so each bad part adds at
                                        // most one hint here.
                                        if (!int.TryParse(lParameters[i], out lResult))
                                        {
                                            lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                                            lSettingsInvalid = SettingsStatus.Invalid;
                                            continue;
                                        }

                                        if (System.Convert.ToInt32(lParameters[i], CultureInfo.CurrentCulture) < 0 || System.Convert.ToInt32(lParameters[i], CultureInfo.CurrentCulture) > 255)
                                        {
                                            lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                                            lSettingsInvalid = SettingsStatus.Invalid;
                                        }
                                    }
                                }
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // Either exception is turned into the same invalid-host hint, so the
                            // getter reports a bad setting instead of throwing.
                            lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                            lSettingsInvalid = SettingsStatus.Invalid;
                        }
                        catch (NullReferenceException)
                        {
                            lSettingsHints.Add(SocketSensorResources.SocketSensor_SettingsInvalid_RemoteIp_Null);
                            lSettingsInvalid = SettingsStatus.Invalid;
                        }
                    }
                    else
                    {
                        // Check to see local well known names
                        bool lFound = false;
                        // Host names are first compared, ignoring case, against the computers
                        // NetworkBrowser lists; a match skips the domain-name validation.
                        foreach (string lLocalHost in NetworkBrowser.NetworkComputers)
                        {
                            if (lLocalHost.Equals(RemoteIp, StringComparison.OrdinalIgnoreCase))
                            {
                                lFound = true;
                                break;
                            }
                        }

                        // localhost is accepted even if the network list does not contain it.
                        if ("localhost".Equals(RemoteIp, StringComparison.OrdinalIgnoreCase))
                            lFound = true;

                        if (!lFound)
                        {
                            // Validate hostnames from internet
                            if (!StringUtils.ValidateDomainName(RemoteIp))
                            {
                                System.Net.IPAddress lResult;
                                // A name that fails domain-name validation is still accepted if
                                // IPAddress can parse it; only when both fail is the setting
                                // marked invalid.
                                if (!System.Net.IPAddress.TryParse(RemoteIp, out lResult))
                                {
                                    // This branch reports through the ping sensor's
                                    // invalid-domain-name resource rather than a socket sensor
                                    // message.
                                    lSettingsHints.Add(PingSensorResources.PingSensor_RemoteHost_InvalidDomainName);
                                    lSettingsInvalid = SettingsStatus.Invalid;
                                }
                            }
                        }
                    }
                }

                // IExtended Interface Related
                mSettingsHints = lSettingsHints.ToArray();

                // Invalid found here takes precedence; otherwise the base status is returned
                // unchanged.
                return lSettingsInvalid == SettingsStatus.Invalid ? lSettingsInvalid : lSettingsStatus;
            }
        }

        #region IExtendedObject Interface Related
        /// <summary>
        /// Starts empty, so SettingsHints yields no hints until SettingsInvalid has run once; after
        /// that it holds the result of the most recent run.
        /// </summary>
        private string[] mSettingsHints = new string[0];
        /// <summary>
        /// Gets if there are any invalid settings before trying to check
        /// some criteria
        /// </summary>
        /// <returns>The settings status</returns>
        [XmlIgnore]
        public override IEnumerable<string> SettingsHints
        {
            get { return mSettingsHints; }
        }
        #endregion
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Fills in default host and port from the socket sensor resources, going through the
        /// setters so both change notifications fire.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            RemoteIp = SocketSensorResources.SocketSensor_Default_RemoteIp;
            // The default port is stored as a resource string and converted with the current
            // culture; Convert.ToInt32 throws if that text is not a valid integer.
            RemotePort = System.Convert.ToInt32(SocketSensorResources.SocketSensor_Default_RemotePort, CultureInfo.CurrentCulture);
        }
        #endregion

        #region TemplateEngine Members
        /// <summary>
        /// Gets the sensor's target
        /// </summary>
        /// <value>The sensor's target</value>
        public override string Target
        {
            // Target follows RemoteIp directly, so it is null until a host is set.
            get { return RemoteIp; }
        }
        #endregion
    }
}
