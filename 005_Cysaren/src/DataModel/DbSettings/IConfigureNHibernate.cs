namespace Cysaren.DataModel.DbSettings {
  /// <summary>
  /// What PersistenceProvider needs from the stored database settings besides the NHibernate
  /// properties: the way sessions on that database are synchronized.
  /// </summary>
  public interface IConfigureNHibernate {
    #region Properties
    ISynchronizeSession  SessionAccess {get;}
    #endregion // Properties
    }
  }
