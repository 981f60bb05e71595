using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using LumiSoft.Net;
using LumiSoft.Net.IMAP.Client;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Checks a given POP3 mailbox for the presence of mail
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
    [Key(1, Column = "NetworkAuthenticateSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_Pop3Sensor.html")]
    [TypeCategory(SensorCategory.MessageQueue)]
    [DataContract]
    public class Pop3Sensor : NetworkAuthenticateSensor
    {
        #region Private static fields
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Pop3Sensor));
        #endregion

        #region Public properties
        /// <summary>
        /// Use SSL
        /// </summary>
        [XmlIgnore]
        public override bool UseSSL
        {
            get
            {
                return base.UseSSL;
            }

            set
            {
                base.UseSSL = value;
            }
        }

        /// <summary>
        /// Use TLS
        /// </summary>
        [Property(0)]
        [XmlIgnore]
        public virtual bool UseTLS { get; set; }

        [DefaultValue(SslMode.None)]
        [DataMember]
        public virtual SslMode Encryption
        {
            get
            {
                // SSL wins over TLS when both flags are set, as in the IMAP sensor.
                if (UseSSL)
                {
                    return SslMode.SSL;
                }

                if (UseTLS)
                {
                    return SslMode.TLS;
                }

                return SslMode.None;
            }

            set
            {
                // An unchanged mode returns early so both flags keep their current values.
                if (Encryption == value)
                {
                    return;
                }

                // At most one flag ends up true; SslMode.None clears both.
                UseSSL = value == SslMode.SSL;
                UseTLS = value == SslMode.TLS;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the Pop3Sensor class.
        /// </summary>
        public Pop3Sensor()
        {
            RemoteHost = "localhost";
            // UseSSL is set directly in the constructor, giving implicit SSL on the POP3-over-SSL
            // port below.
            UseSSL = true;
            RemotePort = WellKnownPorts.POP3_SSL;
        }
        
        public override SensorData CreateSensorData()
        {
            return new Pop3SensorData();
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation relation = new ConditionRelation();
            relation.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            // A count is never negative, so "greater than or equal to 0" is true on every reading
            // and the default mail action runs each time the condition is checked.
            relation.Criterion = new BinaryCriterion(nameof(Pop3SensorData.NumberOfMessagesTotal), BinaryOperator.GreaterThanOrEqual, 0);
            relation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return relation;
        }
    }
}
