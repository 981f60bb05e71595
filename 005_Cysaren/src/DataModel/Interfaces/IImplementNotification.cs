namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Marks an action that notifies the user on this machine itself (a sound, spoken text) rather
  /// than sending a message somewhere.
  /// </summary>
  public interface IImplementNotification {
    }
  }
