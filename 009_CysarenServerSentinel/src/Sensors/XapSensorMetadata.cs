/*
 * Lists only EventDataSource in this sensor's metadata, under the group captioned by the
 * Group_SpeedFanSettings resource.
 */
using System.Linq.Expressions;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Sensors
{
    public class XapSensorMetadata : SensorMetadata<XapSensor>
    {
        public XapSensorMetadata(XapSensor pSensor) : base(pSensor)
        {
            Group(XapSensorResources.Group_SpeedFanSettings, x =>
                                                                 {
                                                                     x.Property( y => y.EventDataSource );
                                                                 });
        }
    }
}
