/*
 * Starts the GUI process. It demands administrator rights, then wires settings, logging and
 * AppDomain error and resolve handlers, and uses a named mutex to detect another running instance.
 * A /reconfigure first argument routes into InstallAssemblies, which runs the database-restore
 * dialog and hands an exit code back to Main's loop. HandleApplicationSettingsException reuses the
 * same dialog for settings failures. Unhandled exceptions are sorted by exact type:
 * code-generation errors are shown before exiting, and restart requests hand over to WatchDog.exe
 * before exiting.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jam.Configuration;
using Cysaren.DataModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Jam.Reflection;
using Cysaren.ServerSentinel.Configuration;
using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.Logging;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Summary description for Program.
    /// </summary>
    static class Program
    {
        static readonly ILog _logger = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Switches are compared only against args[0], except /dontstart, which is read from
        /// args[1].
        /// </summary>
        const String _novisualstyles = "/novisualstyles";
        const String _dontstart = "/dontstart";
        const String _reconfigure = "/reconfigure";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static Int32 Main(String[] args) {
            // Without admin rights the process always ends here with 0, whether or not an elevated
            // copy was started; the error box appears only when RunElevated reports failure.
            if (!ApplicationStatus.IsAnAdministrator()) {
                if (!ApplicationStatus.RunElevated(Application.ExecutablePath))
                    MessageBox.Show(Resources.ERROR_YouMustBeAnAdministrator, Resources.ERROR_OperationAborted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return 0;
            }

            // Subscribed before Settings is first touched on the next line, so a settings file
            // that fails to load is handled by OnLoadSettingError.
            XmlFileSettingsProviderEx.LoadError += OnLoadSettingError;

            ReflectionUtils.Settings = Settings.Gui.General;

            LogHelper.InitializeGuiLoggers();

            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            AppDomain.CurrentDomain.TypeResolve += OnTypeResolve;

            ApplicationSettings.InitializeJamUtils(false);

            // WinForms requires this call before the application creates its first window.
            Application.SetCompatibleTextRenderingDefault(false);

            TemplateEngineWrapper.Initialize();

            Boolean createdNew;
            // createdNew is false when another process already created a mutex with this name;
            // with initiallyOwned false this process never holds it, and disposing it only closes
            // the handle.
            using (Mutex mutex = new Mutex(false, "ServerSentinel", out createdNew)) {
                Boolean watchDogMissingAssemblies;
                // Runs at most twice: watchDogMissingAssemblies is reset at the top, so after a -9
                // continue the second pass always breaks or returns.
                while (true) {
                    watchDogMissingAssemblies = false;
                    Boolean useVisualStyles = true;
                    if (args.Length > 0) {
                        useVisualStyles = args[0] != _novisualstyles;
                        // Example: args {"/reconfigure"} with OK in the dialog gives -9, args[0]
                        // becomes empty, the loop repeats with visual styles on, and Main returns
                        // 0 unless another instance exists (-2).
                        if (args[0] == _reconfigure) {
                            Int32 returnCode = InstallAssemblies(args);
                            if (returnCode == -9) {
                                watchDogMissingAssemblies = true;
                                continue;
                            }
                            return returnCode;
                        }
                    }

                    if (useVisualStyles)
                        Application.EnableVisualStyles();

                    if (createdNew == false) {
                        return -2;
                    }

                    if (watchDogMissingAssemblies == false)
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Return codes: -100 when the dialog is not confirmed with OK, 0 when args[1] is
        /// /dontstart, otherwise -9, which Main treats as a request to loop again.
        /// </summary>
        static Int32 InstallAssemblies(String[] args) {
            WatchConfig.CreateEmergencyInstance();

            RestoreDbSettings restoreDb = new RestoreDbSettings();
            // Blocks in a message loop until the restore form closes, so DialogResult is final
            // when read below.
            Application.Run(restoreDb);
            // Clearing the switch in the caller's array stops the next loop pass in Main from
            // reconfiguring again.
            args[0] = String.Empty;

            if (restoreDb.DialogResult != DialogResult.OK)
                return -100;

            if (args.Length > 1 && args[1] == _dontstart)
                return 0;

            return -9;
        }

        /// <summary>
        /// ex.InnerException must be non-null because its message is formatted into the prompt;
        /// answering No returns false without showing the restore dialog.
        /// </summary>
        public static Boolean HandleApplicationSettingsException(UserSettingsException ex) {
            DialogResult result = MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.ApplicationSettingsErrorMessage, "ServerSentinel", ex.InnerException.Message), Resources.ApplicationSettingsErrorCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes) {
                WatchConfig.CreateEmergencyInstance();
                RestoreDbSettings restoreDb = new RestoreDbSettings();
                Application.Run(restoreDb);
                return restoreDb.DialogResult == DialogResult.OK;
            }

            return false;
        }

        /// <summary>
        /// A hidden TopMost form owns the message box so it shows above other windows; the loop
        /// body runs once, and the handler always resumes with default values whatever the user
        /// clicks.
        /// </summary>
        static void OnLoadSettingError(Object sender, SettingsLoadErrorEventArgs e) {
            using (Form form = new Form()) {
                form.TopMost = true;

                while (true) {
                    DialogResult result = MessageBox.Show(form, Resources.LoadError_FormatMessage.FormatString(e.FileName), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Behavior = SettingsLoadErrorBehavior.ResumeWithDefaultValues;
                    break;
                }
            }
        }

        /// <summary>
        /// Returning null leaves every type resolution unresolved.
        /// </summary>
        static Assembly OnTypeResolve(Object sender, ResolveEventArgs e) {
            return null;
        }

        #region Event Handlers

#pragma warning disable 168
        /// <summary>
        /// Types are matched with GetType equality, so subclasses of these exceptions fall through;
        /// other exceptions are left unhandled here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void OnUnhandledException(Object sender, UnhandledExceptionEventArgs e) {
            Boolean isValidationException = e.ExceptionObject.GetType() == typeof(Cysaren.DataModel.CodeGeneration.CodeGenerationException);
            // Acts as an if: Environment.Exit ends the process before the break is reached.
            while (isValidationException) {
                MessageBox.Show(e.ExceptionObject.ToString());
                Environment.Exit(-1);

                break;
            }

            if (e.ExceptionObject.GetType() == typeof(ApplicationRestartException)) {
                String parameters = String.Empty;
                parameters += " /configure ";
                ProcessStartInfo processStartInfo = new ProcessStartInfo("WatchDog.exe");

                Int32 currentProcessId = Process.GetCurrentProcess().Id;

                // Example: process id 1234 yields "\"<exe path>\" 1234 ServerSentinelService
                // /configure ", handing WatchDog.exe this executable and the id of the process
                // that is about to exit.
                processStartInfo.Arguments = "\"" + Application.ExecutablePath + "\" " + currentProcessId + " ServerSentinelService " + parameters;

                Process.Start(processStartInfo);
                Environment.Exit(-1);
            }

            // InvalidCastException is only logged and exited quietly after ConfiguredObjects
            // reports a restart.
            if (ConfiguredObjects.ApplicationRestarted) {
                if (e.ExceptionObject.GetType() == typeof(InvalidCastException)) {
                    _logger.InfoFormat("Exception occured after the application is closed: {0}", e.ExceptionObject.ToString());
                    Environment.Exit(-1);
                }
            }
        }
#pragma warning restore 168

        /// <summary>
        /// Marks an ArgumentOutOfRangeException as handled only when its stack trace passes through
        /// one of three listed ObjectListView members, and logs it at debug level.
        /// </summary>
        static void OnErrorFormSuppression(EnhancedUnhandledExceptionEventArgs e) {
            ArgumentOutOfRangeException argException = e.ExceptionObject as ArgumentOutOfRangeException;
            if (argException != null && (argException.StackTrace.Contains("BrightIdeasSoftware.TreeListView.Tree.GetNthObject") || argException.StackTrace.Contains("BrightIdeasSoftware.VirtualObjectListView.MakeListViewItem") || argException.StackTrace.Contains("BrightIdeasSoftware.ObjectListView.get_SelectedObjects"))) {
                e.Handled = true;

                _logger.Debug("Error occurred which was suppressed.", argException);
            }
        }
        #endregion

        #region AssemblyResolve
        /// <summary>
        /// Only logs the failed name; returning null leaves resolution to fail normally.
        /// </summary>
        static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs e) {
            _logger.DebugFormat("Assembly '{0}' could not be resolved.", e.Name);

            return null;
        }
        #endregion

        /// <summary>
        /// Writes one generated wrapper file per WMI class; for example Win32_Process from
        /// \root\CIMV2 becomes D:\Win32_Process.cs.
        /// </summary>
        static void GenerateCSClasses() {
            String[] namespaces = {"\\root\\CIMV2", "\\root\\DEFAULT", "\\root\\WMI"};
            String[] namespace1Classes = {
                                             "__InstanceCreationEvent",
                                             "Win32_ComputerSystem", 
                                             "Win32_DependentService", 
                                             "Win32_DiskDrive", 
                                             "Win32_DiskDriveToDiskPartition",
                                             "Win32_DiskPartition",
                                             "Win32_LogicalDisk",
                                             "Win32_NTEventlogFile",
                                             "Win32_NTLogEvent",
                                             "Win32_OperatingSystem",
                                             "Win32_PerfRawData_PerfDisk_PhysicalDisk",
                                             "Win32_PerfRawData_PerfOS_Memory",
                                             "Win32_PerfRawData_PerfOS_Processor",
                                             "Win32_PerfRawData_PerfProc_Process",
                                             "Win32_Process",
                                             "Win32_Service",
                                             "Win32_SystemDevices",
                                             "Win32_Volume"
                                         };

            String[] namespace2Classes = {"SystemRestore"};

            String[] namespace3Classes = {"MSStorageDriver_FailurePredictData", "MSStorageDriver_FailurePredictThresholds"};

            // The switch pairs each namespace index with its class list, so the lists are
            // processed in namespace order.
            for (Int32 i = 0; i < namespaces.Length; i++) {
                switch (i) {
                    case 0:
                        foreach (String className in namespace1Classes) {
                            WmiWrapperClassGenerator.GenerateClass("D:\\" + className + ".cs", namespaces[0], className);
                        }
                        break;
                    case 1:
                        foreach (String className in namespace2Classes) {
                            WmiWrapperClassGenerator.GenerateClass("D:\\" + className + ".cs", namespaces[1], className);
                        }
                        break;
                    case 2:
                        foreach (String className in namespace3Classes) {
                            WmiWrapperClassGenerator.GenerateClass("D:\\" + className + ".cs", namespaces[2], className);
                        }
                        break;
                }
            }
        }
    }
}
