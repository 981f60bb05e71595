/*
 * Holds SQL Server connection settings for NHibernate and turns them into a dialect name and a
 * connection string. SqlDialect is the stored, serialized value, and SqlDatabaseType is a view
 * over it that maps each dialect string to a server type and back. ConnectionString picks a
 * trusted-connection or a password format from UseSSPI. IsDatabaseEqual decides whether two
 * configurations point at the same database.
 */
namespace Cysaren.DataModel.DbSettings
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Xml.Serialization;
  using ServerSentinel.Properties;
  using ServerSentinel.Configuration;

  public class ConfigurationMsSQL : Configuration
  {
    private const string MSSQL_2000_DIALECT = "NHibernate.Dialect.MsSql2000Dialect";

    private const string MSSQL_2005_DIALECT = "NHibernate.Dialect.MsSql2005Dialect";

    private const string MSSQL_2008_DIALECT = "NHibernate.Dialect.MsSql2008Dialect";

    private const string MSSQL_2012_DIALECT = "NHibernate.Dialect.MsSql2012Dialect";

    /// <summary>
    /// Only Server and Catalog fill this format; the user name and password passed to String.Format
    /// are left unused.
    /// </summary>
    private const string CONNECTION_STRING_SSPI = "Zero Configuration DSN=SQL Server;Server={0};Database={1};Trusted_Connection=Yes";

    /// <summary>
    /// The password is placed inside double quotes, which is why quotes within it are escaped.
    /// </summary>
    private const string CONNECTION_STRING_PASSWORD = "Zero Configuration DSN=SQL Server;Server={0};Database={1};Uid={2};Pwd=\"{3}\"";

    /// <summary>
    /// Double quotes in the password are doubled and the value is enclosed in quotes, so a"b
    /// becomes "a""b".
    /// </summary>
    private const string ESCAPE_PASSWORD = @"""";

    private const string ESCAPE_PASSWORD_BY = @"""""";

    private bool usesSspi;

    private string server = string.Empty;

    private string catalog = string.Empty;

    private string userName = string.Empty;

    private string password = string.Empty;

    /// <summary>
    /// New configurations start on the 2005 dialect, the same fallback SqlDatabaseType uses.
    /// </summary>
    private string sqlDialect = MSSQL_2005_DIALECT;

    public bool UseSSPI { get => usesSspi; set => usesSspi = value; }

    public string Server { get => server; set => server = value; }

    public string Catalog { get => catalog; set => catalog = value; }

    public string Username { get => userName; set => userName = value; }

    public string Password { get => password; set => password = value; }

    public string SqlDialect { get => sqlDialect; set => sqlDialect = value; }

    /// <summary>
    /// Not serialized; it only reads and writes SqlDialect, so the XML keeps the full dialect class
    /// name.
    /// </summary>
    [XmlIgnore]
    public SqlServerType SqlDatabaseType
    {
      get
      {
        var sqlDialect = SqlDialect;
        // Any string other than the 2000, 2008 and 2012 dialects reports Server2005, including the
        // 2005 dialect, an empty string or a custom class name.
        if ( sqlDialect != MSSQL_2000_DIALECT 
             && sqlDialect != MSSQL_2008_DIALECT
             && sqlDialect != MSSQL_2012_DIALECT )
        {
          return SqlServerType.Server2005;
        }
        if ( SqlDialect == MSSQL_2000_DIALECT )
        {
          return SqlServerType.Server2000;
        }
        if ( SqlDialect == MSSQL_2008_DIALECT )
        {
          return SqlServerType.Server2008;
        }
        if ( SqlDialect == MSSQL_2012_DIALECT )
        {
          return SqlServerType.Server2012;
        }
        return SqlServerType.Server2000;
      }
      set
      {
        switch ( value )
        {
          case SqlServerType.Server2000:
            SqlDialect = MSSQL_2000_DIALECT;
            break;
          case SqlServerType.Server2008:
            SqlDialect = MSSQL_2008_DIALECT;
            break;
          case SqlServerType.Server2012:
            SqlDialect = MSSQL_2012_DIALECT;
            break;
          // Server2005 and any other value store the 2005 dialect, so setting one of the four
          // listed types and reading it back returns the same type.
          default:
            SqlDialect = MSSQL_2005_DIALECT;
            break;
        }
      }
    }

    public override string Dialect => SqlDialect;

    public override string ConnectionString
    {
      [SuppressMessage( "Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
          Justification = "Called by property grid to get a simple string for all settings")]
      get
      {
        // With UseSSPI set, the credentials never reach the string.
        var connectionString = UseSSPI
                                 ? CONNECTION_STRING_SSPI
                                 : CONNECTION_STRING_PASSWORD;
        return String.Format( CultureInfo.InvariantCulture,
                              connectionString,
                              Server,
                              Catalog,
                              Username,
                              ( Password.Replace( ESCAPE_PASSWORD, ESCAPE_PASSWORD_BY ) ) );
      }
    }

    /// <summary>
    /// A new object is returned on each read.
    /// </summary>
    public override ISynchronizeSession SessionAccess => new SynchronizeSessionDummy();

    public override string DriverClass => null;

    public override string ToString()
    {
      return Resources.ConfigurationMSSQL;
    }

    /// <summary>
    /// Matches on Catalog and Server, ignoring case. Credentials, dialect and authentication mode
    /// are not compared, and null or any non-MsSQL configuration gives false; for example, server
    /// DB1 with catalog Mon equals db1 with mon.
    /// </summary>
    public override bool IsDatabaseEqual( Configuration pConfiguration )
    {
      var configMsSql = pConfiguration as ConfigurationMsSQL;

      if ( configMsSql != null
           && String.Equals( Catalog, configMsSql.Catalog, StringComparison.OrdinalIgnoreCase )
           && String.Equals( Server, configMsSql.Server, StringComparison.OrdinalIgnoreCase ) )
      {
        return true;
      }
      return false;
    }
  }
}
