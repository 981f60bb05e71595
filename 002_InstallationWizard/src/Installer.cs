#define EVALUATE
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.InstallationWizard.Resources;
using Jam.Diagnostics.Logging;
using Jam.IO;
using Cysaren.ExtensionMethods;
using Jam.Security;
using Jam.ServiceProcess;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.DbSettings;

internal class Installer
{
  private static readonly ILog Log = LogManager.GetLogger(typeof(Installer));

  private readonly InstallSettings InstallOptions;

  private static ServiceWcfSettings WcfSettings => Settings.Service.WcfSettings;

  /// <summary>
  /// Creates a new instance.
  /// </summary>
  /// <param name="options">A <see cref="InstallSettings"/> value.</param>
  internal Installer(InstallSettings options)
  {
    InstallOptions = options;
  }

  /// <summary>
  /// Performs an instalation asynchronously.
  /// </summary>
  /// <param name="progress">A progress callback.</param>
  /// <returns>A task.</returns>
  internal Task InstallAsync(IProgress<DetailedProgress> progress)
  {
    return Task.Run(() =>
    {
      #region CLEANUP EXISTING INSTALLATION

      int p = 0;

      RestoreTrial();

      // The same controller is reused below to restart the service; its status is read fresh from the
      // service manager (the controller's own Refresh and Status need the Windows one).
      ServiceController serviceController = ApplicationSettings.ServiceController;
      if(!ApplicationSettings.IsRemoteClient &&
        serviceController.IsInstalled() && Jam.ServiceProcess.Service.GetServiceStatus(ApplicationSettings.ServiceName, ".") != ServiceControllerStatus.Stopped)
      {
        progress.Report(new DetailedProgress(p, 8));
        // The service has to be stopped before the schema update and file deletions, which may
        // touch files it holds open.
        serviceController.Stop(TimeSpan.FromSeconds(30));
      }

      #endregion CLEANUP EXISTING INSTALLATION

      progress.Report(new DetailedProgress(p, 8, Installation.StepInstallingCertificates));

      #region INSTALL

      CreateCertificates();

      p++;
      progress.Report(new DetailedProgress(p, 8, Installation.StepAddingIxbeBexSites));
      AddTrustedSites();

      p++;
      // The step counter advances whether or not a backup is made, so the progress steps always
      // add up to eight.
      if(InstallOptions.CreateBackup || InstallOptions.BackupEmbeddedDatabase)
      {
        progress.Report(new DetailedProgress(p, 8, Installation.StepCreateBackup));
        CreateBackup(InstallOptions.BackupPath, InstallOptions.CreateBackup, InstallOptions.BackupEmbeddedDatabase);
      }
      else
        progress.Report(new DetailedProgress(p, 8));

      p++;
      progress.Report(new DetailedProgress(p, 8, Installation.StepPerformingUpdatesPart1));
      // File and version migrations run before the libraries are loaded, so the old assemblies
      // they remove are never loaded.
      ProgramUpdater.ApplyUpdates();

      p++;
      progress.Report(new DetailedProgress(p, 8, Installation.StepCreateUpdateDatabaseScheme));
      Log.Info("Creating or updating database scheme.");
      LibraryManager libraryManager = LibraryManager.Instance;
      libraryManager.LoadLibraries();
      WatchConfig.ConfigureResourceProvider();
      // Clearing the cache makes the provider read the configuration that the migration may just
      // have moved.
      PersistenceProvider.ClearConfigurationCache();
      PersistenceProvider persistence = new PersistenceProvider(libraryManager, true, false, TimeSpan.FromDays(1));
      // An empty database gets a full schema; an existing one is only updated so its data are
      // kept.
      if(persistence.IsDatabaseEmpty)
        persistence.SchemaCreate(true);
      else
        persistence.SchemaUpdate();

      p++;
      progress.Report(new DetailedProgress(p, 8, Installation.StepPerformingUpdatesPart2));
      new DatabaseUpdater(persistence, LibraryManager.Instance).PerformUpdates();

      p++;
      if(InstallOptions.UseRemoteDatabase)
      {
        // The port is saved before the service is installed so the service starts with it.
        WcfSettings.ConfigTestTcpPort = InstallOptions.TcpPort;
        WcfSettings.Save();
        progress.Report(new DetailedProgress(p, 8, Installation.StepInstallingService));
        InstallService(InstallOptions.ServiceUserName, InstallOptions.ServicePassword);
      }
      else if(!ApplicationSettings.IsRemoteClient)
      {
        progress.Report(new DetailedProgress(p, 8));

        // Attention: Will hang if the service is disabled.
        if(serviceController.GetStartType() != ServiceStartMode.Disabled)
          serviceController.Start(TimeSpan.FromSeconds(30));
      }

      p++;
      progress.Report(new DetailedProgress(p, 8, Installation.StepFinished));
      #endregion INSTALL
    });
  }

