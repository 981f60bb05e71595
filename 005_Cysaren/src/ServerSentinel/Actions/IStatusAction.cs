/*
 * Declares four modification states, None being 0, and a single-method contract that receives a
 * removed Sensor.
 */
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Actions
{
    public enum ModificationState
    {
        None,
        Added,
        Removed,
        Modified
    }

    public interface IStatusAction
    {
        void SensorRemoved(Sensor pSensor);
    }
}
