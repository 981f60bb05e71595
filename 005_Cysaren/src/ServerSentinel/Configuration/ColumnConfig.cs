using Cysaren.ExtensionMethods;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Configuration {
    /// <summary>
    /// Represents a collection of settings of the column.
    /// </summary>
    [XmlRoot("Column")]
    public sealed class ColumnConfig : IXmlSerializable {
        // So that the deserializer can initialize this class
        private ColumnConfig() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnConfig"/> class.
        /// </summary>
        /// <param name="pId">The ID of the column.</param>
        public ColumnConfig(string pId) {
            ID = pId;
        }

        /// <summary>
        /// Gets the ID of the column.
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Gets or sets the index of the column.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column is visible.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if the column is visible; otherwise, <see langword="false" />.
        /// </value>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the width of the column.
        /// </summary>
        public double Width { get; set; }

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        /// <returns><see langword="null" />.</returns>
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="pReader">Provides the <see cref="XmlReader"/> stream from which the <see cref="ColumnConfig"/> is deserialized.</param>
        void IXmlSerializable.ReadXml(XmlReader pReader) {
            // Moves past any whitespace or declaration so that the Column element is current.
            pReader.MoveToContent();

            // Access attributes before reading element so that the reader doesen't lose track of them.
            ID = pReader.GetAttribute(this.GetPropertyName(i => i.ID));

            // The value is false for an empty <Column /> element. In that case only the ID is set,
            // and Index, IsVisible and Width keep their defaults (0, false, 0).
            bool isRootElement = pReader.ReadStartElementEX();

            if (isRootElement == false) {
                return;
            }

            // The child elements are read by position, so they must appear in the order WriteXml
            // writes them: Index, IsVisible, then Width. A reordered file fails to parse.
            Index = pReader.ReadElementContentAsInt();
            // The XML boolean reader expects "true"/"false" or "1"/"0", which is why WriteXml
            // writes the lowercase literals and not bool.ToString().
            IsVisible = pReader.ReadElementContentAsBoolean();

            // The invariant culture is used on write, so "122.132" reads back the same on machines
            // whose locale uses a comma for decimals.
            Width = pReader.ReadElementContentAsDouble();

            pReader.ReadEndElement();
        }

        /// <summary>
        /// Converts the object into its XML representation.
        /// </summary>
        /// <param name="pWriter">A <see cref="XmlWriter"/> that is used to write the object's XML representation.</param>
        void IXmlSerializable.WriteXml(XmlWriter pWriter) {
            // Save the ID as an attribute so our configuration file looks like this:
            // <Column ID="Column0">
            pWriter.WriteAttributeString(this.GetPropertyName(i => i.ID), ID);

            // Save the index of the column:
            // <Index>3</Index>
            pWriter.WriteElementString(this.GetPropertyName(i => i.Index), Index.ToString(CultureInfo.InvariantCulture));

            // Save the visibility of the column:
            // <IsVisible>false</IsVisible>
            pWriter.WriteElementString(this.GetPropertyName(i => i.IsVisible), (IsVisible) ? "true" : "false");

            // Save the width of the column:
            // <Width>122.132</Width>
            pWriter.WriteElementString(this.GetPropertyName(i => i.Width), Width.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
