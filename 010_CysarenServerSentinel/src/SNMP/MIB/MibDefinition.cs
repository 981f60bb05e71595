namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    /// Represents a single entry in a Mib Database
    /// </summary>
    public class MibDefinition
    {
        /// <summary>
        /// Public Access
        /// </summary>
        public Access? Access { get; set; }

        /// <summary>
        /// Data Type
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// OID
        /// </summary>
        public string OID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public Status? Status { get; set; }

    }
}
