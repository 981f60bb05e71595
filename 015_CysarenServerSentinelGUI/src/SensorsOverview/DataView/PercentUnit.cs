/*
 * Percentage unit choice, with Percent as its only member.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum PercentUnit {
        Percent,

    }
}
