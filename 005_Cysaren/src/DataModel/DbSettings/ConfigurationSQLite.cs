/*
 * Holds the SQLite database file for NHibernate and derives its connection string and a per-file
 * mutex from the full path. Setting Filename resolves that path once, so DatabaseFile depends on
 * the working directory at that moment.
 */
namespace Cysaren.DataModel.DbSettings
{
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using ServerSentinel.Properties;
  using ServerSentinel.Configuration;

  public class ConfigurationSQLite : Configuration
  {
    private const string SQLITE_DIALECT = "NHibernate.Dialect.SQLiteDialect";

    private const string DRIVER = "NHibernate.Driver.SQLite20Driver";

    private const string CONNECTION_STRING_SQLITE = @"Data Source=";
    private const string CONNECTION_STRING_SQLITE_END = @";Version=3";

    private string filename;

    private string databaseFile;

    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public string Filename
    {
      get => filename;
      set
      {
        filename = value;
        // A null or empty name leaves the previously resolved path in place; on a fresh object it
        // stays null.
        if ( string.IsNullOrEmpty( filename ) == false )
        {
          databaseFile = Path.GetFullPath( filename );
        }
      }
    }

    protected string DatabaseFile => databaseFile;

    public override string Dialect => SQLITE_DIALECT;

    public override string DriverClass => DRIVER;

    public override string ConnectionString
    {
      get
      {
        // For example, data.db set while the working directory is C:\app gives Data
        // Source=C:\app\data.db;Version=3.
        return CONNECTION_STRING_SQLITE + DatabaseFile + CONNECTION_STRING_SQLITE_END;
      }
    }

    /// <summary>
    /// A new mutex is created on each read, tied to the resolved file path.
    /// </summary>
    public override ISynchronizeSession SessionAccess => new SQLiteMutex( DatabaseFile );

    public override string ToString()
    {
      return Resources.ConfigurationSqLite;
    }

    /// <summary>
    /// Parameterless constructor used by XML deserialization in ConfigurationFactory.
    /// </summary>
    public ConfigurationSQLite()
    { }

    public ConfigurationSQLite( string pDatabaseFile )
    {
      Filename = pDatabaseFile;
    }

    public override bool IsDatabaseEqual( Configuration pConfiguration )
    {
      // Compares Filename as typed, not the resolved path, so a relative name and an absolute name
      // for the same file are not equal.
      return pConfiguration is ConfigurationSQLite configSqLite
        && string.Equals( Filename, configSqLite.Filename, System.StringComparison.OrdinalIgnoreCase );
    }
  }
}
