/*
 * Holds what one SMTP check found, as SmtpSensor.Check fills it: the greeting, whether EHLO was
 * accepted and its keyword lines, the SIZE limit, the SASL mechanisms and a session id for each
 * check. Each value is a read-only data contract member offered to the template engine under the
 * sensor-data group. The string setters cut their input to fixed lengths, so every writer stays
 * within them.
 */
namespace Cysaren.ServerSentinel.Sensors
{
  using System.Runtime.Serialization;
  using System.ComponentModel;
  using LumiSoft.Net.SMTP.Client;
  using Cysaren.ExtensionMethods;
  using Cysaren.DataModel.Attributes;
  using Cysaren.ServerSentinel.Converter;
  using Jam.TemplateEngine;

  [DataContract]
  public class SmtpSensorData : NetworkSensorData
  {
    #region Declarations

    private const string PropertyNameHlo = "GreetingText";
    private const string PropertyNameEsmtpSupported = "EsmtpSupported";
    private const string PropertyNameEsmtpFeatures  = "EsmtpFeatures";
    private const string PropertyNameSessionId = "SessionId";
    private const string PropertyNameMaxSize = "MaxAllowedMessageSize";
    private const string PropertyNameSaslAuthMethods = "SaslAuthMethods";

    /// <summary>
    /// Check writes an empty string to esmtpFeatures when EHLO was not accepted.
    /// </summary>
    private string esmtpFeatures;
    private string greetingText;
    private string saslAuthMethods;
    private string sessionId;
    private bool   esmtpSupported;
    private int    maxAllowedMessageSize;

    #endregion

    #region Properties

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameEsmtpFeatures, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string EsmtpFeatures
    {
      get { return this.esmtpFeatures; }
      // 2048 is the same length Check cuts to before assigning, so Check's value passes through
      // unchanged.
      set { this.esmtpFeatures = value.Truncate(2048); }
    }

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameEsmtpSupported, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual bool EsmtpSupported
    {
      get { return this.esmtpSupported; }
      set { this.esmtpSupported = value; }
    }

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameHlo, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string GreetingText
    {
      get { return this.greetingText; }
      // Check joins the greeting lines with new lines before it assigns them, so a long greeting
      // loses its last lines first.
      set { this.greetingText = value.Truncate(256); }
    }

    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Validation(Minimum = "0")]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameMaxSize, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual int MaxAllowedMessageSize
    {
      get { return this.maxAllowedMessageSize; }
      // Check stores the server's SIZE limit clamped to int.MaxValue before the cast, so a larger
      // limit shows as int.MaxValue.
      set { this.maxAllowedMessageSize = value; }
    }

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameSaslAuthMethods, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string SaslAuthMethods
    {
      get { return this.saslAuthMethods; }
      // The mechanism names arrive separated by single spaces.
      set { this.saslAuthMethods = value.Truncate(2048); }
    }

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SmtpSensorData), PropertyNameSessionId, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string SessionId
    {
      get { return this.sessionId; }
      // A GUID string has 36 characters, well under 256. The same id appears in the check's debug
      // log line.
      set { this.sessionId = value.Truncate(256); }
    }

    #endregion
  }
}
