namespace Cysaren.ServerSentinel.Configuration
{
    using Cysaren.DataModel.Utils;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Sensors;
    using Jam.Utils;
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;



    /// <summary>
    /// This class is used by <see cref="GridViewConfigurationService"/> to hold grid view information and
    /// be serializeable.
    /// </summary>
    [XmlRoot("GridView")]
    public sealed class GridViewConfig : KeyedCollection<string, ColumnConfig>, IXmlSerializable
    {
        #region Properties

        /// <summary>
        /// Guid.Empty means no sensor, and WriteXml then omits the attribute.
        /// </summary>
        Guid __SensorGuid;
        /// <summary>
        /// Gets the sensor GUID.
        /// </summary>
        public Guid SensorGuid
        {
            get { return __SensorGuid; }
            set { __SensorGuid = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewConfig"/> class.
        /// </summary>
        /// <param name="pSensor">The sensor.</param>
        public GridViewConfig(Sensor pSensor)
        {
            __SensorGuid = pSensor.Guid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewConfig"/> class.
        /// </summary>
        public GridViewConfig()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="pItem">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override String GetKeyForItem(ColumnConfig pItem)
        {
            // Column IDs are the collection keys, so two columns with the same ID make Add throw a
            // duplicate-key exception, including during ReadXml.
            return pItem.ID;
        }

        #endregion Methods

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. 
        /// When implementing the IXmlSerializable interface, 
        /// you should return null (Nothing in Visual Basic) from this method, and instead, 
        /// if specifying a custom schema is required, apply the  <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="pReader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        void IXmlSerializable.ReadXml(XmlReader pReader)
        {
            // Skips whitespace and declarations so the attribute is read from the GridView element
            // itself.
            XmlNodeType tType = pReader.MoveToContent();

            // The attribute name is the property name "SensorGuid", matching what WriteXml writes.
            var tSensorId = pReader.GetAttribute(TExtensions.GetPropertyName<GridViewConfig, Guid>(this, o => o.SensorGuid));
            if (!string.IsNullOrEmpty(tSensorId))
            {
                // Guid.Parse throws a FormatException on a malformed value instead of leaving the
                // GUID empty.
                __SensorGuid = Guid.Parse(tSensorId);
            }

            // When this returns false (which the early return suggests happens for an empty
            // element), there are no columns and no end tag to consume.
            if (!pReader.ReadStartElementEX())
            {
                return;
            }

            var tSerializer = new XmlSerializer(typeof(ColumnConfig));
            while (pReader.NodeType != XmlNodeType.EndElement)
            {
                var tKey = tSerializer.Deserialize(pReader) as ColumnConfig;
                // Entries that do not deserialize as ColumnConfig are skipped but the loop still
                // advances.
                if (tKey != null)
                {
                    Add(tKey);
                }
                // Moves past whitespace so the loop test sees the next column or the closing tag.
                pReader.MoveToContent();
            }
            pReader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="pWriter">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        void IXmlSerializable.WriteXml(XmlWriter pWriter)
        {
            if (!__SensorGuid.Equals(Guid.Empty))
            {
                pWriter.WriteAttributeString(TExtensions.GetPropertyName<GridViewConfig, Guid>(this, o => o.SensorGuid), __SensorGuid.ToString());
            }

            var tSerializer = new XmlSerializer(typeof(ColumnConfig));
            // Columns are written in collection order with no wrapper, which is the sequence
            // ReadXml expects until the end element.
            Items.ForEach(o => tSerializer.Serialize(pWriter, o));
        }

        #endregion
    }
}
