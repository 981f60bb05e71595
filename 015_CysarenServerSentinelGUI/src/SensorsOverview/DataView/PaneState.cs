/*
 * Display states of a pane, with NotAvailable as the zero value.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum PaneState {
        NotAvailable,
        Normal,
        Minimized,
        Maximized,
        Hidden,

    }
}
