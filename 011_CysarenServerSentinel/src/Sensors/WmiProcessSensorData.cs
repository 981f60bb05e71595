/*
 * Concrete, serializable process sensor data; every member comes from WmiProcessSensorDataBase.
 */
using System.Runtime.Serialization;
using Cysaren.Data;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Converter;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class WmiProcessSensorData : WmiProcessSensorDataBase
    {
    }
}
