using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Configuration {
    /// <summary>
    /// Represents a collection of <see cref="GridViewConfig"/>s.
    /// </summary>
    [Serializable()]
    [XmlRoot("GridViews")]
    public sealed class GridViewConfigCollection : Dictionary<Guid, GridViewConfig>, IXmlSerializable {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewConfigCollection"/> class.
        /// </summary>
        public GridViewConfigCollection() : base() { }

        /// <summary>
        /// Needed by the binary serialization that [Serializable] enables on a Dictionary subclass.
        /// Without it, deserializing such a stream fails.
        /// </summary>
        private GridViewConfigCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Gets or sets a <see cref="GridViewConfig"/> at a specified key.
        /// </summary>
        /// <param name="pSensor">The <see cref="Sensor"/> that is used as the key.</param>
        /// <returns>The <see cref="GridViewConfig"/> that has the key <paramref name="pSensor"/>.</returns>
        public GridViewConfig this[Sensor pSensor] {
            get {
                // An unknown sensor throws KeyNotFoundException, and a null sensor throws
                // NullReferenceException, not ArgumentNullException. Use Contains first when the
                // entry may be missing.
                return base[pSensor.Guid];
            }
            set {
                // The setter adds or replaces without complaint, unlike Add, which rejects a
                // duplicate.
                base[pSensor.Guid] = value;
            }
        }

        /// <summary>
        /// Adds a specified <see cref="GridViewConfig"/>.
        /// </summary>
        /// <param name="pGridViewConfig">The <see cref="GridViewConfig"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pGridViewConfig" /> is <see langword="null" />.</exception>
        public void Add(GridViewConfig pGridViewConfig) {
            if (pGridViewConfig == null) {
                throw new ArgumentNullException("pGridViewConfig");
            }

            // The key is taken from the config's own SensorGuid, so a second config for the same
            // sensor throws ArgumentException.
            base.Add(pGridViewConfig.SensorGuid, pGridViewConfig);
        }

        /// <summary>
        /// Determines whether the collection contains a <see cref="GridViewConfig"/> for the specified <see cref="Sensor"/>.
        /// </summary>
        /// <param name="pSensor">The <see cref="Sensor"/> to locate.</param>
        /// <returns><see langword="true" /> if the collection contains a <see cref="GridViewConfig"/> for the <see cref="Sensor"/>; otherwise, <see langword="false" />.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="pSensor" /> is <see langword="null" />.</exception>
        public bool Contains(Sensor pSensor) {
            if (pSensor == null) {
                throw new ArgumentNullException("pSensor");
            }

            return ContainsKey(pSensor.Guid);
        }

        /// <summary>
        /// Removes the <see cref="GridViewConfig"/> that has the referenced <see cref="Sensor"/>.
        /// </summary>
        /// <param name="pSensor">The <see cref="Sensor" /> to remove.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pSensor" /> is <see langword="null" />.</exception>
        public void Remove(Sensor pSensor) {
            if (pSensor == null) {
                throw new ArgumentNullException("pSensor");
            }

            base.Remove(pSensor.Guid);
        }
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
        /// <param name="pReader">Provides the <see cref="XmlReader"/> stream from which the <see cref="GridViewConfigCollection"/> is deserialized.</param>
        void IXmlSerializable.ReadXml(XmlReader pReader) {
            pReader.MoveToContent();

            // If the element is the container element, move 1 node further
            if (pReader.ReadStartElementEX() == false) {
                // An empty element such as <GridViews /> leaves the collection as it was, and
                // nothing more is read.
                return;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(GridViewConfig));

            // Each child element is read as one GridViewConfig until the container's end tag. Add
            // throws if an entry is null or two share a sensor.
            while (pReader.NodeType != XmlNodeType.EndElement) {
                GridViewConfig gridViewConfig = serializer.Deserialize(pReader) as GridViewConfig;

                Add(gridViewConfig);

                // Deserialize leaves the reader after the element, so whitespace and comments are
                // skipped here before the loop checks for the end tag again.
                pReader.MoveToContent();
            }

            pReader.ReadEndElement();
        }

        /// <summary>
        /// Converts the object into its XML representation.
        /// </summary>
        /// <param name="pWriter">A <see cref="XmlWriter"/> that is used to write the object's XML representation.</param>
        void IXmlSerializable.WriteXml(XmlWriter pWriter) {
            // Only the values are written, one element each. ReadXml rebuilds the keys from each
            // SensorGuid, so a key added under a different Guid comes back under the config's own
            // Guid.
            XmlSerializer serializer = new XmlSerializer(typeof(GridViewConfig));

            Values.ForEach(i => serializer.Serialize(pWriter, i));
        }

        #endregion
    }
}
