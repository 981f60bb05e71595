namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Marks a group of sensors.
  /// </summary>
  public interface IGroup {
    }
  }
