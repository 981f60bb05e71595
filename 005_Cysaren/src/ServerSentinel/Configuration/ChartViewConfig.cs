using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Configuration {
  /// <summary>
  /// Class <see cref="ChartViewConfig"/> provides configuration data for the <see cref="Sensor.ViewChart()"/>  view.
  /// </summary>
  [XmlRoot("ChartView")]
  public sealed class ChartViewConfig : KeyedCollection<string, ChartDataConfig>, IXmlSerializable {

    string mName;
    /// <summary>
    /// Gets the name of the sensor associated with these data.
    /// </summary>
    public string Name {
      get { return mName; }
      private set { mName = value; }
    }

    Guid mSensorGuid;
    /// <summary>
    /// Gets the Guid of the sensor associated with these data.
    /// </summary>
    public Guid SensorGuid {
      get { return mSensorGuid; }
      private set { mSensorGuid = value; }
    }

    public ChartViewConfig()
      : base() {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ChartViewConfig"/> for sensor <paramref name="pSensor"/>.
    /// </summary>
    /// <param name="pSensor">Sensor instance for which chart view configuration is created.</param>
    public ChartViewConfig(Sensor pSensor)
      : base() {
      Name = pSensor.Name;
      SensorGuid = pSensor.Guid;
    }

    /// <summary>
    /// Items are keyed by ID, so two items with the same ID can't both be added, and adding the
    /// second throws.
    /// </summary>
    protected override string GetKeyForItem(ChartDataConfig pItem) {
      return pItem.ID;
    }

    #region Interface IXmlSerializable

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
      return null;
    }

    void IXmlSerializable.ReadXml(System.Xml.XmlReader pReader) {

      pReader.MoveToContent();

      // Attribute names come from the property names, so renaming Name, SensorGuid or ID changes
      // the XML format and older files no longer load.
      Name = pReader.GetAttribute(this.GetPropertyName(_ => _.Name));
      // Guid.Parse throws when the attribute is missing or malformed, so the whole read fails.
      SensorGuid = Guid.Parse(pReader.GetAttribute(this.GetPropertyName(_ => _.SensorGuid)));

      // An empty element is skipped, which leaves the collection with no items.
      if(pReader.ReadStartElementEX()) {

        var serializer = new XmlSerializer(typeof(ChartDataConfig));
        ChartDataConfig chartDataConfig;

        while(pReader.NodeType != System.Xml.XmlNodeType.EndElement) {
          // A child that deserializes to null would make GetKeyForItem throw.
          chartDataConfig = serializer.Deserialize(pReader) as ChartDataConfig;
          Add(chartDataConfig);
          // Skips whitespace between children so the loop test looks at the next element or the
          // closing tag.
          pReader.MoveToContent();
        }

        pReader.ReadEndElement();
      }
    }

    void IXmlSerializable.WriteXml(System.Xml.XmlWriter pWriter) {

      // WriteXml writes only attributes and children; the serializer writes the enclosing element
      // itself.
      pWriter.WriteAttributeString(this.GetPropertyName(_ => _.Name), Name);
      pWriter.WriteAttributeString(this.GetPropertyName(_ => _.SensorGuid), SensorGuid.ToString());

      var serializer = new XmlSerializer(typeof(ChartDataConfig));

      Items.ForEach(_ => serializer.Serialize(pWriter, _));
    }

    #endregion Interface IXmlSerializable
  }


  /// <summary>
  /// Class <see cref="ChartDataConfig"/> provides configuration data for data in the <see cref="ChartViewConfig"/> class.
  /// </summary>
  [XmlRoot("Data")]
  public sealed class ChartDataConfig : IXmlSerializable {

    string mID;
    /// <summary>
    /// Gets the ID of the data represented by these data.
    /// </summary>
    public string ID {
      get { return mID; }
    }

    bool mIsVisible;
    /// <summary>
    /// Gets/Sets whether data value is displayed.
    /// </summary>
    public bool IsVisible {
      get { return mIsVisible; }
      set { mIsVisible = value; }
    }

    /// <summary>
    /// The private parameterless constructor is for XmlSerializer, which fills ID through ReadXml.
    /// </summary>
    ChartDataConfig() {
    }

    public ChartDataConfig(string pId) {
      mID = pId;
    }

    #region Interface IXmlSerializable

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
      return null;
    }

    void IXmlSerializable.ReadXml(System.Xml.XmlReader pReader) {

      pReader.MoveToContent();

      mID = pReader.GetAttribute(this.GetPropertyName(_ => _.ID));

      if(pReader.ReadStartElementEX()) {
        // IsVisible is read as the single child element; any other content in its place makes the
        // read fail.
        this.mIsVisible = pReader.ReadElementContentAsBoolean();
        pReader.ReadEndElement();
      }
    }

    void IXmlSerializable.WriteXml(System.Xml.XmlWriter pWriter) {

      pWriter.WriteAttributeString(this.GetPropertyName(_ => _.ID), mID);
      // Writes the literal "true" or "false" so ReadElementContentAsBoolean can read the value
      // back.
      pWriter.WriteElementString(this.GetPropertyName(_ => _.IsVisible), mIsVisible ? "true" : "false");
    }
    #endregion Interface IXmlSerializable
  }
}
