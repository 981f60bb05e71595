namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    /// <summary>
    /// An entry of the bar of minimized panes below a chart (<see cref="XYDiagram2D.GetActualMinimizedPanes"/>):
    /// the pane that was minimized.
    /// </summary>
    public class MinimizedPane
    {
        public MinimizedPane(MinimizablePane pPane)
        {
            Pane = pPane;
        }

        /// <summary>
        /// The minimized pane.
        /// </summary>
        public MinimizablePane Pane { get; }
    }
}
