/*
 * Defines a DNS network sensor. It stores a query name, a query type and a separated list of
 * server addresses, and it resolves the query through the LumiSoft DNS client on each check. Check
 * records the server's response code in the sensor data. The default condition raises the mail
 * action whenever that code is not NO_ERROR. Reading SettingsInvalid rebuilds the hint list that
 * SettingsHints returns, so the hints only reflect the most recent validation.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Properties;
using Jam.TemplateEngine;
using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using Jam.Collections;

#endregion

namespace Cysaren.ServerSentinel.Sensors
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    [JoinedSubclass(0, ExtendsType = typeof (NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_DnsSensor.html")]
    [TypeCategory(Group.SensorCategory.Network)]
    [DataContract]
    public class DNSSensor : NetworkSensor, IProvideInitialSetup
    {
        #region Constants

        private const string QueryTextProperty = "QueryText";
        private const string QueryTypeProperty = "QueryType";
        private const string ServerIpsProperty = "ServerIps";
        /// <summary>
        /// Names the DNSSensorData property that the default condition compares, so it must match
        /// that property's name.
        /// </summary>
        private const string SensorDataProperty = "DnsResponseCode";

        #endregion

        #region Properties impl.

        [Property(Length = 1024), TemplateEngineSource(QueryTextProperty, "Sensor")]
        [DataMember]
        public virtual string QueryText
        {
            get { return this.queryText; }
            set
            {
                this.queryText = value.Truncate(1024);
                OnPropertyChanged("QueryText");
            }
        }

        [DefaultValue(DNS_QType.A)]
        [Property(TypeType = typeof (EnumStringType<DNS_QType>))]
        [TemplateEngineSource(QueryTypeProperty, "Sensor")]
        [ImportantProperty]
        [DataMember]
        public virtual DNS_QType QueryType
        {
            get { return this.queryType; }
            set
            {
                this.queryType = value;
                OnPropertyChanged("QueryType");
            }
        }

        [Property(Length = 1024), TemplateEngineSource(ServerIpsProperty, "Sensor"), ImportantProperty]
        [DataMember]
        public virtual string ServerIps
        {
            get { return this.serverIps; }
            set
            {
                this.serverIps = value.Truncate(1024);
                OnPropertyChanged("ServerIps");
            }
        }

        public virtual string[] DnsServers
        {
            get { return string.IsNullOrEmpty(ServerIps) ? new string[0] : ServerIps.Split(DNSSensor.serverSeparators).Select(i => i.Trim()).ToArray(); }
        }

        public override SettingsStatus SettingsInvalid
        {
            get
            {
                SettingsStatus baseStatus = base.SettingsInvalid;
                List<string> hints = new List<string>();
                foreach (string hint in base.SettingsHints)
                    hints.Add(hint);
                SettingsStatus result = SettingsStatus.Valid;
                // An empty or missing list is reported as invalid rather than falling through to
                // the per-address loop.
                if (DnsServers == null || ((DnsServers.Length == 0)))
                {
                    hints.Add(DNSSensorResources.Setting_DnsServer_NotValid);
                    result = SettingsStatus.Invalid;
                }
                else
                {
                    string[] server_ips = this.DnsServers;
                    // Every entry must parse as an IP address, so host names are rejected. The
                    // trailing empty entry from a final separator also fails TryParse. The loop
                    // stops at the first bad entry, so the hint is added once.
                    foreach (string dns_x in server_ips)
                    {
                        IPAddress address;
                        if (!IPAddress.TryParse(dns_x, out address))
                        {
                            hints.Add(DNSSensorResources.Setting_DnsServer_NotValid);
                            result = SettingsStatus.Invalid;
                            break;
                        }
                    }
                }

                // Side effect: SettingsHints returns this array, so it holds the base hints plus
                // this sensor's own hints from the latest evaluation.
                this.settingsHints = hints.ToArray();
                // The sensor's own failure overrides the base status. Otherwise the base result is
                // passed through unchanged.
                return (result == SettingsStatus.Valid ? baseStatus : result);
            }
        }

        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get { return this.settingsHints; }
        }

        public override string Information
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, DNSSensorResources.Sensor_Information, ServerIps,
                                     QueryText ?? Resources.DefaultNull, QueryType);
            }
        }

        #endregion

        #region Methods impl.

        public virtual void SetupInitialValues()
        {
            // Collects the DNS servers of interfaces that are up and not loopback, skipping IPv6
            // site-local addresses. Ordering by AddressFamily puts IPv4 (InterNetwork) before IPv6
            // (InterNetworkV6). The "; " separator is one that DnsServers splits on and trims.
            this.ServerIps = NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up &&
                                                                              i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(i => i.GetIPProperties()).SelectMany(i => i.DnsAddresses).Where(i => !i.IsIPv6SiteLocal).OrderBy(i => i.AddressFamily).
                Select(i => i.ToString()).ToString("; ", null);
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation relation = new ConditionRelation
            {
                Description = string.Format(CultureInfo.CurrentCulture, Resources.Sensor_DefaultCondition_Description, Name, GetType().Name)
            };
            // The condition fires on any response code other than NO_ERROR, including the
            // SERVER_FAILURE that Check records when no response arrives.
            relation.Criterion = new BinaryCriterion(SensorDataProperty, BinaryOperator.Inequality, DNS_RCode.NO_ERROR);
            relation.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            return relation;
        }

        public override SensorData CreateSensorData()
        {
            return new DNSSensorData();
        }

        public override CheckResult Check()
        {
            // DnsServers and UseDnsCache are static settings on Dns_Client, so they are assigned
            // before the client is created. Turning off the cache makes every check reach the
            // server.
            Dns_Client.DnsServers = DnsServers;
            DNSSensorData data = (this.SensorData as DNSSensorData);
            Dns_Client.UseDnsCache = false;
            using (Dns_Client client = new Dns_Client())
            {
                DnsServerResponse result = client.Query(QueryText, QueryType);
                if (result == null)
                {
                    // A missing response is mapped to SERVER_FAILURE so the default condition
                    // still fires, and the check itself reports ERROR.
                    data.DnsResponseCode = DNS_RCode.SERVER_FAILURE;
                    return new CheckResult(DNSSensorResources.Sensor_CheckResult_CouldNotEvaluateDNSQuery, SensorStatus.ERROR);
                }
                else
                    data.AssignValues(result);
            }

            // OK only means a response arrived. Error response codes are left to conditions on
            // DnsResponseCode.
            return new CheckResult(SensorStatus.OK);
        }

        #endregion

        public override string Target
        {
            // Reports the raw, unsplit server string as entered.
            get { return ServerIps; }
        }

        #region Variables impl.

        private string queryText = "www.legendltd.net";
        private DNS_QType queryType = DNS_QType.A;
        private string serverIps;
        private string[] settingsHints = new string[0];
        /// <summary>
        /// Accepts both ';' and ',' between server addresses.
        /// </summary>
        private static char[] serverSeparators = new[] {';', ','};

        #endregion
    }
}
