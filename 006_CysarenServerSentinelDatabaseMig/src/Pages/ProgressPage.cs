using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.DatabaseMigration.Pages
{
    /// <summary>
    /// Last page of the migration wizard: the options (action logs, sensor data), the button that
    /// starts the migration and the progress of the whole migration and of its current step.
    /// </summary>
    public class ProgressPage : UserControl
    {
        #region Fields

        private readonly Button _startMigrationButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressPage"/> class.
        /// </summary>
        public ProgressPage()
        {
            const AnchorStyles cTopWide = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            MigrateActionLogsCheckBox = new CheckBox { Text = "Migrate the action log", Location = new Point(12, 12), Size = new Size(300, 20), Checked = true, Name = "migrateActionLogsCheckBox" };
            MigrateSensorDataCheckBox = new CheckBox { Text = "Migrate the sensor data", Location = new Point(12, 36), Size = new Size(300, 20), Checked = true, Name = "migrateSensorDataCheckBox" };
            _startMigrationButton = new Button { Text = "Start migration", Location = new Point(12, 66), Size = new Size(140, 25), Name = "startMigrationButton", UseVisualStyleBackColor = true };
            TotalProgressLabel = new Label { Location = new Point(12, 104), Size = new Size(440, 18), Anchor = cTopWide, Name = "totalProgressLabel" };
            TotalProgressBar = new ProgressBar { Location = new Point(12, 124), Size = new Size(440, 20), Anchor = cTopWide, Style = ProgressBarStyle.Continuous, Name = "totalProgressBar" };
            CurrentProgressLabel = new Label { Location = new Point(12, 154), Size = new Size(440, 18), Anchor = cTopWide, Name = "currentProgressLabel" };
            CurrentProgressBar = new ProgressBar { Location = new Point(12, 174), Size = new Size(440, 20), Anchor = cTopWide, Style = ProgressBarStyle.Continuous, Name = "currentProgressBar" };

            _startMigrationButton.Click += (pSender, pArgs) => StartMigrationClicked?.Invoke(this, EventArgs.Empty);

            Controls.AddRange(new Control[] { MigrateActionLogsCheckBox, MigrateSensorDataCheckBox, _startMigrationButton, TotalProgressLabel, TotalProgressBar, CurrentProgressLabel, CurrentProgressBar });
            Size = new Size(464, 206);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the user clicks the button that starts the migration.
        /// </summary>
        public event EventHandler StartMigrationClicked;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the start button can be clicked.
        /// </summary>
        public bool ButtonEnabled
        {
            get { return _startMigrationButton.Enabled; }
            set { _startMigrationButton.Enabled = value; }
        }

        /// <summary>
        /// Gets the option to migrate the action log.
        /// </summary>
        public CheckBox MigrateActionLogsCheckBox { get; }

        /// <summary>
        /// Gets the option to migrate the sensor data.
        /// </summary>
        public CheckBox MigrateSensorDataCheckBox { get; }

        /// <summary>
        /// Gets the progress bar of the whole migration.
        /// </summary>
        public ProgressBar TotalProgressBar { get; }

        /// <summary>
        /// Gets the label of the whole migration's progress.
        /// </summary>
        public Label TotalProgressLabel { get; }

        /// <summary>
        /// Gets the progress bar of the current step.
        /// </summary>
        public ProgressBar CurrentProgressBar { get; }

        /// <summary>
        /// Gets the label of the current step's progress.
        /// </summary>
        public Label CurrentProgressLabel { get; }

        #endregion
    }
}
