namespace Cysaren.ServerSentinel.Sensors
{
  using System.ComponentModel;
  using System.Runtime.Serialization;
  using System.Xml.Serialization;
  using Cysaren.ExtensionMethods;
  using Cysaren.DataModel.Attributes;
  using Cysaren.DataModel.Interfaces;
  using Jam.TemplateEngine;
  using Jam.Diagnostics.Logging;
  using NHibernate.Mapping.Attributes;
  using LumiSoft.Net;
  using Cysaren.ServerSentinel.Attributes;
  using Cysaren.ServerSentinel.Group;

  /// <summary>
  /// Stored as a joined subclass of NetworkAuthenticateSensor, keyed by the
  /// NetworkAuthenticateSensor_Id column.
  /// </summary>
  [DataContract]
  [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
  [Key(1, Column = "NetworkAuthenticateSensor_Id")]
  [SentinelObject(HelpUrl = "Sensors_SmtpSensor.html")]
  [TypeCategory(SensorCategory.ConnectionServers)]
  public class SmtpSensor : NetworkAuthenticateSensor, IProvideInitialSetup
  {
    #region Declarations

    private const string PropertyNameReg = "RegisteredDnsHostname";
    private static readonly ILog Logger = LogManager.GetLogger(typeof(SmtpSensor));

    private string regsitredDnsHostname;
    private bool useTls;

    #endregion

    #region Properties

    [DataMember]
    [DefaultValue(null)]
    [PropertyAttribute(Length = 255)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameReg, "Sensor")]
    public virtual string RegisteredDnsHostname
    {
      get { return this.regsitredDnsHostname; }
      // Cut to 255 characters to match the mapped column Length of 255.
      set { this.regsitredDnsHostname = value.Truncate(255); }
    }

    /// <summary>
    /// Hidden from XML; Encryption is the serialized form of the SSL and TLS flags.
    /// </summary>
    [XmlIgnore]
    public override bool UseSSL
    {
      get { return base.UseSSL; }
      set { base.UseSSL = value; }
    }

    /// <summary>
    /// Persisted by NHibernate but not by XML or the data contract; Encryption carries it there.
    /// </summary>
    [PropertyAttribute(0)]
    [XmlIgnore]
    public virtual bool UseTLS
    {
      get { return useTls; }
      set { useTls = value; }
    }

    [DataMember]
    [DefaultValue(SslMode.None)]
    public virtual SslMode Encryption
    {
      // SSL wins if both flags are set, so UseSSL true with UseTLS true reads as SslMode.SSL.
      get
      {
        if (UseSSL) return SslMode.SSL;
        if (UseTLS) return SslMode.TLS;
        
        return SslMode.None;
      }
      set
      {
        // The early return leaves the flags alone when the derived mode already matches, so an
        // existing SSL-over-TLS pair is not rewritten.
        if (Encryption == value) return;

        // Both flags are always assigned, so at most one stays true; None clears both.
        this.UseSSL = value == SslMode.SSL;
        this.UseTLS = value == SslMode.TLS;
      }
    }

    #endregion

    #region Constructors

    #endregion
    
    #region Methods

    #region IProvideInitialSetup Members

    /// <summary>
    /// Defaults for a new sensor: the local host on the standard SMTP port with TLS.
    /// </summary>
    public virtual void SetupInitialValues()
    {
      RemoteHost = "localhost";
      RemotePort = WellKnownPorts.SMTP;
      Encryption = SslMode.TLS;
    }

    #endregion

    #region Override from BaseSensor

    public override SensorData CreateSensorData()
    {
      return new SmtpSensorData();
    }

    #endregion

    #endregion
  }
}
