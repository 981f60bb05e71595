/*
 * Describes one chart series: its source property, display name, value extractor from sensor data,
 * Y axis, pane, legend marker and visibility. Visibility is the only property that can change
 * after construction, and it is stored through the observable base, so bindings can react to it.
 * The XML form saves only the property name and visibility. An instance built by the parameterless
 * constructor therefore gets only those two values from ReadXml.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Jam.Observables;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
  [Serializable]
  [XmlRoot("Series")]
  public sealed class SeriesInfo : ObservableObject, IXmlSerializable {
    public string AxisYName { get; private set; }

    public string DisplayName { get; private set; }

    public Func<SensorData, ComplexValue> GetValue { get; private set; }

    public bool IsVisible {
      // The base qualifier is needed because the GetValue property of this class hides the
      // inherited method of the same name.
      get { return base.GetValue<bool>(); }
      set { SetValue(value); }
    }  //IsVisible

    public LegendMarker LegendMarker { get; private set; }

    public string PaneName { get; private set; }

    public string PropertyName { get; private set; }

    public SeriesType Type { get; private set; }

    private SeriesInfo() { }

    public SeriesInfo(SeriesType pType, string pPropertyName, string pDisplayName, Func<SensorData, ComplexValue> pGetValue, string pAxisYName, string pPaneName, LegendMarker pLegendMarker, bool pIsVisible) {
      this.Type = pType;
      this.PropertyName = pPropertyName;
      this.AxisYName = pAxisYName;
      this.PaneName = pPaneName;
      this.DisplayName = pDisplayName;
      this.GetValue = pGetValue;
      this.IsVisible = pIsVisible;
      this.LegendMarker = pLegendMarker;
    } //ctor

    XmlSchema IXmlSerializable.GetSchema() {
      return null;
    } //GetSchema

    /// <summary>
    /// For an empty element such as Series with only a Property attribute, ReadStartElement
    /// consumes the whole element, so ReadEndElement is skipped and visibility stays false.
    /// </summary>
    void IXmlSerializable.ReadXml(XmlReader pReader) {
      pReader.MoveToContent();
      this.PropertyName = pReader.GetAttribute("Property");
      var aIsEmpty = pReader.IsEmptyElement;
      pReader.ReadStartElement();
      if (!aIsEmpty) {
        // Boolean.Parse reads the True or False text that WriteXml writes, and throws
        // FormatException on anything else.
        this.IsVisible = Boolean.Parse(pReader.ReadElementString("IsVisible"));
        pReader.ReadEndElement();
      } //if
    } //ReadXml

    void IXmlSerializable.WriteXml(XmlWriter pWriter) {
      pWriter.WriteAttributeString("Property", this.PropertyName);
      // The invariant culture writes the same True or False text on every machine.
      pWriter.WriteElementString("IsVisible", this.IsVisible.ToString(CultureInfo.InvariantCulture));
    } //WriteXml
  } //SeriesInfo
} //Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
