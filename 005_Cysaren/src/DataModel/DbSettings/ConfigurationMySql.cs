/*
 * Holds MySQL connection settings for NHibernate and builds the connection string, dialect and
 * driver names from them. One lock object is created per configuration and handed out by
 * SessionAccess until Dispose releases it. Two methods run commands on an open connection to read
 * and change the server's max_allowed_packet variable. A static check looks for the connector
 * assembly at one fixed path.
 */
namespace Cysaren.DataModel.DbSettings
{
  using System;
  using System.Data;
  using System.Globalization;
  using System.IO;
  using ServerSentinel.Properties;
  using MySQLDialect = ServerSentinel.MySQLDialect;
  using ServerSentinel.Configuration;

  public class ConfigurationMySQL : Configuration, IDisposable
  {
    /// <summary>
    /// For example, server db, port 3306, database mon, user u and password a"b give
    /// "Host=db;port=3306;Database=mon;Uid=u;Pwd="a""b"".
    /// </summary>
    private const string CONNECTION_STRING = "Host={0};port={1};Database={2};Uid={3};Pwd=\"{4}\"";
    private const string STRING_ESCAPE = @"""";
    private const string STRING_ESCAPE_BY = @"""""";
    /// <summary>
    /// Column type name exposed through StringClob for large text values.
    /// </summary>
    private const string STRING_CLOB = "longtext";

    private bool isDisposed;
    private string server = string.Empty;
    private string serverPort = "3306";
    private string database = string.Empty;
    private string userName = string.Empty;
    private string password = string.Empty;
    /// <summary>
    /// The same instance goes to every caller of SessionAccess; it becomes null after Dispose.
    /// </summary>
    private ISynchronizeSession hiLoLock = new SynchronizeSessionLockObject();

    public string Server { get => server; set => server = value; }

    public string ServerPort { get => serverPort; set => serverPort = value; }

    public string Database { get => database; set => database = value; }

    public string Username { get => userName; set => userName = value; }

    public string Password { get => password; set => password = value; }

    public override ISynchronizeSession SessionAccess => hiLoLock;

    public override string Dialect => typeof( MySQLDialect ).AssemblyQualifiedName;

    public override string DriverClass => "NHibernate.Driver.MySqlDataDriver";

    public static string StringClob => STRING_CLOB;

    /// <summary>
    /// ServerPort is a string and is inserted as stored, defaulting to 3306.
    /// </summary>
    public override string ConnectionString => string.Format( CultureInfo.InvariantCulture, 
      CONNECTION_STRING, Server, ServerPort, Database, Username, 
      ( Password.Replace( STRING_ESCAPE, STRING_ESCAPE_BY ) ) );

    public override string ToString()
    {
      return Resources.ConfigurationMySQL;
    }

    public static bool CheckForDriver()
    {
      // Only this hard-coded location is checked, so a connector installed elsewhere gives false.
      string programFilesX86 = @"C:\Program Files (x86)";

      if ( File.Exists( programFilesX86 + @"\MySQL\MySQL Connector Net 6.9.6\Assemblies\MySql.Data.dll" ) )
        return true;

      return false;
    }

    public override int GetMaxAllowedPacketLimit( IDbConnection pConnection )
    {
      using ( var cmd = pConnection.CreateCommand() )
      {
        // The result row holds the variable name in column 0 and its value in column 1.
        cmd.CommandText = "SHOW VARIABLES LIKE 'max_allowed_packet'";
        using ( var queryResult = cmd.ExecuteReader() )
        {
          while ( queryResult.Read() )
          {
            int getResult;
            // Returns from the first row only; a value that does not parse as Int32 gives -1, as
            // does an empty result after the loop.
            return (queryResult != null 
                    && Int32.TryParse( queryResult.GetValue( 1 ).ToString(), out getResult ) == true) 
                   ? getResult 
                   : -1;
          }
        }
      }
      return -1;
    }

    public override bool IsDatabaseEqual( Configuration pConfiguration )
    {
      // The same database means the same Database and Server, ignoring case; port and credentials
      // are not compared.
      var configMySql = pConfiguration as ConfigurationMySQL;
      return configMySql != null
             && String.Equals( Database, configMySql.Database, StringComparison.OrdinalIgnoreCase )
             && String.Equals( Server, configMySql.Server, StringComparison.OrdinalIgnoreCase );
    }

    public override bool SetMaxAllowedPacketLimit( IDbConnection pConnection, long pNewSize )
    {
      using ( var cmd = pConnection.CreateCommand() )
      {
        // The size is formatted with the invariant culture so it appears as plain digits, e.g. SET
        // max_allowed_packet = 16777216.
        cmd.CommandText = String.Format( CultureInfo.InvariantCulture, 
                                         "SET max_allowed_packet = {0}", 
                                         pNewSize );
        try
        {
          cmd.ExecuteNonQuery();
        }
        catch ( Exception )
        {
          // Any failure of the statement is reported as false instead of being thrown.
          return false;
        }
        return true;
      }
    }

    #region IDisposable

    public bool IsDisposed => isDisposed;

    ~ConfigurationMySQL()
    {
      // Passing false only marks the object disposed and leaves the lock object alone.
      Dispose( false );
    }

    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    protected virtual void Dispose( bool pDisposing )
    {
      // Repeated calls return at once; only an explicit Dispose releases and clears hiLoLock.
      if ( IsDisposed )
        return;

      if ( pDisposing )
      {
        if ( hiLoLock != null )
        {
          hiLoLock.Dispose();
          hiLoLock = null;
        }
      }

      isDisposed = true;
    }

    #endregion
  }
}
