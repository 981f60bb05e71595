/*
 * Starts the Server Sentinel GUI process. Main first hands off to an already running instance or
 * relaunches itself elevated when needed, then registers the global settings, error, assembly and
 * type handlers before any form is shown. A loop reads only the first command-line argument to
 * choose a one-shot action (schema recreation, migration, help, first-run wizard, database
 * reconfiguration) or to fall through to the main window. Recoverable settings failures while the
 * main window runs send control back through the loop, and the schema operation chosen earlier is
 * kept for the next attempt. The named mutex tells whether this process is the main instance and
 * is released on every exit from the loop.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Jam.Configuration;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.DatabaseMigration.Forms;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.Setup;
using Cysaren.ServerSentinel.GUI.helperforms;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Model;
using Jam.Utils;

using log4net;
using log4net.Repository.Hierarchy;

namespace Cysaren.ServerSentinel
{
    static partial class Program
    {
        #region Command line Arguments

        /// <summary>
        /// Matched against args[0] with ordinal, case-sensitive comparisons, so "/NoVisualStyles"
        /// would not match; only the schema-update switch is read from args[1], inside
        /// ConfigureDatabase.
        /// </summary>
        const string cArgumentNoVisualStyles = "/novisualstyles";
        const string cArgumentRecreateSchema = "/recreateschema";
        const string cArgumentDontStart = "/dontstart";
        const string cArgumentReconfig = "/reconfigure";
        const string cArgumentSchemaUpdate = "/schemaupdate";
        const string cArgumentMigrate = "/migrate";
        const string cArgumentMigrateSetup = "/migrateSetup";
        const string cArgumentDefaultConfiguration = "/CreateDefaultConfiguration";
        const string cArgumentHelp = "/?";
        const string cArgumentQuiet = "/q";

        #endregion

        #region Members

        /// <summary>
        /// Class-wide log4net logger, used by the exception handlers and the error report filter.
        /// </summary>
        static readonly ILog logger = LogManager.GetLogger(typeof(Program));

        #endregion

        #region Methods

        /// <summary>
        /// Handler for catching all exceptions which force the
        /// application to restart. After an exception the application can't be sure that it's stable
        /// anymore.
        /// </summary>
        /// <param name="pSender">the sender</param>
        /// <param name="pArgs">event args</param>
        public static void HandleApplicationRestartException(object pSender, UnhandledExceptionEventArgs pArgs)
        {
            // The check compares exact runtime types, so a subclass of CodeGenerationException
            // does not take this branch; a code generation failure shows its full text and ends
            // the process at once.
            if (pArgs.ExceptionObject.GetType().Equals(typeof (CodeGenerationException)))
            {
                MessageBox.Show(pArgs.ExceptionObject.ToString());
                Environment.Exit(-1);
            }

            // Any exception other than an exact ApplicationRestartException is only handled here
            // once ConfiguredObjects.ApplicationRestarted is set; otherwise the method returns and
            // leaves the exception to the runtime's normal unhandled-exception handling.
            if (!pArgs.ExceptionObject.GetType().Equals(typeof (ApplicationRestartException)))
            {
                // InvalidCastException is not logged but still ends the process with -1 like the
                // other unexpected exceptions.
                if (ConfiguredObjects.ApplicationRestarted)
                {
                    if (!pArgs.ExceptionObject.GetType().Equals(typeof (InvalidCastException)))
                    {
                        logger.InfoFormat(CultureInfo.CurrentCulture, "handling unexpected exception {0}", pArgs.ExceptionObject
                            .ToString());
                    }

                    Environment.Exit(-1);
                }

                return;
            }

            // The fixed words are appended after the executable path and process id, giving
            // arguments such as "C:\app\sentinel.exe 4711 new settings restart".
            var arguments = string.Empty;
            arguments += "new settings restart";

            var processId = Process.GetCurrentProcess().Id;
            // The new process is started from the executing assembly's CodeBase, and this process
            // exits right afterwards, so the new process keeps going without this one.
            var startInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().GetName().CodeBase);
            startInfo.Arguments = Application.ExecutablePath + " " + processId + " " + arguments;
            Process.Start(startInfo);

            Environment.Exit(-1);
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // does an instance of the server sentinel GUI already exist?
            //
            if (!SingleInstance.Init())
            {
                // A second instance only brings the first window forward; the short sleeps give
                // the first instance time to react before the message is sent and before this
                // process exits.
                SingleInstance.ShowFirstInstance();
                Thread.Sleep(100);

                // if the user has tried to launch the application from an explorer, pass
                // the path of the application on to the first instance.
                //
                if (args.Length > 0)
                {
                    // build up an argument string to send with the window message
                    //
                    var argumentString = string.Empty;

                    // Every argument is followed by a space, so { "/a", "b" } becomes "/a b "
                    // including the trailing blank.
                    foreach (var arg in args)
                        argumentString += (arg + " ");

                    // send message to the first instance
                    //
                    SingleInstance.SendMessage(argumentString);
                    Thread.Sleep(100);
                    Application.DoEvents();
                }

                // Second instances always end here with -1, whether or not arguments were
                // forwarded.
                Application.Exit();
                return -1;
            }

            // A process without administrator rights never continues: it tries to start itself
            // elevated, shows an error only if that attempt fails, and returns 0 in both cases.
            if (!Cysaren.DataModel.Utils.ApplicationStatus.IsAnAdministrator())
            {
                if (!Cysaren.DataModel.Utils.ApplicationStatus.RunElevated(Application.ExecutablePath))
                {
                    MessageBox.Show(
                        Cysaren.ServerSentinel.GUI.Properties.Resources.YouNeedAdministratorPrivilegesToRunThisApplication,
                        Cysaren.ServerSentinel.GUI.Properties.Resources.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }

                Application.Exit();
                return 0;
            }

            // Both hooks are registered before Settings.Gui.General is first read just below, so
            // errors while loading settings files already reach OnXmlFileSettingsLoadError.
            SendErrorReport.Callback = SendErrorReportCallback;
            XmlFileSettingsProviderEx.LoadError += OnXmlFileSettingsLoadError;

            // initialize the jam utils reflection wrapper settings
            //
            ReflectionUtils.Settings = Settings.Gui.General;

            // initialize the logging
            //
            LogHelper.InitializeGuiLoggers();

            // From here on, unhandled exceptions go through HandleApplicationRestartException,
            // which may start a new process or end this one.
            AppDomain.CurrentDomain.UnhandledException += HandleApplicationRestartException;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.TypeResolve += CurrentDomainOnTypeResolve;

            // Jam utilities and the template engine are set up once per process, before the loop,
            // so repeated loop passes reuse them.
            ApplicationSettings.InitializeJamUtils();
            Application.SetCompatibleTextRenderingDefault(false);
            TemplateEngineWrapper.Initialize();

            // flag to indicate whether the GUI should be started
            //
            var startGuiAppMask = true;
            // Set for each pass from args[0]; after ConfigureDatabase blanks args[0], the next
            // pass starts the main window with this flag false.
            bool emergency = false;

            // is there a mutex for this guy?
            //
            var mutex = new Mutex(false, Resources.ServerSentinel, out bool mainInstance);

            // The finally block disposes the mutex on every return inside the loop as well as on
            // normal completion.
            try
            {
                // Declared outside the loop so the value set by /recreateschema or by a failed
                // database start carries over into the MainForm of the next pass.
                SchemaOperation schemaOperation = default(SchemaOperation);

                // The body runs at least once and repeats only when a branch sets startGuiAppMask
                // back to true: the -9 result of reconfiguration or a recoverable
                // UserSettingsException.
                while (startGuiAppMask)
                {
                    // reset flag
                    //
                    startGuiAppMask = false;
                    // Reset on every pass; without arguments visual styles are always enabled.
                    var enableVisualStyles = true;

                    // process command line arguments
                    //
                    if (args.Length > 0)
                    {
                        // Visual styles are disabled only when /novisualstyles is the first
                        // argument; any other first argument keeps them on.
                        enableVisualStyles = (args[0] != cArgumentNoVisualStyles);

                        #region /recreateschema

                        //  RECREATE SCHEMA
                        //
                        if (cArgumentRecreateSchema.Equals(args[0]))
                        {
                            // Recreating the schema needs the main instance; otherwise only a
                            // message is shown and the pass goes on, later returning -2 because
                            // mainInstance is false.
                            if (!mainInstance)
                            {
                                MessageBox.Show(
                                    Cysaren.ServerSentinel.GUI.Properties.Resources.ServerSentinelAppIsRunningCannotRecreateSchema,
                                    string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.GUI.Properties.Resources.ErrorEx, Cysaren.ServerSentinel.GUI.Resources.Strings.cServerSentinel), MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Nothing is recreated here; the value is passed to MainForm when
                                // it is constructed below.
                                schemaOperation = SchemaOperation.RecreateSchema;
                            }
                        }

                        #endregion

                        #region /migrateSetup

                        // Show migrations dialog
                        // 
                        if (args[0].Equals(cArgumentMigrateSetup))
                        {
                            // needed to show the migration form
                            //
                            Application.EnableVisualStyles();

                            // The migration setup form runs its own message loop, and the process
                            // ends with 0 once it closes, without opening the main window.
                            using (var migrationForm = new MigrationForm(MigrationTypes.MigrationSetup))
                            {
                                migrationForm.ShowInTaskbar = true;
                                Application.Run(migrationForm);
                            }

                            return 0;
                        }

                        #endregion

                        #region Display help

                        //  HELP
                        //
                        if (args[0].Equals(cArgumentHelp))
                        {
                            // Help only shows the usage text and ends with 0.
                            MessageBox.Show(
                                Cysaren.ServerSentinel.GUI.Properties.Resources.ServerSentinelUsageAndParameterDescription,
                                string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.GUI.Properties.Resources.ErrorEx, Cysaren.ServerSentinel.GUI.Resources.Strings.cServerSentinel), MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);

                            return 0;
                        }

                        #endregion

                        // The first argument is compared with cArgWatchKernel and the result is
                        // kept in emergency, which MainForm receives.
                        emergency = Resources.cArgWatchKernel.Equals(args[0]);

                        #region /firstrun

                        // On first run the emergency configuration instance is created before the
                        // wizard, and a second argument equal to cArgWatchKernel is passed to the
                        // wizard as emergencyWizard.
                        if (args[0] == Resources.cArgFirstRun)
                        {
                            WatchConfig.CreateEmergencyInstance();
                            var emergencyWizard = false;

                            if (args.Length > 1)
                            {
                                emergencyWizard = args[1] == Resources.cArgWatchKernel;
                            }

                            // Display the Installation Wizard
                            var installationWizard = new InstallationWizard(emergencyWizard);
                            // Show it's Dialog
                            Application.Run(installationWizard);

                            // Exit code 1 tells callers that the wizard was cancelled; any other
                            // result gives 0, and the main window is not started.
                            if (installationWizard.DialogResult == DialogResult.Cancel)
                            {
                                return 1;
                            }

                            return 0;
                        } // first run

                        #endregion

                        #region /reconfigure

                        // CONFIGURE DATABASE
                        //
                        if (args[0] == cArgumentReconfig)
                        {
                            // start the database configuration wizard
                            //
                            int errCode = ConfigureDatabase(args);

                            // Only -9 continues: args[0] was blanked by ConfigureDatabase, so the
                            // next pass matches no switch and starts the main window; 0 and -100
                            // are returned as the exit code.
                            if (errCode != -9)
                            {
                                return (errCode);
                            }

                            startGuiAppMask = true;
                            continue;
                        }

                        #endregion

                        #region /migrate

                        if (args[0] == cArgumentMigrate)
                        {
                            // Migration runs without a window of its own; success or failure is
                            // only reported in a message box, and the process exits with 0 either
                            // way.
                            if (SchemaMigration.MigrateDatabase())
                            {
                                MessageBox.Show(
                                    Cysaren.ServerSentinel.GUI.Properties.Resources.DatabaseMigrationSuccessful,
                                    Cysaren.ServerSentinel.GUI.Properties.Resources.DatabaseMigrationFinished, MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                MessageBox.Show(
                                    Cysaren.ServerSentinel.GUI.Properties.Resources.UnableToMigrateTheDatabase,
                                    Cysaren.ServerSentinel.GUI.Properties.Resources.DatabaseMigrationFinished, MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                            }

                            return 0;
                        }

                        #endregion
                    }

                    // maybe enable Windows XP look.
                    //
                    if (enableVisualStyles)
                    {
                        // EnableVisualStyles has to run before any form is created, which is why
                        // it comes before Application.Run.
                        Application.EnableVisualStyles();
                    }

                    // only start the GUI if there is no other instance.
                    //
                    if (!mainInstance)
                    {
                        // Reached by a second process that obtained the mutex but was not its
                        // creator, for example after a /recreateschema refusal.
                        return -2;
                    }

                    // finally, start the GUI application
                    //
                    try
                    {
                        // Runs the main message loop; a normal close leaves startGuiAppMask false,
                        // so the while loop ends and Main returns 0.
                        Application.Run(new MainForm(schemaOperation, emergency));
                    }
                    catch (UserSettingsException userExc)
                    {
                        // can't be recovered - try to show the GUI, otherwise fail with error messages.
                        //
                        logger.Fatal(userExc.ToString());

                        // The case is chosen by comparing the exception message with resource
                        // strings, so the branches depend on the exact localized text.
                        if (userExc.Message.Equals(Resources.aStrErrInitialDatabaseConnectFailed))
                        {
                            // If the handler reports the problem resolved, the loop starts the
                            // main window again; otherwise the process ends with -6.
                            if (DataModel.ExceptionHandler.HandleInitialDbConnectFailure(userExc))
                            {
                                startGuiAppMask = true;
                            }
                            else
                            {
                                return -6;
                            }
                        }
                        else if (userExc.Message.Equals(Resources.aStrErrInvalidWatchKernelDomain))
                        {
                            // The invalid domain case uses the same handler as the failed first
                            // connection but ends with -8 when it cannot be resolved.
                            if (DataModel.ExceptionHandler.HandleInitialDbConnectFailure(userExc))
                            {
                                startGuiAppMask = true;
                            }
                            else
                            {
                                return -8;
                            }
                        }
                        else
                        {
                            // Any other settings exception starts another pass with
                            // OnInitializeDatabaseFailed, and each further failure of this kind
                            // repeats the pass.
                            startGuiAppMask = true;
                            schemaOperation = SchemaOperation.OnInitializeDatabaseFailed;
                        }
                    } // catch (UserSettingsException userExc)
                } // while(showMainForm)
            }
            finally
            {
                // The null-conditional guards the case where the mutex variable holds no instance.
                mutex?.Dispose();
            }

            return 0;
        } // Main()

        private static void OnXmlFileSettingsLoadError(object pSender, SettingsLoadErrorEventArgs pSettingsLoadErrorEventArgs)
        {
            // A throwaway TopMost form is used as owner so the message box appears above other
            // windows even before any application form exists.
            var topMostMessageBoxWindow = new Form {TopMost = true};

            MessageBox.Show(topMostMessageBoxWindow,
                Resources.XmlFileSettings_LoadErrorMessage.FormatString(pSettingsLoadErrorEventArgs.FileName), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Ignore lets startup continue after the user has seen which settings file failed to
            // load.
            pSettingsLoadErrorEventArgs.Behavior = SettingsLoadErrorBehavior.Ignore;
        }
        
        /// <summary>
        /// Returning null for every request means this handler never resolves a type; resolution
        /// fails unless another handler supplies the assembly.
        /// </summary>
        private static Assembly CurrentDomainOnTypeResolve(object pSender, ResolveEventArgs pArgs)
        {
            return (null);
        } //  CurrentDomainOnTypeResolve()
        
        /// <summary>
        /// Only ArgumentOutOfRangeException is filtered: when its stack trace names one of the
        /// listed places, the report is marked handled and written to the debug log instead; every
        /// other exception is left untouched.
        /// </summary>
        private static void SendErrorReportCallback(EnhancedUnhandledExceptionEventArgs pEventArgs)
        {
            if (pEventArgs.ExceptionObject is ArgumentOutOfRangeException e)
            {
                if (e.StackTrace.Contains("ToolStripSentinelServiceController")
                    || e.StackTrace.Contains("AddPluginObject")
                    || e.StackTrace.Contains("InstallationWizard"))
                {
                    pEventArgs.Handled = true;
                    logger.Debug("SendErrorReportDelegate", e);
                }
            }
        } // SendErrorReportCallback()

        /// <summary>
        /// Helper fro calling the database configuration wizard.
        /// </summary>
        /// <param name="pArgs">command line arguments</param>
        static int ConfigureDatabase(string[] pArgs)
        {
            // The emergency configuration instance is created before the restore wizard runs its
            // own message loop.
            WatchConfig.CreateEmergencyInstance();
            var wizardForm = new RestoreDbSettings();
            Application.Run(wizardForm);

            // clear this command line, so the application is not configured again recursively
            //
            pArgs[0] = string.Empty;

            // Results: OK with no second argument gives 0, OK with "/schemaupdate" as second
            // argument gives 0, OK with any other second argument gives -9 so Main starts the GUI,
            // and any non-OK result gives -100.
            if (wizardForm.DialogResult == DialogResult.OK)
            {
                if (pArgs.Length > 1)
                {
                    return (pArgs[1] == cArgumentSchemaUpdate
                        ? 0
                        : -9);
                }

                return (0);
            }

            return (-100);
        }

        #endregion
    } // class Program
} // namespace Jam.ServerSentinel
