/*
 * Lists nine value kinds, such as byte, percentage, time span and boolean.
 */
namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
    public enum ValueMode {
        Byte,
        Enum,
        Decimal,
        Integer,
        Percentage,
        String,
        Time,
        TimeSpan,
        Boolean,

    }
}
