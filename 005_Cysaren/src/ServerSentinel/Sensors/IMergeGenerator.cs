using NHibernate;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Sensor data whose values are kept partly in rows of their own (merged children, e.g. the OID
    /// records of SNMP data). Those rows must be deleted before the sensor data itself.
    /// </summary>
    public interface IMergeGenerator
    {
        /// <summary>
        /// Deletes the child rows of this sensor data through the given session.
        /// </summary>
        void DeleteEntries(ISession pSession);

        /// <summary>
        /// Deletes the child rows of this sensor data through the given stateless session.
        /// </summary>
        void DeleteEntries(IStatelessSession pSession);
    }
}
