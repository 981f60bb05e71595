using System.IO;
using Cysaren.ServerSentinel.Configuration;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Cysaren.ServerSentinel.Logging
{
    /// <summary>
    /// Sets up the log files of the GUI and of the service from their log settings: a common log
    /// for the program and one for NHibernate (its SQL logger has a level of its own). Each file
    /// rolls over at the configured size, keeping the configured number of backups.
    /// </summary>
    public static class LogHelper
    {
        #region Constants

        private const string cLogFolder = "Logs";
        private const string cNHibernateLogger = "NHibernate";
        private const string cNHibernateSqlLogger = "NHibernate.SQL";
        private const string cPattern = "%date [%thread] %-5level %logger - %message%newline%exception";

        #endregion

        #region Methods

        /// <summary>
        /// Logs of the GUI, below the user's application data.
        /// </summary>
        public static void InitializeGuiLoggers()
        {
            var lSettings = GuiLogSettings.Default;
            var lFolder = Path.Combine(Path.GetDirectoryName(ApplicationSettings.ApplicationDataConfigurationPath), cLogFolder);

            Initialize(Path.Combine(lFolder, "ServerSentinel.GUI.log"), lSettings.CommonLogFileSize, lSettings.CommonLogBackups,
                       Path.Combine(lFolder, "NHibernate.GUI.log"), lSettings.NHibernateLogFileSize, lSettings.NHibernateLogBackups);
            UpdateLoggers(lSettings.CommonLogLevel, lSettings.NHibernateLogLevel, lSettings.NHibernateSqlLogLevel);
        }

        /// <summary>
        /// Logs of the service, below the application data shared by all users.
        /// </summary>
        public static void InitializeServiceLoggers()
        {
            var lSettings = ServiceLogSettings.Default;
            var lFolder = Path.Combine(ApplicationSettings.CommonApplicationDataPath, cLogFolder);

            Initialize(Path.Combine(lFolder, "ServerSentinel.Service.log"), lSettings.CommonLogFileSize, lSettings.CommonLogBackups,
                       Path.Combine(lFolder, "NHibernate.Service.log"), lSettings.NHibernateLogFileSize, lSettings.NHibernateLogBackups);
            UpdateLoggers(lSettings.CommonLogLevel, lSettings.NHibernateLogLevel, lSettings.NHibernateSqlLogLevel);
        }

        /// <summary>
        /// Sets the levels of the running loggers, so changed settings apply without a restart.
        /// </summary>
        public static void UpdateLoggers(LogLevel pCommonLogLevel, LogLevel pNHibernateLogLevel, LogLevel pNHibernateSqlLogLevel)
        {
            var lHierarchy = (Hierarchy)log4net.LogManager.GetRepository();

            lHierarchy.Root.Level = ToLevel(pCommonLogLevel);
            ((Logger)lHierarchy.GetLogger(cNHibernateLogger)).Level = ToLevel(pNHibernateLogLevel);
            ((Logger)lHierarchy.GetLogger(cNHibernateSqlLogger)).Level = ToLevel(pNHibernateSqlLogLevel);
            lHierarchy.RaiseConfigurationChanged(System.EventArgs.Empty);
        }

        private static void Initialize(string pCommonFile, long pCommonFileSize, int pCommonBackups,
                                       string pNHibernateFile, long pNHibernateFileSize, int pNHibernateBackups)
        {
            var lHierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            lHierarchy.ResetConfiguration();

            // NHibernate writes only to its own file; everything else goes to the common file.
            lHierarchy.Root.AddAppender(CreateAppender("Common", pCommonFile, pCommonFileSize, pCommonBackups));

            var lNHibernate = (Logger)lHierarchy.GetLogger(cNHibernateLogger);
            lNHibernate.Additivity = false;
            lNHibernate.AddAppender(CreateAppender(cNHibernateLogger, pNHibernateFile, pNHibernateFileSize, pNHibernateBackups));

            lHierarchy.Configured = true;
        }

        private static IAppender CreateAppender(string pName, string pFile, long pMaxFileSize, int pBackups)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pFile));

            var lLayout = new PatternLayout(cPattern);
            lLayout.ActivateOptions();

            var lAppender = new RollingFileAppender
            {
                Name = pName,
                File = pFile,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaxFileSize = pMaxFileSize,
                MaxSizeRollBackups = pBackups,
                StaticLogFileName = true,
                LockingModel = new FileAppender.MinimalLock(),
                Layout = lLayout
            };
            lAppender.ActivateOptions();
            return lAppender;
        }

        private static Level ToLevel(LogLevel pLevel)
        {
            switch (pLevel)
            {
                case LogLevel.Off:
                    return Level.Off;
                case LogLevel.Fatal:
                    return Level.Fatal;
                case LogLevel.Error:
                    return Level.Error;
                case LogLevel.Warn:
                    return Level.Warn;
                case LogLevel.Info:
                    return Level.Info;
                case LogLevel.Debug:
                    return Level.Debug;
                default:
                    return Level.All;
            }
        }

        #endregion
    }
}
