namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// A persisted object with an optimistic-locking version that grows with each update.
  /// </summary>
  public interface IVersioned {
    #region Properties
    int Version { get; set; }
    #endregion // Properties
    }
  }
