namespace Cysaren.ServerSentinel.Sensors
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using System.Net.Sockets;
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
  using Cysaren.ServerSentinel.Net.Mail;
  using Cysaren.DataModel.Sensors;
  using MailKit;
  using MailKit.Net.Smtp;
  using MailKit.Security;

  /// <summary>
  /// Stored as a joined subclass of NetworkAuthenticateSensor, keyed by the
  /// NetworkAuthenticateSensor_Id column.
  /// </summary>
  [DataContract]
  [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
  [Key(1, Column = "NetworkAuthenticateSensor_Id")]
  [SentinelObject(HelpUrl = "Sensors_SmtpSensor.html")]
  [TypeCategory(SensorCategory.Mail)]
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

    /// <summary>
    /// Connects to the SMTP server (plain, SSL or STARTTLS), logs in when a credential is set, and records the
    /// greeting, the EHLO features, the SIZE limit and the SASL methods; then says QUIT. No mail is sent.
    /// </summary>
    public override CheckResult Check()
    {
      SmtpSensorData data = (SmtpSensorData)this.SensorData;

      using (var recorder = new MailProtocolRecorder(new MailKitLogger(Logger)))
      using (var client = new SmtpClient(recorder))
      {
        try
        {
          client.ServerCertificateValidationCallback = ValidateRemoteCertificate;
          // The registered DNS host name is the name this machine gives in EHLO/HELO.
          if (RegisteredDnsHostname.IsNotNullOrEmpty())
            client.LocalDomain = RegisteredDnsHostname;

          // The session id names this check's connection in the protocol log.
          string sessionId = Guid.NewGuid().ToString();
          Logger.DebugFormat("SMTP session {0}: {1}:{2}, {3}", sessionId, RemoteHost, RemotePort, Encryption);
          client.Connect(RemoteHost, RemotePort, Encryption.ToSecureSocketOptions());

          if (Credential != null)
            client.Authenticate(Credential.Username, Credential.PasswordPlain);

          // The values are cut to the mapped column lengths (2048 for the lists, 256 for greeting and session id).
          data.SessionId = sessionId.Truncate(256);
          data.GreetingText = string.Join(Environment.NewLine, recorder.Greeting.Select(SslModeExtensions.ReplyText)).Truncate(256);

          // The last EHLO reply counts (after STARTTLS the client says EHLO again); its first line is the
          // server's name, the others are the ESMTP keywords. A server that refuses EHLO is spoken to with HELO.
          IList<string> ehlo = recorder.GetLastReply("EHLO");
          data.EsmtpSupported = ehlo != null && ehlo.Count > 0 && ehlo[0].StartsWith("250", StringComparison.Ordinal);
          data.EsmtpFeatures = data.EsmtpSupported
                                 ? string.Join(Environment.NewLine, ehlo.Skip(1).Select(SslModeExtensions.ReplyText)).Truncate(2048)
                                 : string.Empty;
          data.MaxAllowedMessageSize = (int)Math.Min(client.MaxSize, int.MaxValue);
          data.SaslAuthMethods = string.Join(" ", client.AuthenticationMechanisms).Truncate(2048);

          client.Disconnect(true);
          return new CheckResult(SensorStatus.OK);
        }
        catch (SocketException e)
        {
          return NotReachable(e);
        }
        catch (IOException e)
        {
          return NotReachable(e);
        }
        catch (TimeoutException e)
        {
          return NotReachable(e);
        }
        catch (SmtpCommandException e)
        {
          return ServerError(e);
        }
        catch (SmtpProtocolException e)
        {
          return ServerError(e);
        }
        catch (AuthenticationException e)
        {
          return ServerError(e);
        }
        catch (SslHandshakeException e)
        {
          return ServerError(e);
        }
        catch (NotSupportedException e)
        {
          // STARTTLS asked of a server that does not offer it.
          return ServerError(e);
        }
      }
    }

    private CheckResult NotReachable(Exception pException)
    {
      string message = SmtpSensorResources.Exception_ServerIsNotReachable.FormatString(RemoteHost, RemotePort, pException.Message);
      Logger.Info(message);
      return new CheckResult(message, pException, SensorStatus.ERROR);
    }

    private CheckResult ServerError(Exception pException)
    {
      string message = SmtpSensorResources.Exception_UnableToCheck0ServerServerReturnsError.FormatString(RemoteHost, pException.Message);
      Logger.Info(message);
      return new CheckResult(message, pException, SensorStatus.ERROR);
    }

    #endregion

    #endregion
  }
}
