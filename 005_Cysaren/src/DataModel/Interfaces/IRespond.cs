namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// Marks an action that reads an answer from its target.
  /// </summary>
  public interface IRespond {
    }
  }
