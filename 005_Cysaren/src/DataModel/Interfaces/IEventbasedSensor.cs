namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Marks a sensor that collects events instead of being checked on a schedule; the scheduler leaves
  /// such sensors out, and the service starts and stops them itself.
  /// </summary>
  public interface IEventbasedSensor {
    }
  }
