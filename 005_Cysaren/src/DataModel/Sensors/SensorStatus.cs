namespace Cysaren.DataModel.Sensors {
  /// <summary>
  /// Result status of a sensor check. The values are stored (by name in the sensor data, by number in
  /// projections), so their order stays: OK, WARNING, ERROR, then UNKNOWN for a check that gave no
  /// status.
  /// </summary>
  public enum SensorStatus {
    OK = 0,
    WARNING = 1,
    ERROR = 2,
    UNKNOWN = 3
    }
  }
