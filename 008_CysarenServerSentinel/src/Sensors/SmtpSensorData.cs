/*
 * Holds the results an SMTP sensor records, such as the server greeting, its ESMTP features and
 * the SASL methods it offers, and describes them in three places. Attributes give each property a
 * localized name, a description and an icon. SmtpSensorDataMapping stores the properties through
 * NHibernate, and SmtpSensorDataResourceMapping attaches display names and descriptions from
 * SmtpSensorDataResources. None of these is derived from the others, so a property added or
 * renamed here must be changed in all three.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Jam.ComponentModel;
using Jam.ResourceUtils;
using Jam.TemplateEngine;
using LumiSoft.Net.SMTP;
using LumiSoft.Net.SMTP.Client;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Sensor data for <see cref="SmtpSensor">SMTP sensors</see>.
	/// </summary>
	[DataContract]
	public class SmtpSensorData : NetworkSensorData
	{
        /// <summary>
        /// ReadOnly(true) only locks the value in property grids; code can still set it through the
        /// public setter. The resource keys in these attributes are plain strings, so a renamed
        /// resource entry is not caught at compile time.
        /// </summary>
        [DataMember, ReadOnly(true)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_EsmtpFeatures_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_EsmtpFeatures_Description")]
        [TemplateEngineSource(typeof(SmtpSensorData), "EsmtpFeatures", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("network16")]
		public virtual string EsmtpFeatures { get; set; }

	    /// <summary>
	    /// DefaultValue(false) tells designers which value counts as the default; it does not set
	    /// the property, which starts false anyway as a bool.
	    /// </summary>
	    [DataMember, ReadOnly(true), DefaultValue(false)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_EsmtpSupported_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_EsmtpSupported_Description")]
        [TemplateEngineToolStripIcon("book16")]
		public virtual bool EsmtpSupported { get; set; }

        [DataMember, ReadOnly(true)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_GreetingText_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_GreetingText_Description")]
        [TemplateEngineSource(typeof(SmtpSensorData), "GreetingText", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("text16")]
		public virtual string GreetingText { get; set; }

        /// <summary>
        /// The N0 format shows the size with group separators and no decimals, so 10485760 renders
        /// as 10,485,760 under an English culture. DefaultValue(0) matches the int's own starting
        /// value.
        /// </summary>
        [DataMember, ReadOnly(true), DefaultValue(0)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_MaxAllowedMessageSize_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_MaxAllowedMessageSize_Description")]
        [TemplateEngineFormatter("{0:N0}")]
        [TemplateEngineToolStripIcon("item16")]
		public virtual int MaxAllowedMessageSize { get; set; }

        [DataMember, ReadOnly(true)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_SaslAuthMethods_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_SaslAuthMethods_Description")]
        [TemplateEngineSource(typeof(SmtpSensorData), "SaslAuthMethods", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("text16")]
		public virtual string SaslAuthMethods { get; set; }

        [DataMember, ReadOnly(true)]
        [LocalizedDisplayName(typeof(SmtpSensorDataResources), "Property_SessionId_DisplayName")]
        [LocalizedDescription(typeof(SmtpSensorDataResources), "Property_SessionId_Description")]
        [TemplateEngineSource(typeof(SmtpSensorData), "SessionId", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("key16")]
		public virtual string SessionId { get; set; }
	}

    #region Mapping


    /// <summary>
    /// Mapping class for <see cref="SmtpSensorData"/>.
    /// </summary>
    public class SmtpSensorDataMapping : UnionSubclassMapping<SmtpSensorData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmtpSensorDataMapping" /> class.
        /// </summary>
        public SmtpSensorDataMapping()
        {
            // These lengths set the string column sizes in the mapping: 2048 for EsmtpFeatures and
            // SaslAuthMethods, and 256 for GreetingText and SessionId.
            Property(x => x.EsmtpFeatures, z => z.Length(2048));
            // Properties given no length here use NHibernate's default column settings for their
            // type.
            Property(x => x.EsmtpSupported);
            Property(x => x.GreetingText, z => z.Length(256));
            Property(x => x.MaxAllowedMessageSize);
            Property(x => x.SaslAuthMethods, z => z.Length(2048));
            Property(x => x.SessionId, z => z.Length(256));
        }
    }

    #endregion

    #region ResourceMapping


    /// <ignore />
    public class SmtpSensorDataResourceMapping : ResourceMapping<SmtpSensorData>
    {
        /// <ignore />
        public SmtpSensorDataResourceMapping()
        {
            // The type-level name and description come first. Each Member call below then pairs
            // one property with its resource strings, the same entries that the property
            // attributes name as string keys, so the two must be kept in step.
            DisplayName = SmtpSensorDataResources.Type_DisplayName;
            Description = SmtpSensorDataResources.Type_Description;
            Member(x => x.EsmtpFeatures, z => { z.DisplayName = SmtpSensorDataResources.Property_EsmtpFeatures_DisplayName; z.Description = SmtpSensorDataResources.Property_EsmtpFeatures_Description; });
            Member(x => x.EsmtpSupported, z => { z.DisplayName = SmtpSensorDataResources.Property_EsmtpSupported_DisplayName; z.Description = SmtpSensorDataResources.Property_EsmtpSupported_Description; });
            Member(x => x.GreetingText, z => { z.DisplayName = SmtpSensorDataResources.Property_GreetingText_DisplayName; z.Description = SmtpSensorDataResources.Property_GreetingText_Description; });
            Member(x => x.MaxAllowedMessageSize, z => { z.DisplayName = SmtpSensorDataResources.Property_MaxAllowedMessageSize_DisplayName; z.Description = SmtpSensorDataResources.Property_MaxAllowedMessageSize_Description; });
            Member(x => x.SaslAuthMethods, z => { z.DisplayName = SmtpSensorDataResources.Property_SaslAuthMethods_DisplayName; z.Description = SmtpSensorDataResources.Property_SaslAuthMethods_Description; });
            Member(x => x.SessionId, z => { z.DisplayName = SmtpSensorDataResources.Property_SessionId_DisplayName; z.Description = SmtpSensorDataResources.Property_SessionId_Description; });
        }
    }


    #endregion
}
