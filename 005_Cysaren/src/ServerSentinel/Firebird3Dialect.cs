/*
 * Extends NHibernate's Firebird dialect to register a different column type for Boolean values.
 */
using NHibernate.Dialect;
using System.Data;

namespace Cysaren.ServerSentinel
{

  public class Firebird3Dialect : FirebirdDialect
  {
    #region Constructor

    public Firebird3Dialect()
    {
      // Runs after the base constructor, so this registration replaces the inherited Boolean
      // mapping.
      RegisterColumnType(DbType.Boolean, global::pg.ihs(893));
    }

    #endregion
  }

}
