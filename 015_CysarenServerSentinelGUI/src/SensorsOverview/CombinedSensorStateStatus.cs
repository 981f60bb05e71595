/*
 * Sensor states from unknown through deactivated and paused to ok, warning and error.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    public enum CombinedSensorStateStatus {
        Unknown,
        Deactivated,
        Paused,
        Ok,
        Warning,
        Error,

    }
}
