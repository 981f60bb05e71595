namespace Cysaren.DataModel.Sensors {
  /// <summary>
  /// How a sensor gets its data: checked on a schedule (PullData) or collecting events while it runs
  /// (EventCollector).
  /// </summary>
  public enum LifetimeOperation {
    PullData,
    EventCollector,
    Manual
    }
  }
