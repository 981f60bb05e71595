/*
 * Holds the ordered list of grid column settings and saves or loads it as XML through its own
 * IXmlSerializable code. Serialize and Deserialize wrap an XmlSerializer around a file. That
 * serializer calls WriteXml and ReadXml, which place the columns inside a ColumnsCollection
 * element and write each one with a ColumnInfo serializer from ReflectionUtils.
 */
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
  public sealed class GridLayout : IXmlSerializable
  {
    private readonly IList<ColumnInfo> ary = new List<ColumnInfo>();


    public ICollection<ColumnInfo> ColumnInfoCollection { get { return ary; } }

    public static GridLayout Deserialize(String pFilePath)
    {
      var serializer = new XmlSerializer(typeof(GridLayout));
      using (var xtr = new XmlTextReader(pFilePath))
      {
        // With no resolver, the reader does not fetch external DTDs or entities that the file
        // refers to.
        xtr.XmlResolver = null;
        return (GridLayout)serializer.Deserialize(xtr);
      }
    }

    public void Serialize(string pFilePath)
    {
      var serializer = new XmlSerializer(typeof(GridLayout));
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
      Boolean isEmpty;
      pReader.MoveToContent();
      {
        var version = pReader.GetAttribute("Version");

        // An empty root element has no children and no end tag, so reading stops right after its
        // start element.
        isEmpty = pReader.IsEmptyElement;
        pReader.ReadStartElement();
        if (isEmpty)
          return;
      }

      XmlSerializer serializer = ReflectionUtils.GetXmlSerializer(typeof(ColumnInfo));
      {
        pReader.ReadStartElement("ColumnsCollection");
        // Each pass consumes one ColumnInfo element. MoveToContent skips whitespace so the loop
        // can see the closing ColumnsCollection tag.
        while (pReader.NodeType != XmlNodeType.EndElement)
        {
          var columnInfo = (ColumnInfo)serializer.Deserialize(pReader);
          ary.Add(columnInfo);

          pReader.MoveToContent();
        }

        pReader.ReadEndElement();
      }

      // Consumes the root's end tag, leaving the reader after the whole GridLayout element.
      pReader.ReadEndElement();
    }

    void IXmlSerializable.WriteXml(XmlWriter pWriter)
    {
      pWriter.WriteAttributeString("Version", "4.2.2.726");
      {
        pWriter.WriteStartElement("ColumnsCollection");
        {
          var xsn = new XmlSerializerNamespaces();
          // Mapping an empty prefix to an empty namespace keeps the xsi and xsd declarations off
          // each ColumnInfo element.
          xsn.Add(String.Empty, String.Empty);
          var serializer = ReflectionUtils.GetXmlSerializer(typeof(ColumnInfo));

          // Columns are written in list order, which ReadXml restores by appending them in the
          // order it reads them.
          foreach (var item in ary)
            serializer.Serialize(pWriter, item, xsn);
        }

        pWriter.WriteEndElement();
      }
    }
  }
}
