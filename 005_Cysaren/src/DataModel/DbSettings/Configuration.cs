using System;
using System.Data;
using NHibernate;

namespace Cysaren.DataModel.DbSettings {
  /// <summary>
  /// Settings of the database the program works on. The concrete engines (Firebird, SQLite, MySQL,
  /// MS SQL) are stored together in one XML file by <see cref="ConfigurationFactory"/>.
  /// </summary>
  [Serializable]
  public abstract class Configuration : IConfigureNHibernate {
    #region Properties
    /// <summary>
    /// Assembly-qualified name of the NHibernate dialect.
    /// </summary>
    public abstract string  Dialect {get;}

    /// <summary>
    /// Name of the NHibernate driver class; null lets NHibernate pick the dialect's default.
    /// </summary>
    public abstract string  DriverClass {get;}

    public abstract string  ConnectionString {get;}

    /// <summary>
    /// How sessions on the database are synchronized; engines that need no exclusion between
    /// sessions keep the default, which never blocks.
    /// </summary>
    public virtual ISynchronizeSession  SessionAccess => new SynchronizeSessionDummy();

    /// <summary>
    /// Session factory on the target database of a migration, set by the migration while it runs.
    /// </summary>
    public static ISessionFactory  SessionFactoryTarget {get; set;}
    #endregion // Properties

    #region Methods
    /// <summary>
    /// True when both configurations name the same database.
    /// </summary>
    public abstract bool  IsDatabaseEqual (Configuration pConfiguration);

    /// <summary>
    /// Largest packet the server accepts, or -1 when the engine has no such limit.
    /// </summary>
    public virtual int  GetMaxAllowedPacketLimit (IDbConnection pConnection)
      {
      return -1;
      }

    /// <summary>
    /// Raises the largest packet the server accepts; false when the engine has no such limit or the
    /// limit could not be set.
    /// </summary>
    public virtual bool  SetMaxAllowedPacketLimit (IDbConnection pConnection, long pNewSize)
      {
      return false;
      }

    /// <summary>
    /// True when the database behind the open connection already holds the program's schema, i.e.
    /// its settings table can be read.
    /// </summary>
    public virtual bool  TestExistingSchema (IDbConnection pConnection)
      {
      if (pConnection == null)
        throw new ArgumentNullException (nameof (pConnection));

      try
        {
        using (var lCommand = pConnection.CreateCommand())
          {
          lCommand.CommandText = "SELECT COUNT(*) FROM " + ServerSentinel.Configuration.ApplicationSettings.TableName;
          lCommand.ExecuteScalar();
          }
        return true;
        }
      catch (Exception)
        {
        return false;
        }
      }

    /// <summary>
    /// Writes the configuration into the settings file.
    /// </summary>
    public static void  Save (string pConfigurationFile, Configuration pConfiguration)
      {
      ConfigurationFactory.Save (pConfigurationFile, pConfiguration);
      }
    #endregion // Methods
    }
  }
