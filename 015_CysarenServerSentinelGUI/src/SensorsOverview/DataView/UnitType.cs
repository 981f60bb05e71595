/*
 * Twelve unit kinds, with Default as the zero value, covering size, time, temperature, formatted
 * numbers and enums.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum UnitType {
        Default,
        Size,
        Time,
        Percentage,
        SensorStatus,
        DateTime,
        Temperature,
        NullableNumber,
        FormattedNumber,
        FormattedPingTime,
        FormattedCounter,
        Enum,

    }
}
