/*
 * Kinds of data series: numeric, temperature, percentage, size and time.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum SeriesType {
        Numeric,
        Temperature,
        Percentage,
        Size,
        Time,

    }
}
