/*
 * Holds the values that one POP3 check records: server texts, the message count and the total
 * message size. Each property is a data contract member, is shown read-only, and is offered to the
 * template engine under the sensor-data group with the name in its matching constant. The two
 * numbers are marked important and are validated to be at least zero.
 */
namespace Cysaren.ServerSentinel.Sensors
{
  using System.Runtime.Serialization;
  using System.ComponentModel;
  using Cysaren.ServerSentinel.Converter;
  using Cysaren.DataModel.Attributes;
  using Jam.TemplateEngine;

  [DataContract]
  public class Pop3SensorData : NetworkSensorData
  {
    /// <summary>
    /// These strings name the values as template sources; each one is passed to one
    /// TemplateEngineSource attribute below.
    /// </summary>
    private const string PropertyNameExtCap               = "ExtendedCapabilities";
    private const string PropertyNameGrtText              = "GreetingText";
    private const string PropertyNameNumMes               = "NumberOfMessages";
    private const string PropertyNameSizeMes              = "SizeOfMessages";

    private string extendedCapabilities;
    private string greetingText;
    private int    numberOfMessages;
    private long   sizeOfMessages;

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(Pop3SensorData), PropertyNameExtCap, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string ExtendedCapabilities
    {
      get { return this.extendedCapabilities; }
      // The setters store the text as given, with no length limit.
      set { this.extendedCapabilities = value; }
    }

    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(Pop3SensorData), PropertyNameGrtText, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string GreetingsText
    {
      get { return this.greetingText; }
      set { this.greetingText = value; }
    }

    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [Validation(Minimum = "0")]
    [TemplateEngineSource(typeof(Pop3SensorData), PropertyNameNumMes, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual int NumberOfMessagesTotal
    {
      get { return this.numberOfMessages; }
      set { this.numberOfMessages = value; }
    }

    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [Validation(Minimum = "0")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [TemplateEngineSource(typeof(Pop3SensorData), PropertyNameSizeMes, "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual long SizeMessagesTotal
    {
      get { return this.sizeOfMessages; }
      set { this.sizeOfMessages = value; }
    }
  }
}
