namespace Cysaren.DataModel.Sensors {
  /// <summary>
  /// Result of the check of an object's settings. None means that no check has given a result yet.
  /// </summary>
  public enum SettingsStatus {
    None,
    Valid,
    Invalid
    }
  }