  /// <summary>
  /// Adds the vendor sites to the trusted zone of the operating system.
  /// </summary>
  private static void AddTrustedSites()
  {
    Log.Info("Adding Fabrikam sites to trusted zone.");
    URLSecurity.AddJamSoftwareSites();
  }

  /// <summary>
  /// Creates a timestamped backup directory in <paramref name="backupPath"/> and copies the configuration
  /// (if it exists) and the embedded database into it.
  /// </summary>
  /// <param name="backupPath">The directory in which the backup directory is created.</param>
  /// <param name="backupConfiguration">true to back up the configuration, otherwise false.</param>
  /// <param name="backupEmbeddedDatabase">true to back up the embedded database, otherwise false.</param>
  private static void CreateBackup(string backupPath, bool backupConfiguration, bool backupEmbeddedDatabase)
  {
    // The sortable "s" format with the colons removed gives a name that is valid on Windows and
    // orders by time, e.g. Backup_2020-01-31T142530.
    string tempName = "Backup_" + DateTime.Now.ToString("s", CultureInfo.InvariantCulture).Replace(":", string.Empty);

    DirectoryInfo tempDir = Directory.CreateDirectory(Path.Combine(backupPath, tempName));

    if (backupConfiguration)
    {
      Log.Info("Creating backup of configuration.");
      DirectoryInfo commonAppSensorsBackupDirCopyFrom = new DirectoryInfo(ApplicationSettings.CommonApplicationDataConfigurationPath);

      if (commonAppSensorsBackupDirCopyFrom.Exists)
        commonAppSensorsBackupDirCopyFrom.CopyTo(tempDir);
    }

    if (backupEmbeddedDatabase)
    {
      Log.Info("Creating backup of embedded database.");

      DirectoryInfo embeddedDbBackupDirCopyTo = Directory.CreateDirectory(Path.Combine(tempDir.FullName, "embeddedDatabase"));

      // The backup copies the file named by the active persistence configuration; a configurator
      // of another type copies nothing into the embeddedDatabase folder.
      var config = ConfigurationFactory.CreateConfigurator(Path.GetFullPath(PersistenceProvider.ConfigurationPath));
      if(config is ConfigurationSQLite sqlite)
        File.Copy(sqlite.Filename, Path.Combine(embeddedDbBackupDirCopyTo.FullName, Path.GetFileName(sqlite.Filename)), true);
      if(config is ConfigurationFirebird fb)
        File.Copy(fb.DatabaseFile, Path.Combine(embeddedDbBackupDirCopyTo.FullName, Path.GetFileName(fb.DatabaseFile)), true);
    }
  }

  /// <summary>
  /// Installs the certificates of the ServerSentinel.
  /// </summary>
  private static void CreateCertificates()
  {
    CertificateUtils.InstallCertificates();
  }

  /// <summary>
  /// Calls to this method are kept only while the EVALUATE symbol is defined for this file, as it
  /// is at the top.
  /// </summary>
  [Conditional("EVALUATE")]
  private static void RestoreTrial()
  {
    ApplicationSettings.InitializeTrial();
    Jam.Trial.Instance.Install();
  }

  /// <summary>
  /// Installs the service on the system.
  /// </summary>
  /// <param name="username">The service user name. If null or empty, local system account will be used.</param>
  /// <param name="password">The service user password.</param>
  private static void InstallService(string username, string password)
  {
    Log.InfoFormat("Installing {0} service.", ApplicationSettings.ServiceDisplayName);
    string svcArgs = "/install /silent";

    if (!string.IsNullOrEmpty(username))
    {
      svcArgs += " " + QuoteArgument(string.Format(CultureInfo.InvariantCulture, "{0}={1}", "/username", username));
    }

    if (!string.IsNullOrEmpty(password))
    {
      svcArgs += " " + QuoteArgument(string.Format(CultureInfo.InvariantCulture, "{0}={1}", "/password", password));
    }

    Files.Exec(Path.Combine(ApplicationSettings.ApplicationBasePath, ApplicationSettings.ServiceExe), svcArgs, int.MaxValue, true);
  }

  /// <summary>
  /// Quotes a command line argument so that it is passed to the process as a single argument.
  /// </summary>
  /// <param name="argument">The argument.</param>
  /// <returns>The quoted argument.</returns>
  private static string QuoteArgument(string argument)
  {
    // The result is always wrapped in double quotes, even when the argument is empty, so it stays
    // one argument.
    StringBuilder builder = new StringBuilder("\"");
    int backslashes = 0;
    foreach (char c in argument)
    {
      if (c == '\\')
      {
        backslashes++;
        continue;
      }

      // A quote is preceded by its doubled run of backslashes plus one that escapes it, e.g. a\"b
      // becomes a\\\"b; backslashes before other characters stay as they are.
      builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
      backslashes = 0;
      builder.Append(c);
    }

    // Trailing backslashes are doubled so the closing quote is not escaped, e.g. C:\dir\ becomes
    // "C:\dir\\".
    builder.Append('\\', backslashes * 2);
    return builder.Append('"').ToString();
  }

}
