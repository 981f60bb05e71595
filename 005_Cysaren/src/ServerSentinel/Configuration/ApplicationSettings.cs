using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Configuration
{
    /// <summary>
    /// One named setting stored in the database (e.g. the schema version), and the settings of the
    /// installation itself: where its files live, its version and its icon.
    /// </summary>
    [Class(Table = TableName)]
    public class ApplicationSettings
    {
        #region Constants

        /// <summary>
        /// Table of the stored settings.
        /// </summary>
        public const string TableName = "ApplicationSettings";

        private const string cCompanyFolder = "Cysaren";
        private const string cProductFolder = "ServerSentinel";
        private const string cConfigurationFolder = "Configuration";
        private const string cServiceProgram = "ServerSentinelServiceHost.exe";
        private const string cProductHelpName = "Server_Sentinel";

        #endregion

        #region Stored setting

        private long mId = -1;

        protected ApplicationSettings()
        {
        }

        public ApplicationSettings(string pName, string pValue)
        {
            Name = pName;
            Value = pValue;
        }

        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1")]
        [Generator(1, Class = "native")]
        public virtual long Id
        {
            get { return mId; }
            protected set { mId = value; }
        }

        [Property(Length = 255, NotNull = true, Unique = true)]
        public virtual string Name { get; set; }

        [Property(Length = 1024)]
        public virtual string Value { get; set; }

        /// <summary>
        /// Stores the schema version of the database the session works on.
        /// </summary>
        public static void SetDatabaseVersion(ISession pSession, string pVersion)
        {
            using (var lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                pSession.SetDatabaseVersion(Version.Parse(pVersion));
                lTransaction.Commit();
            }
        }

        #endregion

        #region Installation

        /// <summary>
        /// Version of the program.
        /// </summary>
        public static Version ApplicationVersion
        {
            get { return typeof(ApplicationSettings).Assembly.GetName().Version; }
        }

        /// <summary>
        /// Folder of the program files.
        /// </summary>
        public static string AbsoluteBinfolder
        {
            get { return Path.GetDirectoryName(typeof(ApplicationSettings).Assembly.Location); }
        }

        /// <summary>
        /// Data folder shared by all users (database connection, mappings, caches).
        /// </summary>
        public static string CommonApplicationDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), cCompanyFolder, cProductFolder); }
        }

        /// <summary>
        /// Settings files shared by all users (service settings).
        /// </summary>
        public static string CommonApplicationDataConfigurationPath
        {
            get { return Path.Combine(CommonApplicationDataPath, cConfigurationFolder); }
        }

        /// <summary>
        /// Data folder of the current user (GUI settings, logs, start-up profile).
        /// </summary>
        public static string ApplicationDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cCompanyFolder, cProductFolder); }
        }

        /// <summary>
        /// Settings files of the current user (GUI settings).
        /// </summary>
        public static string ApplicationDataConfigurationPath
        {
            get { return Path.Combine(ApplicationDataPath, cConfigurationFolder); }
        }

        /// <summary>
        /// Registry key (below the user's hive) of the program's settings.
        /// </summary>
        public static string RegistryNamespace
        {
            get { return @"Software\" + cCompanyFolder + @"\" + cProductFolder; }
        }

        /// <summary>
        /// Icon of the program's windows.
        /// </summary>
        public static Icon ApplicationIcon
        {
            get { return Properties.Resources.Icon; }
        }

        /// <summary>
        /// True for an installation without the service, i.e. a GUI that works on the service of
        /// another computer.
        /// </summary>
        public static bool IsRemoteClient
        {
            get { return !File.Exists(Path.Combine(AbsoluteBinfolder, cServiceProgram)); }
        }

        /// <summary>
        /// Whether folder sizes are read through SpaceObServer when it is installed.
        /// </summary>
        public static bool UseSOS { get; set; } = true;

        /// <summary>
        /// Name of the service shown to the user (installation, messages).
        /// </summary>
        public static string ServiceDisplayName
        {
            get { return cProductFolder + " Service"; }
        }

        /// <summary>
        /// Days the action log keeps its entries; the service purges older ones every night (0 keeps all).
        /// </summary>
        public static int ActionLogPurgeInterval { get; set; } = 30;

        /// <summary>
        /// Name under which the service is installed.
        /// </summary>
        public const string ServiceName = "ServerSentinelService";

        /// <summary>
        /// Folder of the program files (same as <see cref="AbsoluteBinfolder"/>).
        /// </summary>
        public static string ApplicationBasePath
        {
            get { return AbsoluteBinfolder; }
        }

        /// <summary>
        /// File name of the service program in <see cref="ApplicationBasePath"/>.
        /// </summary>
        public static string ServiceExe
        {
            get { return cServiceProgram; }
        }

        /// <summary>
        /// A new controller of the installed service (<see cref="ServiceName"/>).
        /// </summary>
        public static System.ServiceProcess.ServiceController ServiceController
        {
            get { return new System.ServiceProcess.ServiceController(ServiceName); }
        }

        /// <summary>
        /// Whether the framework may look for remote computers by UPnP (set by <see cref="InitializeJamUtils"/>).
        /// </summary>
        public static bool AllowRemoteUpnp { get; private set; }

        /// <summary>
        /// Prepares the framework for this program: reads the product data of the running exe.
        /// </summary>
        /// <param name="allowRemoteUpnp">True to let the framework look for remote computers by UPnP.</param>
        public static void InitializeJamUtils(bool allowRemoteUpnp = false)
        {
            AllowRemoteUpnp = allowRemoteUpnp;
            Jam.JamUtilsCore.CoreObject.ToString();
        }

        /// <summary>
        /// Prepares the trial of the product; it stays in force (the licence check accepts no key).
        /// </summary>
        public static void InitializeTrial()
        {
            Jam.Trial.Instance?.ToString();
        }

        /// <summary>
        /// Help file of the program (compiled HTML help) in <see cref="ApplicationBasePath"/>.
        /// </summary>
        public static string HelpFilePath
        {
            get { return Path.Combine(ApplicationBasePath, cProductHelpName + ".chm"); }
        }

        /// <summary>
        /// Manual of the program as PDF in <see cref="ApplicationBasePath"/>.
        /// </summary>
        public static string PdfHelpFilePath
        {
            get { return Path.Combine(ApplicationBasePath, cProductHelpName + ".pdf"); }
        }

        /// <summary>
        /// Milliseconds the GUI waits for the service (start, stop, answers) before it gives up.
        /// </summary>
        public static int MaximumWaitTime { get; set; } = 60000;

        /// <summary>
        /// True for a version sold under another brand, which shows the program's own icon and about dialog.
        /// </summary>
        public static bool IsBrandingVersion
        {
            get { return false; }
        }

        /// <summary>
        /// Mail address of the support.
        /// </summary>
        public static string EMailAddress
        {
            get { return Jam.JamUtilsCore.CoreObject.ProductMailAddress; }
        }

        /// <summary>
        /// Web site of the program.
        /// </summary>
        public static string ApplicationUrl
        {
            get { return PublisherUrl; }
        }

        /// <summary>
        /// Address an HTTP sensor starts with.
        /// </summary>
        public static string PublisherUrl
        {
            get { return "http://localhost/"; }
        }

        /// <summary>
        /// Interpreter of PowerShell scripts.
        /// </summary>
        public static string PowerShellPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"WindowsPowerShell\v1.0\powershell.exe"); }
        }

        /// <summary>
        /// Interpreter of VBScript files.
        /// </summary>
        public static string VBScriptPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cscript.exe"); }
        }

        #endregion
    }
}
