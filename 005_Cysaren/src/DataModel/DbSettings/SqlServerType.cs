namespace Cysaren.DataModel.DbSettings {
  /// <summary>
  /// Version of a Microsoft SQL Server; it selects the NHibernate dialect.
  /// </summary>
  public enum SqlServerType {
    Server2000,
    Server2005,
    Server2008,
    Server2012
    }
  }
