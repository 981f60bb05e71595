namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object that can be switched on and off without being deleted.
  /// </summary>
  public interface IActivatable {
    #region Properties
    bool Active { get; set; }
    #endregion // Properties
    }
  }
