namespace Cysaren.DataModel.Interfaces {
  /// <summary>
  /// An object that can reload its own values from the database (when it is stored there).
  /// </summary>
  public interface IPerformDatabaseRefresh {
    #region Methods
    void RefreshObject();
    #endregion // Methods
    }
  }
