namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Defines the mapping information for the XML sensor data: the values read by the XPaths, as
    /// text, and the specification of their generated class.
    /// </summary>
    public class XmlSensorDataMapping : UnionSubclassMapping<XmlSensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSensorDataMapping"/> class.
        /// </summary>
        public XmlSensorDataMapping()
        {
            // Kept to 1024 characters by XmlSensorData.
            this.Property(i => i.CodeGeneratorSpecification, p => p.Length(1024));
            this.Property(i => i.Result, p => p.Length(3999));
        }

        #endregion
    }
}
