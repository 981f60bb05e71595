using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Interfaces;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Persistent class that represents the data stored for a network sensor
    /// </summary>
	[Serializable]
    [DataContract]
    public class NetworkSensorData
        : SensorData
    { }
}
