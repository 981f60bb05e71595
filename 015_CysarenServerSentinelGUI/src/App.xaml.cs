using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Markup;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Jam.ErrorReporting;
using Jam.ResourceUtils;
using Jam.Security;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.Logging;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.UI.Controls;
using Cysaren.UI.ErrorReporting;
using Cysaren.UI.Presentation;
using Cysaren.UI.Windows;
using Jam.Utils;
using DataModel = Cysaren.DataModel;
using DevExpress.Xpf.Core;
using NHibernate;
using Jam.Reflection;
using Jam;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    ///   Interaction logic for App.xaml
    /// </summary>
    public partial class App : SingleInstanceApplication
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog sLog = LogManager.GetLogger(typeof(App));

        //---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//

        #region Instantiation

        /// <summary>
        ///   Initializes a new instance of the <see cref = "App" /> class.
        /// </summary>
        public App()
        {
            // Optimize the startup assembly
            ProfileOptimization.SetProfileRoot(ApplicationSettings.ApplicationDataPath);
            // The profile root must be set before StartProfile. The profile file is written under
            // the application data path and speeds up JIT on later launches.
            ProfileOptimization.StartProfile("Startup.Profile");

            // Set the default application theme
            ApplicationThemeHelper.ApplicationThemeName = Theme.Office2013.Name;
        }

        #endregion Instantiation

        //---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//

        #region Properties

        /// <summary>
        ///   Gets a value indicating whether graphics hardware acceleration is available.
        /// </summary>
        private static bool IsHardwareAccelerationAvailable
        {
            // RenderCapability.Tier keeps the rendering tier in its high word, so shifting by 16
            // yields 0, 1 or 2. For example, 0x00020000 gives tier 2, and only tier 0 counts as no
            // acceleration.
            get { return RenderCapability.Tier >> 16 > 0; }
        }

        #endregion Properties

        //---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//

        #region Methods

        /// <summary>
        ///   Raises the <see cref = "E:System.Windows.Application.Startup" /> event.
        /// </summary>
        /// <param name = "pEventArgs">
        ///   A <see cref = "T:System.Windows.StartupEventArgs" /> that contains the event data.
        /// </param>
        protected override void OnStartup(StartupEventArgs pEventArgs)
        {
            // Base implementation
            base.OnStartup(pEventArgs);

            // Debug
            if (pEventArgs.Args.Contains("/Debug", StringComparer.OrdinalIgnoreCase))
            {
                // Launch and attach a debugger
                Debugger.Launch();
            }

            // Force automation
            if (pEventArgs.Args.Contains("/ForceAutomation", StringComparer.OrdinalIgnoreCase))
            {
                // Do not clear UI automation events
                ClearAutomationEventsHelper.IsEnabled = false;
            }

            // If this process does not run as an Administrator, then try to run it elevated and quit this instance
            if (!ApplicationStatus.IsAnAdministrator())
            {
                // Check if this applications could be run as an elevated administrator
                if (!ApplicationStatus.RunElevated(Assembly.GetExecutingAssembly().Location))
                {
                    // Inform the user what is going to happen
                    MessageBox.Show(GUI.Properties.Resources.NotAnElevatedAdministrator,
                        GUI.Properties.Resources.AdministratorOnlyCaption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }

                // Shut the program down
                Shutdown();
                // The elevated copy, if it started, becomes the running instance. This one stops
                // before any logging or services are initialized.
                return;
            }

            // Initialize the loggers
            LogHelper.InitializeGuiLoggers();

            // If there is no graphics hardware acceleration available
            if (!IsHardwareAccelerationAvailable)
            {
                // Change to software only rendering mode
                RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

                // Write a message to the log
                sLog.Warn("No graphics hardware acceleration is available for the application on the device. " +
                        "The DirectX version level is less than version 9.0. Changing render mode to software only.", null);
            }

            // Initialize JamUtils
            ApplicationSettings.InitializeJamUtils(false);

            // Initialize the trial
            ApplicationSettings.InitializeTrial();

            // Show the splash screen
            Cysaren.UI.Controls.SplashScreen.Instance.Show(0);

            // Then start the shell to user interface ...
            StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);

            // Initialize the application services
            InitializeApplication(pEventArgs.Args);

            // Check the installed license key
            CheckLicense();

            // Use the current culture for all framework elements
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        /// <summary>
        /// The order matters: error reporting is set up before anything that may throw, and the
        /// database switches are handled before WatchConfig is created.
        /// </summary>
        private static void InitializeApplication(string[] pArgs)
        {
            // Resolve assemblies
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;

            // Initialize error reporting
            ErrorReport.InitErrorReporting(JamUtilsCore.CoreObject, () => new ErrorReportWindow());

            // Register exception handlers
            ErrorReport.RegisterExceptionHandlers(Jam.JamUtilsCore.CoreObject.ProductMailAddress);

            // Initialize help
            HelpProvider.Initialize();

            // Set the help file path
            HelpProvider.HelpFilePath = ApplicationSettings.HelpFilePath;
            // Both help paths come from ApplicationSettings, which must already be initialized by
            // InitializeJamUtils in OnStartup.
            HelpProvider.PdfHelpFilePath = ApplicationSettings.PdfHelpFilePath;

            // Register for applications restart
            RestartManager.RegisterApplicationRecoveryAndRestart();

            // Configure or maintain the database if requested
            RestoreDatabase(pArgs);

            // Create the watch configuration instance
            DataModel.Service.WatchConfig.CreateInstanceAsync();

            // Hook up the settings with ReflectionUtils
            ReflectionUtils.Settings = (System.Configuration.ApplicationSettingsBase)Settings.Gui.General;

            // Instantiates the main service object and initializes it.
            ConfiguredObjects.InstanceSetup(Application.Current.Dispatcher);

            // Register resources source
            RemoteResource.Default.AddResourceSource(typeof(SensorData).Assembly);

            // Register the resource mappings
            CreateResources();
        }

        /// <summary>
        /// Returning null supplies no assembly, so the runtime's usual load failure proceeds.
        /// </summary>
        private static Assembly OnAssemblyResolve(object pSender, ResolveEventArgs pArgs)
        {
            return null;
        }

        /// <summary>
        /// The /ConfigureDatabase dialog is modal and runs before WatchConfig is created. Settings
        /// saved there are therefore in place for the rest of initialization.
        /// </summary>
        private static void RestoreDatabase(string[] pArgs)
        {
            // Show the Configure Database dialog box if requested
            if (pArgs.Contains("/ConfigureDatabase", StringComparer.OrdinalIgnoreCase))
            {
                // The form is disposed as soon as the dialog closes.
                using (var lSettingsForm = new RestoreDbSettings())
                {
                    lSettingsForm.ShowDialog();
                }
            }

            // Schema maintenance is only available in debug mode
            if (!DataModel.Service.WatchConfig.IsDebugMode)
            {
                // Without debug mode, /RecreateSchema and /UpdateSchema are silently ignored and
                // startup continues normally.
                return;
            }

            // Recreate the schema if needed
            if (pArgs.Contains("/RecreateSchema", StringComparer.OrdinalIgnoreCase))
            {
                // The finally block always exits the process with code 0, even when a DbException
                // was logged. A non-database exception still reaches finally and exits, so it is
                // never reported. The caller cannot tell success from failure by the exit code.
                try
                {
                    // First clear the persistence configuration cache
                    // All changes are not saved for now...
                    // That means to get the persistent settings we need to fetch a fresh one
                    PersistenceProvider.ClearConfigurationCache();

                    // Libraries must be loaded before the provider is built, because the provider
                    // takes the manager and its mappings.
                    var lLibraryManager = Libraries.LibraryManager.Instance;
                    lLibraryManager.LoadLibraries();

                    // Create a persistence provider
                    var lPersistenceProvider = new PersistenceProvider(lLibraryManager, false, true, TimeSpan.Zero);

                    // The drop must come before the create, so the new schema starts from an empty
                    // database rather than merging with old tables.
                    lPersistenceProvider.SchemaDrop();
                    // This runs after LoadLibraries, so the schema covers every mapped type the
                    // loaded libraries contribute.
                    lPersistenceProvider.SchemaCreate(true);
                }
                catch (DbException lEx)
                {
                    sLog.Error("Exception while recreating schema.", lEx);
                }
                finally
                {
                    // Exit regardless of any exceptions thrown
                    Environment.Exit(0);
                }

                // This is never reached because Environment.Exit does not return. The recreate and
                // update switches are therefore mutually exclusive, and recreate wins.
                return;
            }

            // Update the schema if needed
            if (pArgs.Contains("/UpdateSchema", StringComparer.OrdinalIgnoreCase))
            {
                // Same pattern as recreate: the process exits with code 0 whatever happens, so the
                // GUI never starts when this switch is given.
                try
                {
                    // First clear the persistence configuration cache
                    // All changes are not saved for now...
                    // That means to get the persistent settings we need to fetch a fresh one
                    PersistenceProvider.ClearConfigurationCache();

                    var lLibraryManager = Libraries.LibraryManager.Instance;
                    lLibraryManager.LoadLibraries();

                    // Create a persistence provider
                    var lPersistenceProvider = new PersistenceProvider(lLibraryManager, false, true, TimeSpan.Zero);

                    lPersistenceProvider.SchemaUpdate();
                }
                catch (DbException lEx)
                {
                    sLog.Error("Exception while updating schema.", lEx);
                }
                finally
                {
                    // Exit regardless of any exceptions thrown
                    Environment.Exit(0);
                }
            }
        }

        //---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//

        private static void CreateResources()
        {
            // Only these two assemblies are scanned. Mappings defined in any other assembly are
            // never registered.
            var lReflectionList = new List<Assembly> { typeof(MainWindowModel).Assembly, typeof(NotificationService.INotificationService).Assembly };
            // Only concrete types whose direct base type is ResourceMapping<T> are picked. A type
            // derived further down, from a subclass of a mapping, is not found.
            var lTypesWithMyAttribute =
                from lA in lReflectionList
                from lT in lA.DefinedTypes
                where !lT.IsAbstract && (lT.BaseType != null)
                where lT.BaseType.IsGenericType && (lT.BaseType.GetGenericTypeDefinition() == typeof(ResourceMapping<>))
                select Activator.CreateInstance(lT, true);

            // Activator.CreateInstance with nonPublic true also allows private parameterless
            // constructors. The Cast throws if a matched type does not implement
            // ITypeResourceAccessor.
            var lTypesWithMyAttributeList = lTypesWithMyAttribute.Cast<ITypeResourceAccessor>().ToList();

            // The list is materialized before registering, so every mapping is created exactly
            // once.
            ResourceProvider.DefaultInstance.Register(lTypesWithMyAttributeList);
        }

        /// <summary>
        /// If the protection layer is unavailable, no check happens and startup continues.
        /// </summary>
        private static void CheckLicense()
        {
            // Only check the license if the protection is available
            if (!Armadillo.Instance.IsAvailable(false))
            {
                return;
            }

            // Both queries run on every start where the protection is available.
            var lValidKeyInstalled = Armadillo.Instance.IsValidKeyInstalled();
            var lUsingStolenKey = Armadillo.Instance.UsingStolenKey();

            // Quit the program if there is no valid key
            if (!lValidKeyInstalled | lUsingStolenKey)
            {
                // Environment.Exit ends the process at once, before StartupUri can open the main
                // window. No shutdown events from the WPF application run.
                Environment.Exit(-1);
            }
        }
        #endregion Methods
        //---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//---//
    }
}
