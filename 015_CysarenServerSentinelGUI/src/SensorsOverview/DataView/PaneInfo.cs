/*
 * Holds a pane's series type and state and maps them to XML by hand, with the type as an attribute
 * of the Pane element and the state as a child element; ReadXml expects exactly that shape.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    [Serializable]
    [XmlRoot("Pane")]
    public sealed class PaneInfo : IXmlSerializable
    {
        private PaneState _State;
        public PaneState State
        {
            get { return _State; }
            set { _State = value; }
        }

        private SeriesType _Type;
        public SeriesType Type
        {
            get { return _Type; }
            private set { _Type = value; }
        }

        /// <summary>
        /// Leaves Type and State at their defaults until ReadXml fills them during deserialization.
        /// </summary>
        private PaneInfo()
        {
        }

        public PaneInfo(SeriesType pType)
        {
            Type = pType;
        }

        #region IXmlSerializable

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader pReader)
        {
            pReader.MoveToContent();
            // Enum.Parse throws if the Type attribute is missing or names no SeriesType member.
            Type = (SeriesType)Enum.Parse(typeof(SeriesType), pReader.GetAttribute("Type"));
            // This must be read before ReadStartElement moves past the start tag. An empty element
            // such as <Pane Type="..."/> has no end tag, so ReadEndElement would fail, and State
            // keeps its default.
            bool empty = pReader.IsEmptyElement;
            pReader.ReadStartElement();
            if (empty)
            {
                return;
            }
            State = (PaneState)Enum.Parse(typeof(PaneState), pReader.ReadElementString("State"));
            pReader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter pWriter)
        {
            // The serializer writes the Pane start and end tags itself, so only the attribute and
            // child element are written here.
            pWriter.WriteAttributeString("Type", Type.ToString());
            pWriter.WriteElementString("State", State.ToString());
        }

        #endregion
    }
}
