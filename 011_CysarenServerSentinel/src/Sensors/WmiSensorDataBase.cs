/*
 * Declares an empty abstract data-contract base for WMI sensor results and registers it with
 * NHibernate as a union subclass that adds no columns.
 */
using System.Runtime.Serialization;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public abstract class WmiSensorDataBase : SensorData
    {
        protected WmiSensorDataBase() {
        }
    }


    public class WmiSensorDataBaseMapping : UnionSubclassMapping<WmiSensorDataBase>
    {
        public WmiSensorDataBaseMapping() {}
    }
}
