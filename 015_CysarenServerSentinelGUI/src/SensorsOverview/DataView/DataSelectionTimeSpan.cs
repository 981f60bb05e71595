/*
 * Preset time ranges for data selection, plus a Custom option.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum DataSelectionTimeSpan {
        Today,
        Yesterday,
        LastSevenDays,
        LastThirtyDays,
        Custom,

    }
}
