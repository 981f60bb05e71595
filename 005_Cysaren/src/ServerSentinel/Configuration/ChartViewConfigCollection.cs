using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Configuration {

  /// <summary>
  /// Class <see cref="ChartViewConfigCollection"/> holds the <see cref="ChartViewConfig"/> instances keyed by sensor guid.
  /// </summary>
  [Serializable]
  [XmlRoot("ChartViews")]
  public sealed class ChartViewConfigCollection : Dictionary<Guid, ChartViewConfig>, IXmlSerializable {

    /// <summary>
    /// Throws KeyNotFoundException when the sensor has no entry; check with Contains first.
    /// </summary>
    public ChartViewConfig this[Sensor pSensor] {
      get { return base[pSensor.Guid]; }
      set { base[pSensor.Guid] = value; }
    }

    public ChartViewConfigCollection()
      : base() {
    }

    /// <summary>
    /// Needed so Dictionary's binary serialization can rebuild the collection.
    /// </summary>
    ChartViewConfigCollection(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
      : base(pInfo, pContext) {
    }

    /// <summary>
    /// Adds the specified <see cref="ChartViewConfig"/> instance to the collection. 
    /// </summary>
    public void Add(ChartViewConfig pChartViewConfig) {

      if(pChartViewConfig == null) throw new ArgumentNullException(nameof(pChartViewConfig));

      // The sensor guid is the key, so a second config for the same sensor throws instead of
      // replacing the first.
      base.Add(pChartViewConfig.SensorGuid, pChartViewConfig);
    }

    /// <summary>
    /// Determines whether the collection contains instance associated with the <paramref name="pSensor"/>.
    /// </summary>
    /// <param name="pSensor"><see cref="Sensor"/> instance for which to check whether a configuration is registered.</param>
    /// <returns><b>true</b> if <paramref name="pSensor"/> is found; otherwise, <b>false</b>.</returns>
    public bool Contains(Sensor pSensor) {

      if(pSensor == null) throw new ArgumentNullException(nameof(pSensor));

      return ContainsKey(pSensor.Guid);
    }

    #region Interface IXmlSerializable

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
      return null;
    }

    void IXmlSerializable.ReadXml(System.Xml.XmlReader pReader) {

      pReader.MoveToContent();

      // An empty element leaves the collection unchanged; entries loaded earlier stay.
      if(pReader.ReadStartElementEX()) {

        var serializer = new XmlSerializer(typeof(ChartViewConfig));
        ChartViewConfig chartViewConfig;

        while(pReader.NodeType != System.Xml.XmlNodeType.EndElement) {
          // Anything that doesn't come back as a ChartViewConfig turns into null, and Add then
          // throws ArgumentNullException.
          chartViewConfig = serializer.Deserialize(pReader) as ChartViewConfig;
          // A duplicate SensorGuid in the file throws here and stops the load.
          Add(chartViewConfig);
          pReader.MoveToContent();
        }

        pReader.ReadEndElement();
      }

    }

    void IXmlSerializable.WriteXml(System.Xml.XmlWriter pWriter) {

      var serializer = new XmlSerializer(typeof(ChartViewConfig));

      // Only the values are written, because each config carries its own SensorGuid and that
      // rebuilds the keys on read.
      Values.ForEach(_ => serializer.Serialize(pWriter, _));
    }

    #endregion Interface IXmlSerializable
  }
}
