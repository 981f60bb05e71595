using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Jam.Reflection;


namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
  /// <summary>
  ///   The saved layout of a sensor's chart: the visibility of each series and the state of each pane,
  ///   written beside the table's GridLayout.
  /// </summary>
  public sealed class ChartLayout : IXmlSerializable
  {
    private readonly IList<SeriesInfo> series = new List<SeriesInfo>();

    private readonly IList<PaneInfo> panes = new List<PaneInfo>();


    public ICollection<SeriesInfo> SeriesInfoCollection { get { return series; } }

    public ICollection<PaneInfo> PaneInfoCollection { get { return panes; } }

    public static ChartLayout Deserialize(String pFilePath)
    {
      var serializer = new XmlSerializer(typeof(ChartLayout));
      using (var xtr = new XmlTextReader(pFilePath))
      {
        // No resolver is set, so DTDs and external entities named in the layout file are not
        // fetched while reading.
        xtr.XmlResolver = null;
        return (ChartLayout)serializer.Deserialize(xtr);
      }
    }

    public void Serialize(string pFilePath)
    {
      var serializer = new XmlSerializer(typeof(ChartLayout));
      using (var xtw = new XmlTextWriter(pFilePath, Encoding.Default))
      {
        xtw.Formatting = Formatting.Indented;
        serializer.Serialize(xtw, this);
      }
    }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader pReader)
    {
      pReader.MoveToContent();
      // An empty <ChartLayout/> must still be consumed, or the caller's reader stays on it; both
      // lists then stay empty.
      if (pReader.IsEmptyElement)
      {
        pReader.ReadStartElement();
        return;
      }
      pReader.ReadStartElement();

      // The order must match WriteXml. ReadCollection skips, without consuming, any element other
      // than the one it is asked for.
      ReadCollection(pReader, "SeriesCollection", series);
      ReadCollection(pReader, "PanesCollection", panes);

      pReader.ReadEndElement();
    }

    private static void ReadCollection<T>(XmlReader pReader, string pName, ICollection<T> pItems)
    {
      pReader.MoveToContent();
      // A missing collection leaves its list empty and consumes nothing, so a file without it
      // still loads.
      if (pReader.NodeType != XmlNodeType.Element || pReader.LocalName != pName)
        return;
      if (pReader.IsEmptyElement)
      {
        pReader.ReadStartElement();
        return;
      }

      XmlSerializer serializer = ReflectionUtils.GetXmlSerializer(typeof(T));
      pReader.ReadStartElement(pName);
      pReader.MoveToContent();
      // Each item's serializer consumes its whole element. MoveToContent skips whitespace and
      // comments between items. Items are appended, never replacing what the list already holds.
      while (pReader.NodeType != XmlNodeType.EndElement)
      {
        pItems.Add((T)serializer.Deserialize(pReader));
        pReader.MoveToContent();
      }
      pReader.ReadEndElement();
    }

    void IXmlSerializable.WriteXml(XmlWriter pWriter)
    {
      // ReadXml never reads or checks this attribute.
      pWriter.WriteAttributeString("Version", "4.2.2.726");
      WriteCollection(pWriter, "SeriesCollection", series);
      WriteCollection(pWriter, "PanesCollection", panes);
    }

    private static void WriteCollection<T>(XmlWriter pWriter, string pName, IEnumerable<T> pItems)
    {
      pWriter.WriteStartElement(pName);
      var xsn = new XmlSerializerNamespaces();
      // Mapping the empty prefix to the empty namespace keeps xmlns:xsi and xmlns:xsd declarations
      // off every item element.
      xsn.Add(String.Empty, String.Empty);
      var serializer = ReflectionUtils.GetXmlSerializer(typeof(T));
      foreach (var item in pItems)
        serializer.Serialize(pWriter, item, xsn);
      pWriter.WriteEndElement();
    }
  }
}
