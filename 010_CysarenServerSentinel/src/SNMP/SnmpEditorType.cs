/*
 * Distinguishes three SNMP editor kinds: action, request sensor and trap sensor.
 */
namespace Cysaren.ServerSentinel.SNMP
{
    public enum SnmpEditorType
    {
        Action,
        RequestSensor,
        TrapSensor
    }
}
