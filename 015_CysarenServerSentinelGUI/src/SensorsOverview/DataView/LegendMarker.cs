/*
 * Legend marker shapes, with Default as the first and zero value.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum LegendMarker {
        Default,
        Rectangle,
        Circle,
        Triagle,
        TriagleFlipped,
        Diamond,

    }
}
