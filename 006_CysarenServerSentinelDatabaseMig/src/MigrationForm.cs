/*
 * Runs a wizard that migrates data from the database in the stored configuration file into a
 * different target database, then saves the target settings and restarts the application. The
 * chosen target is kept in _currentDbConfiguration, which is captured whenever the target page is
 * left and restored when that page is shown again. Start on the progress page locks the wizard and
 * runs MigrationRunner on a BackgroundWorker. The runner's two progress callbacks are marshalled
 * to the UI thread to drive the total and current bars. On success the completion handler stamps a
 * version, saves the configuration and restarts through WatchDog.exe; on failure it shows the
 * innermost database error and re-enables Cancel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms.Wizard;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.Persistence;

using NHibernate.Exceptions;

using DbConfiguration = Cysaren.DataModel.DbSettings.Configuration;
using Win32Exception = System.ComponentModel.Win32Exception;

namespace Cysaren.ServerSentinel.DatabaseMigration.Forms
{
    public partial class MigrationForm : Form
    {
        #region Variables

        static readonly ILog _logger = LogManager.GetLogger(typeof(MigrationForm));
        /// <summary>
        /// Target configuration; null until the target page is first closed, then read by the
        /// worker and by the success path.
        /// </summary>
        DbConfiguration _currentDbConfiguration;
        /// <summary>
        /// Loaded once in the constructor; it is the migration source and also supplies the type
        /// for a blank target configuration.
        /// </summary>
        readonly DbConfiguration _sourceDbConfiguration;
        BackgroundWorker _backgroundWorker;

        #endregion //Variables
        
        #region Ctor

        public MigrationForm()
        {
            _sourceDbConfiguration = ConfigurationFactory.CreateConfigurator(PersistenceProvider.ConfigurationPath);

            InitializeComponent();
            _infoPage.PageText = Properties.Resources.WizardDescription;
            // SQLite cannot be chosen as the migration target.
            _targetDatabaseConfig.DisableSqliteConfiguration();
            _targetDbConfigWizardPage.Header.Image = Properties.Resources.HeaderIcon;
            _progressWizardPage.Header.Image = Properties.Resources.HeaderIcon;
            _infoWizardPage.Header.Visible = false;
            _progressPage.StartMigrationClicked += HandleStartMigrationClicked;
        }
        #endregion //Ctor

        #region Methods

        /// <summary>
        /// Sets the restart flags, disables the form and starts WatchDog.exe with the quoted
        /// executable path, this process id, the service name and the original arguments, then
        /// shuts the WPF application down.
        /// </summary>
        void RestartServerSentinel()
        {
            ConfiguredObjects.ApplicationRestarted = true;
            ApplicationStatus.Instance.ShowOnCloseHint = false;

            Enabled = false;

            var restartParams = string.Empty;
            var commandLineArgs = Environment.GetCommandLineArgs();

            // Index 0 is the program path and is skipped; every later argument is followed by a
            // space, so "app.exe /a /b" yields "/a /b ".
            for (var i = 1; i < commandLineArgs.Length; ++i)
            {
                restartParams += commandLineArgs[i] + " ";
            }
            try
            {
                var currentProcessId = Process.GetCurrentProcess().Id;

                var watchDogAppPath = new ProcessStartInfo("WatchDog.exe");
                watchDogAppPath.Arguments = "\"" + Application.ExecutablePath
                    + "\" " + currentProcessId + " ServerSentinelService " + restartParams;
                Process.Start(watchDogAppPath);
                // The UI thread blocks for two seconds in total before Shutdown is called.
                Thread.Sleep(1000);
                Thread.Sleep(1000);
                System.Windows.Application.Current.Shutdown();
            }
            catch (Win32Exception ex)
            {
                // Process.Start raised a Win32Exception, so the flag and the form are restored and
                // the user can keep working.
                ConfiguredObjects.ApplicationRestarted = false;
                Enabled = true;
                MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void HandleStartMigrationClicked(object sender, EventArgs e)
        {
            // The start button, both checkboxes, Back and Cancel stay locked while the worker
            // reads the choices; only the failure path re-enables Cancel.
            _progressPage.ButtonEnabled = false;
            _progressPage.MigrateActionLogsCheckBox.Enabled = false;
            _progressPage.MigrateSensorDataCheckBox.Enabled = false;
            _wizard.BackEnabled = false;
            _wizard.CancelEnabled = false;

            _backgroundWorker = new BackgroundWorker()
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = true
            };
            _backgroundWorker.DoWork += HandleWorkerDoWork;
            _backgroundWorker.RunWorkerCompleted += HandleWorkerCompleted;
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// e.Error holds any exception that escaped Migrate in HandleWorkerDoWork.
        /// </summary>
        void HandleWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var exception = e.Error;
            if (exception != null)
            {
                _logger.Error(Properties.Resources.ErrorDuringDatabaseMigration + e.Error.Message, e.Error);
                // The log keeps the full outer exception, but the dialog shows the wrapped
                // database exception when ExtractDbException finds one, otherwise the outer
                // message.
                var adoException = e.Error as GenericADOException;
                if (adoException != null)
                {
                    var innerException = ADOExceptionHelper.ExtractDbException(adoException);
                    if (innerException != null)
                        exception = innerException;
                }
                MessageBox.Show(Properties.Resources.MigrationNotCorrectFinished
                    + Environment.NewLine + exception.Message, Properties.Resources.MigrationError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _wizard.CancelEnabled = true;
            }
            else
            {
                // The queued work opens a target session to write the version, enables Next, and
                // overwrites the stored configuration with the target settings.
                this.BeginInvokeEX(() =>
                {
                    using (var session = DbConfiguration.SessionFactoryTarget.OpenSession())
                    {
                        ApplicationSettings.SetDatabaseVersion(session, "4.2.2.726");
                    }

                    _wizard.NextEnabled = true;

                    DbConfiguration.Save(PersistenceProvider.ConfigurationPath, _currentDbConfiguration);
                });

                MessageBox.Show(StringExtensions.FormatString(Properties.Resources.MigrationSuccessfulFinished,
                    "ServerSentinel"),
                    string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                // The restart begins only after the user dismisses the success message.
                RestartServerSentinel();
            }
        }

        void HandleWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The callbacks may run off the UI thread, so each update method wraps its body in
            // InvokeEX.
            var progressHandler = new Progress<DetailedProgress>(UpdateTaskProgress);
            var progressDataHandler = new Progress<DetailedProgress>(UpdateSubtaskProgress);

            var migrationRunner = new MigrationRunner()
            {
                MigrateActionLogsSelected = _progressPage.MigrateActionLogsCheckBox.Checked,
                MigrateSensorDataSelected = _progressPage.MigrateSensorDataCheckBox.Checked
            };
            migrationRunner.Migrate(_sourceDbConfiguration, _currentDbConfiguration, progressHandler, progressDataHandler);
        }

        void UpdateSubtaskProgress(DetailedProgress progress)
        {
            this.InvokeEX(() =>
            {
                // Once the total bar is full, late subtask reports are ignored so the reset
                // current bar stays empty.
                if (_progressPage.TotalProgressBar.Value == _progressPage.TotalProgressBar.Maximum)
                    return;

                // A Maximum of 0 means no count is known, so a marquee with a fixed 0 to 100 range
                // is shown. Otherwise the bar shows a count, for example 40 of 200.
                if (progress.Maximum == 0)
                {
                    _progressPage.CurrentProgressBar.Style = ProgressBarStyle.Marquee;
                    _progressPage.CurrentProgressLabel.Text = StringExtensions.FormatString(Properties.Resources.ProgressCurrentMarquee,
                        progress.Description);
                    _progressPage.CurrentProgressBar.Maximum = 100;
                    _progressPage.CurrentProgressBar.Value = 0;
                }
                else
                {
                    _progressPage.CurrentProgressBar.Style = ProgressBarStyle.Continuous;
                    _progressPage.CurrentProgressLabel.Text = StringExtensions.FormatString(
                        Properties.Resources.ProgressCurrent, progress.Description, progress.Value, progress.Maximum);
                    // Maximum is assigned before Value so a value above the previous maximum is
                    // accepted.
                    _progressPage.CurrentProgressBar.Maximum = progress.Maximum;
                    _progressPage.CurrentProgressBar.Value = progress.Value;
                }
            });
        }

        void UpdateTaskProgress(DetailedProgress progress)
        {
            this.InvokeEX(() =>
            {
                // Delta must be set on every task report. The bar adds each delta, and the label
                // shows Value + 1 as the step in progress: after two deltas of 1 out of 5, it
                // reads step 3 of 5.
                _progressPage.TotalProgressBar.Maximum = progress.Maximum;
                _progressPage.TotalProgressBar.Value += progress.Delta.Value;
                _progressPage.TotalProgressLabel.Text = StringExtensions.FormatString(
                    Properties.Resources.ProgressTotal, _progressPage.TotalProgressBar.Value + 1,
                    progress.Maximum);
                // When all tasks are done the label shows completion and the current bar is
                // cleared to 0 of 1.
                if (_progressPage.TotalProgressBar.Value == _progressPage.TotalProgressBar.Maximum)
                {
                    _progressPage.TotalProgressLabel.Text = Properties.Resources.ProgressCompleted;
                    _progressPage.CurrentProgressBar.Style = ProgressBarStyle.Continuous;
                    _progressPage.CurrentProgressLabel.Text = string.Empty;
                    _progressPage.CurrentProgressBar.Maximum = 1;
                    _progressPage.CurrentProgressBar.Value = 0;
                }
            });
        }

        void HandleProgressPageShown(object sender, EventArgs e)
        {
            // Next stays off until the success path in HandleWorkerCompleted enables it.
            _wizard.NextEnabled = false;
        }

        void HandleTargetDatabaseConfigBackPageClosing(object sender, PageEventArgs e)
        {
            // Capturing the settings on Back too means they are restored when the page is shown
            // again.
            _currentDbConfiguration = _targetDatabaseConfig.CurrentConfiguration;
        }

        void HandleTargetDatabaseConfigNextPageClosing(object sender, PageEventArgs e)
        {
            _currentDbConfiguration = _targetDatabaseConfig.CurrentConfiguration;
            // Setting e.Page to the target page keeps the wizard there when the target is the same
            // database as the source.
            if (_sourceDbConfiguration.IsDatabaseEqual(_currentDbConfiguration))
            {
                MessageBox.Show(Properties.Resources.TargetDatabaseMustBeDifferent, Properties.Resources.SettingsInvalid,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Page = _targetDbConfigWizardPage;
            }
            else
            {
                // Validity is checked only after the target is known to differ from the source.
                if (!_targetDatabaseConfig.SelectedSettingsConfigurator.SettingsValid)
                {
                    MessageBox.Show(Properties.Resources.DetectedWrongConfigurationMessage, Properties.Resources.SettingsInvalid,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Page = _targetDbConfigWizardPage;
                }
            }
        }

        void HandleTargetDatabaseConfigPageShown(object sender, EventArgs e)
        {
            // Handles showing from either direction: later visits restore the last settings, and
            // the first visit gets a fresh instance of the source configuration's type, which
            // needs a parameterless constructor.
            if (_currentDbConfiguration != null)
                _targetDatabaseConfig.CurrentConfiguration = _currentDbConfiguration;
            else
                _targetDatabaseConfig.CurrentConfiguration = (DbConfiguration)Activator.CreateInstance(_sourceDbConfiguration.GetType());
        }

        #endregion //Methods
    }
}
