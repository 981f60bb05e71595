/*
 * Runs the first-time setup for the service as a wizard form: its pages collect a service account
 * and optional database settings, and the progress page then runs the install work on a
 * BackgroundWorker. Pages skip themselves through their show handlers. In silent mode, or when the
 * service is already installed or the default database is chosen, pages advance on their own. The
 * worker runs six steps in a fixed order: trusted sites, pre-database updates, schema
 * create/update, 2.0-to-3.0 migration, post-database updates and service installation. Each step
 * reports once with a status text and once without, so the label and the progress bar move step by
 * step.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.DatabaseMigration.Forms;
using Cysaren.ServerSentinel.GUI.UserControls;
using log4net;
using Jam.Forms.ActiveDirectory;
using Cysaren.DataModel.Service;
using Jam.Forms;
using Jam.Forms.Wizard;
using Jam.IO;
using Jam.Security;
using Jam.ServiceProcess;

using ADUtils = Jam.ActiveDirectory.ADUtils;

namespace Cysaren.ServerSentinel.GUI.Setup
{
    public partial class InstallationWizard : Form
    {
        #region Constants

        /// <summary>
        /// Wrapped around each step's resource text, so a step name appears as "Status:
        /// &lt;step&gt;..." in the progress label.
        /// </summary>
        private const string cStatusText = "Status: {0}...";
        private const string cTitle = "Setup - {0}";

        #endregion

        #region Fields

        private static readonly ILog cLogger = LogManager.GetLogger(typeof(InstallationWizard));
        /// <summary>
        /// Cleared only when the service is already installed; the install step then just advances
        /// the bar.
        /// </summary>
        private bool m_InstallService = true;
        private readonly bool m_Silent;
        /// <summary>
        /// Domain lookup started in the constructor on a pool thread, so the result may already be
        /// there when the service page reads it.
        /// </summary>
        private Task<string> m_DomainTask;

        private IContainer components;
        private Wizard wizard;
        private ADUserControl adUserControl;
        private WizardPage serviceConfigurationWizardPage;
        private WizardPage progressWizardPage;
        private Label progressStatusLabel;
        private ProgressBar progressBar;
        private WizardPage databaseWizardPage;
        private UserControlDatabaseConfig userControlDatabaseConfig;
        private WizardPage selectionWizardPage;
        private RadioButton databaseConfigureRadioButton;
        private RadioButton databaseDefaultRadioButton;
        private Label label1;
        private BackgroundWorker installBackgroundWorker;

        #endregion

        #region Construction

        public InstallationWizard(bool pSilent)
        {
            InitializeComponent();

            // Matches the six worker steps; each step makes exactly one progress report without
            // state, and only those reports advance the bar.
            progressBar.Maximum = 6;

            Text = String.Format(CultureInfo.CurrentCulture, cTitle, ApplicationSettings.ServiceDisplayName);

            serviceConfigurationWizardPage.HeaderDescription =
                String.Format(Resources.InstallationWizardManual.Page_ServiceConfiguration_Description, ApplicationSettings.ServiceDisplayName);

            databaseWizardPage.HeaderDescription =
                String.Format(Resources.InstallationWizardManual.Page_DatabaseConfiguration_Description, ApplicationSettings.ServiceDisplayName);

            m_Silent = pSilent;
            m_DomainTask = Task.Factory.StartNew(() => ADUtils.GetDomainName());
        }

        #endregion

        #region Methods

        private static void AddIxbeBexSites(BackgroundWorker pWorker)
        {
            cLogger.Info("Adding IxbeBex sites to Trusted Sites...");
            pWorker.ReportProgress(0,
                                   String.Format(CultureInfo.CurrentCulture, cStatusText,
                                                 Resources.InstallationWizardManual.Step_AddingIxbeBexSites));
            URLSecurity.AddIxbeBexSites();
            pWorker.ReportProgress(0);
        }

        private static void CreateOrUpdateDatabaseScheme(BackgroundWorker pWorker)
        {
            cLogger.Info("Looking for pending database updates...");
            pWorker.ReportProgress(0,
                                   String.Format(CultureInfo.CurrentCulture, cStatusText,
                                                 Resources.InstallationWizardManual.Step_CreateUpdateDatabaseScheme));
            WatchConfig.CreateInstance(null, SchemaOperation.CreateUpdate, 1, false);
            pWorker.ReportProgress(0);
        }

        /// <summary>
        /// Builds the service account from the option chosen in the AD control and runs the service
        /// executable with "-install". The username and password switches are added only when those
        /// values are non-empty.
        /// </summary>
        private void InstallServiceAsync(BackgroundWorker pWorker)
        {
            if (m_InstallService == false)
            {
                pWorker.ReportProgress(0);
                return;
            }
            cLogger.InfoFormat("Installing service {0}...", ApplicationSettings.ServiceDisplayName);
            pWorker.ReportProgress(0,
                                   String.Format(CultureInfo.CurrentCulture, cStatusText,
                                                 Resources.InstallationWizardManual.Step_InstallingService));


            string username = string.Empty, password = string.Empty;
            switch (adUserControl.UserOption)
            {
                case ADUserDialogOption.SelectUser:
                case ADUserDialogOption.TypeName:
                    {
                        // With no AD object selected, both values stay empty and only "-install"
                        // is passed.
                        if (adUserControl.ADObject != null)
                        {
                            // Prefixes the logon name with the machine's DNS domain in
                            // domain\logon form, using the platform directory separator as the
                            // delimiter.
                            username = $"{IPGlobalProperties.GetIPGlobalProperties().DomainName}{Path.DirectorySeparatorChar}{adUserControl.ADObject.LogonName}";
                            password = adUserControl.ADObject.Password;
                        }

                        break;
                    }
                case ADUserDialogOption.SpecifyNonAD:
                    {
                        username = adUserControl.UsernameWithoutAD;
                        password = adUserControl.PasswordWithoutAD;
                        break;
                    }
                default:
                    // The local system account's name is passed with no password.
                    username = ServiceAccount.LocalSystem.ToString();
                    break;
            }
            string arguments = "-install";
            if (string.IsNullOrEmpty(username) == false)
            {
                arguments = $"{arguments} -username {QuoteArgument(username)}";
            }
            if (string.IsNullOrEmpty(password) == false)
            {
                arguments = string.Format(CultureInfo.InvariantCulture, "{0} -password {1}", arguments, QuoteArgument(password));
            }
            Files.Exec(Path.Combine(ApplicationSettings.ApplicationBasePath, ApplicationSettings.ServiceExe), arguments, int.MaxValue, true);
            pWorker.ReportProgress(0);
        }

        /// <summary>
        /// Wraps a value in double quotes using the Windows command-line escaping rules.
        /// Backslashes are counted and written out only when a non-backslash follows. Before a
        /// quote they are doubled plus one, so the quote stays literal. Before the closing quote
        /// they are doubled. Example: C:\dir\ becomes "C:\dir\\", and a\"b becomes "a\\\"b".
        /// </summary>
        private static string QuoteArgument(string pValue)
        {
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in pValue)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // A run of backslashes followed by an ordinary character is kept as is; only a
                // following quote needs 2n+1.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                builder.Append(c);
            }
            // Backslashes at the end are doubled so the closing quote is not read as escaped.
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        private void MigrateDatabase20To30(BackgroundWorker pWorker)
        {
            cLogger.Info("Migrating database from version 2.0 to 3.0");
            // The form and its dialog must be created on the UI thread, so the work is marshalled
            // there. Invoke makes the worker wait until the delegate returns.
            Invoke((MethodInvoker)delegate
            {
                using (MigrationForm migrationForm = new MigrationForm(MigrationTypes.Mig2To3))
                {
                    // If the migration form is already disposed right after it is created, no
                    // dialog is shown and the step only advances the bar.
                    if (migrationForm.IsDisposed)
                    {
                        pWorker.ReportProgress(0);
                        return;
                    }
                    pWorker.ReportProgress(0, String.Format(CultureInfo.CurrentCulture, cStatusText, Resources.InstallationWizardManual.Step_MigratingDatabase));
                    // A modal dialog is opened on the UI thread with this form as owner. The
                    // worker step blocks until the dialog is closed.
                    migrationForm.ShowDialog(this);
                    pWorker.ReportProgress(0);
                }
            });
        }

        private static void UpdateAfterDatabaseInitialization(BackgroundWorker pWorker)
        {
            cLogger.Info("Looking for updates part II...");

            pWorker.ReportProgress(0, String.Format(CultureInfo.CurrentCulture, cStatusText, Resources.InstallationWizardManual.Step_PerformingUpdatesPart2));
            // Waits on the task from the worker thread, so the next step starts only after these
            // updates finish.
            UpdateMigration.RunAfterDatabaseInitializationAsync().Wait();
            pWorker.ReportProgress(0);
        }

        private static void UpdateBeforeDatabaseInitialization(BackgroundWorker pWorker)
        {
            cLogger.Info("Looking for updates part I...");

            pWorker.ReportProgress(0, String.Format(CultureInfo.CurrentCulture, cStatusText, Resources.InstallationWizardManual.Step_PerformingUpdatesPart1));
            // Waits on the task so the schema step never runs before these updates complete.
            UpdateMigration.RunBeforeDatabaseInitializationAsync().Wait();
            pWorker.ReportProgress(0);
        }

        #endregion

        #region Event handlers

        private void OnShown(object pSender, EventArgs pEventArgs)
        {
            // Runs the first page's show-from-next handling when the form first appears, so silent
            // mode and skip logic also apply to the opening page.
            wizard.Pages[0].OnShowFromNext(wizard);
        }

        private void OnSelectionWizardPageShowFromNext(object pSender, EventArgs pEventArgs)
        {
            if (m_Silent)
                wizard.Next();
        }

        private void OnServiceConfigurationWizardPageShowFromNext(object pSender, EventArgs pEventArgs)
        {
            // An installed service makes account input pointless, so the page is skipped and the
            // install step becomes a no-op.
            if (Service.IsServiceInstalled(ApplicationSettings.Default.ServiceName))
            {
                m_InstallService = false;
                wizard.Next();
                return;
            }
            if (m_Silent)
            {
                // Silent runs take the non-AD option with whatever those fields hold.
                adUserControl.UserOption = ADUserDialogOption.SpecifyNonAD;
                wizard.Next();
                return;
            }

            // Blocks the UI thread until the domain lookup ends; a null or empty domain turns off
            // AD selection.
            if (String.IsNullOrEmpty(m_DomainTask.Result) == true)
                adUserControl.AccessibleAD = false;
        }

        private void OnServiceConfigurationWizardPageCloseFromNext(object pSender, PageEventArgs pEventArgs)
        {
            if (m_InstallService)
            {
                if (adUserControl.ValidateData() == false)
                {
                    // Pointing the event at the current page keeps the user here until the account
                    // data validates.
                    pEventArgs.Page = serviceConfigurationWizardPage;
                }
            }
        }

        private void OnDatabaseWizardPageCloseFromNext(object pSender, PageEventArgs pEventArgs)
        {
            // Unchanged settings need no apply, so the page closes at once.
            if (userControlDatabaseConfig.SettingsChanged == false)
                return;

            using (new CursorSwitch())
            {
                // A failed apply keeps the user on the database page.
                if (!userControlDatabaseConfig.ApplySettings())
                    pEventArgs.Page = databaseWizardPage;
            }
        }

        private void OnDatabaseWizardPageShowFromBack(object pSender, EventArgs pEventArgs)
        {
            // With the default database chosen this page is skipped in both directions, so Back
            // goes past it as well.
            if (databaseDefaultRadioButton.Checked)
                wizard.Back();
        }

        private void OndDatabaseWizardPageShowFromNext(object pSender, EventArgs pEvengArgs)
        {
            if (databaseDefaultRadioButton.Checked)
                wizard.Next();
        }

        private void OnProgressWizardPageShowFromNext(object pSender, EventArgs pEventArgs)
        {
            // Navigation is locked while the worker runs; the completion handler enables Next
            // again.
            wizard.NextEnabled = wizard.BackEnabled = wizard.CancelEnabled = false;

            // Do the installation in a background thread because the UI needs to be updated.
            installBackgroundWorker.DoWork += OnInstallBackgroundWorkerOnDoWork;
            installBackgroundWorker.ProgressChanged += OnInstallBackgroundWorkerOnProgressChanged;
            installBackgroundWorker.RunWorkerCompleted += OnInstallBackgroundWorkerOnRunWorkerCompleted;
            installBackgroundWorker.RunWorkerAsync();
        }
        
        /// <summary>
        /// Runs on the worker thread; the order matters because the schema step follows the
        /// pre-database updates and the service is installed last. Any exception ends the remaining
        /// steps and reaches the completion handler as Error.
        /// </summary>
        private void OnInstallBackgroundWorkerOnDoWork(object pSender, DoWorkEventArgs pEventArgs)
        {
            BackgroundWorker worker = (BackgroundWorker) pSender;

            AddIxbeBexSites(worker);
            UpdateBeforeDatabaseInitialization(worker);
            CreateOrUpdateDatabaseScheme(worker);
            MigrateDatabase20To30(worker);
            UpdateAfterDatabaseInitialization(worker);
            InstallServiceAsync(worker);
        }

        private void OnInstallBackgroundWorkerOnProgressChanged(object pSender, ProgressChangedEventArgs pEventArgs)
        {
            // Reports that carry a state set the status text; reports without one advance the bar.
            if (pEventArgs.UserState != null)
            {
                progressStatusLabel.Text = pEventArgs.UserState.ToString();
            }
            else
            {
                progressBar.PerformStep();
            }
        }

        private void OnInstallBackgroundWorkerOnRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pEventArgs)
        {
            // Next is enabled again whether the run failed or succeeded.
            wizard.NextEnabled = true;
            if (pEventArgs.Error != null)
            {
                progressStatusLabel.Text = Resources.InstallationWizardManual.Step_Failed;
                cLogger.Error("RunWorkerCompleted", pEventArgs.Error);
                // The worker's error is rethrown on the UI thread, wrapped with an empty message.
                throw new InvalidOperationException(String.Empty, pEventArgs.Error);
            }
            progressStatusLabel.Text = Resources.InstallationWizardManual.Step_Finished;
            // A successful run closes the wizard straight away.
            Close();
        }

        #endregion

        #region Base class overrides

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components before the base form cleans up.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}
