/*
 * Three view layouts: table, tile and tree.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView {
    public enum ViewType {
        Table,
        Tile,
        Tree,

    }
}
