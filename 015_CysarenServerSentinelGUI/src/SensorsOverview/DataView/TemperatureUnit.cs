/*
 * Temperature unit choice, with Celsius as its only member.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    public enum TemperatureUnit {
        Celsius,

    }
}
