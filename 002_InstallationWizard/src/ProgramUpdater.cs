/*
 * Finds the installed program version, runs one-time migrations for installs older than 3.1.0 and
 * 3.2.0, then stores the current application version in the service's general settings.
 * ApplyUpdates reads the Version property, whose getter falls back to marker files when no version
 * is stored. If it finds neither a stored version nor a marker file, nothing runs, not even the
 * version write. The steps build on each other: a 3.0 install gets the database config move first
 * and then the 3.2.0 deletions. Bare file names resolve against the process's current directory.
 */
using Jam.Diagnostics.Logging;
using Jam.IO;
using Cysaren.ExtensionMethods;
using System;
using System.Configuration;
using System.IO;

using Cysaren.ServerSentinel.Configuration;

using Cysaren.DataModel.DbSettings;

class ProgramUpdater
{
  #region Private Fields

  private static readonly ILog log = LogManager.GetLogger(typeof(ProgramUpdater));

  private static ServiceGeneralSettings General => Settings.Service.General;

  /// <summary>
  /// Reading guesses the version from marker files when none is stored; writing persists the value
  /// immediately through Save.
  /// </summary>
  private static Version Version
  {
    get 
    {
      log.Info("Getting program version information.");

      Version version = General.Version;
      // check if the program is running before the installation of
      // the update 3.0 (= no configuration version settings yet).
      if(version == null)
      {
        // ServiceInstaller.exe is only available in version 3.1.x
        if(File.Exists("ServiceInstaller.exe"))
          version = new Version(3, 1,0);
      }

      // Resolves to a cfg folder beside the application base directory. Its configuration.xml only
      // marks the install as 3.0.
      string configPath = Path.GetFullPath(Path.Combine(ApplicationSettings.ApplicationBasePath, "..", "cfg", "configuration.xml"));

      // This check runs only while the version is still null, so the ServiceInstaller.exe marker
      // wins over the config file.
      if(version == null && File.Exists(configPath))
        version = new Version(3, 0);

      log.InfoFormat("Current version is '{0}'.", version);

      return version;
    }
    set
    {
      log.Info("Updating version information.");

      General.Version = value;
      General.Save();
    }
  }

  #endregion Private Fields

  #region Internal Update Methods

  internal static void ApplyUpdates()
  {
    log.Info("Performing additional program updates.");
    Version version = Version;
    if(version == null)
      return;

    // Version(3, 0) compares below 3.1.0 because its minor part is smaller, so it gets both
    // blocks. The 3.1.0 guess gets only the 3.2.0 block.
    if(version < new Version(3, 1, 0))
    {
      log.Info("Applying changes for version 3.1.0.");
      MoveDatabaseConfig();
    }

    if(version < new Version(3, 2, 0))
    {
      log.Info("Applying changes for version 3.2.0.");

      DeleteOldSensorLibraries();
      DeleteOldServiceInstaller();
      DeleteOldConfig();
    }

    // This runs last, so an exception in a migration leaves the stored version unchanged and the
    // same migrations run again next time.
    Version = ApplicationSettings.ApplicationVersion;
  }

  #endregion Internal Update Methods

  #region Specialized Update Methods

  private static void MoveDatabaseConfig()
  {
    log.Info("Migrating database configuration to %ProgramData%.");
    string file = Path.GetFullPath(Path.Combine(ApplicationSettings.ApplicationBasePath, "..", "cfg", "configuration.xml"));
    if(!File.Exists(file))
      return;

    var config = ConfigurationFactory.CreateConfigurator(file);
    if(config is ConfigurationSQLite configSQLite)
    {
      // A relative Filename such as "db.sqlite" resolves against the cfg directory.
      string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), configSQLite.Filename));
      // Only databases inside the cfg directory are moved, because that directory is deleted
      // below. The trailing separator keeps a sibling such as "cfg2" from matching.
      if(fullPath.StartsWith(Path.GetDirectoryName(file) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
      {
        string newPath = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "configs", Path.GetFileName(fullPath));
        if(File.Exists(fullPath))
          File.Copy(fullPath, newPath, true);
        // The config points at the new location even when the old database file was missing.
        fullPath = newPath;
      }
      configSQLite.Filename = fullPath;
      // The config is saved in place before the copy below, so the copied file carries the updated
      // database path.
      ConfigurationFactory.Save(file, configSQLite);
    }

    File.Copy(file, Path.Combine(ApplicationSettings.CommonApplicationDataPath, "configs", "configuration.xml"), true);

    Directory.Delete(Path.GetDirectoryName(file), true);
  }

  private static void DeleteOldSensorLibraries()
  {
    log.Info("Deleting old 'Sensor Libraries' directory.");
    string sensorLibDir = Path.Combine(ApplicationSettings.ApplicationBasePath, "..", "Sensor Libraries");
    if(Directory.Exists(sensorLibDir))
      Directory.Delete(sensorLibDir, true);

    log.Info("Deleting old assemblies and referenced files from 'bin' directory.");
    File.Delete(@"CommonTools.dll");
    File.Delete(@"GSMCommShared.dll");
    File.Delete(@"GSMCommunication.dll");
    File.Delete(@"HarddiskLibrary.dll");
    File.Delete(@"MailLibrary.dll");
    File.Delete(@"MiscLibrary.dll");
    File.Delete(@"NetworkLibrary.dll");
    File.Delete(@"OSLibrary.dll");
    File.Delete(@"PDUConverter.dll");
    File.Delete(@"SnmpSource.dll");
    File.Delete(@"USBaccess.dll");
    File.Delete(@"USBaccess.h");
    File.Delete(@"USBaccess.lib");
    File.Delete(@"UsbLibrary.dll");
    File.Delete(@"xFx.dll");
    File.Delete(@"xFx.dll.config");

    // This guard is needed because File.Delete throws when the "de" directory is missing. Missing
    // files in an existing directory are simply skipped.
    if(!Directory.Exists("de"))
      return;
    File.Delete(@"de\HarddiskLibrary.resources.dll");
    File.Delete(@"de\MailLibrary.resources.dll");
    File.Delete(@"de\MiscLibrary.resources.dll");
    File.Delete(@"de\NetworkLibrary.resources.dll");
    File.Delete(@"de\OSLibrary.resources.dll");
    File.Delete(@"de\UsbLibrary.resources.dll");
  }

  private static void DeleteOldServiceInstaller()
  {
    log.Info("Deleting old service installer.");

    File.Delete(@"ServiceInstaller.exe");
    File.Delete(@"ServiceInstaller.exe.config");
  }

  private static void DeleteOldConfig()
  {
    log.Info("Deleting old config files.");

    File.Delete("DatabaseMigration.dll.config");
    File.Delete("HarddiskLibrary.dll.config");
    File.Delete("JamUtils.dll.config");
    File.Delete("MailLibrary.dll.config");
    File.Delete("MiscLibrary.dll.config");
    File.Delete("NetworkLibrary.dll.config");
    File.Delete("OSLibrary.dll.config");
    File.Delete("SentinelControls.dll.config");
    File.Delete("UsbLibrary.dll.config");
    File.Delete("WatchDog.exe.config");
    File.Delete("WatchKernel.dll.config");
    File.Delete("Wcf32BitHostGUI.exe.config");
    File.Delete("Wcf32BitHostService.exe.config");
    File.Delete("WcfImpersonationService.exe.config");
    File.Delete("WcfImpersonationServiceHardDiskHealth.exe.config");
  }

  #endregion Specialized Update Methods
}
