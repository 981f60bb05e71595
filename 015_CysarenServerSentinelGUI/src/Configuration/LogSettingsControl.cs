/*
 * Shows and edits log levels, backup counts and maximum file sizes for a general log and an
 * NHibernate log, backed by Settings.Gui.Log. LoadSettings copies stored values into the controls,
 * turning byte sizes into megabytes. SaveSettings writes them back in bytes, then pushes the three
 * levels to the running loggers. The constructor builds the controls, so both methods can be
 * called any time after construction.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Cysaren.ServerSentinel.Configuration;

    using Log = Cysaren.ServerSentinel.Logging;

    /// <summary>
    ///     UserControl для настроек логирования
    /// </summary>
    public class LogSettingsControl : UserControl, IConfigureSettings
    {
        #region Fields

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        private TableLayoutPanel commonTableLayoutPanel;

        private Jam.Forms.EnumComboBox commonLogLevelEnumComboBox;

        private NumericUpDown commonMaxBackupsNumericUpDown;

        private Jam.Forms.EnumComboBox nhibernateLogLevelEnumComboBox;

        private NumericUpDown commonMaxFileSizeNumericUpDown;

        private Label commonMaxFileSizeMbLabel;

        private Label nhibernateLogLevelLabel;

        private Label commonMaxFileSizeLabel;

        private Label commonMaxBackupsLabel;

        private Label commonLogLevelLabel;

        private TableLayoutPanel tableLayoutPanel;

        private GroupBox commonLoggingGroupBox;

        private GroupBox nhibernateLoggingGroupBox;

        private TableLayoutPanel nHibernateTableLayoutPanel;

        private Label nhibernateMaxBackupsLabel;

        private Label nhibernateMaxFileSizeLabel;

        private NumericUpDown nhibernateMaxBackupsNumericUpDown;

        private Label nhibernateMaxFileSizeMbLabel;

        private NumericUpDown nhibernateMaxFileSizeNumericUpDown;

        private Label nhibernateSqlLogLevelLabel;

        private Jam.Forms.EnumComboBox nhibernateSqlLogLevelEnumComboBox;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Конструктор
        /// </summary>
        public LogSettingsControl() { this.InitializeComponent(); }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed;
        ///     otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and the check
            // keeps Dispose from throwing.
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Загрузить настройки в контрол
        /// </summary>
        public void LoadSettings()
        {
            this.commonLogLevelEnumComboBox.SelectedEnum = Settings.Gui.Log.CommonLogLevel;
            this.nhibernateLogLevelEnumComboBox.SelectedEnum = Settings.Gui.Log.NHibernateLogLevel;
            this.nhibernateSqlLogLevelEnumComboBox.SelectedEnum = Settings.Gui.Log.NHibernateSqlLogLevel;
            // Each numeric box has Minimum 1, so a stored value below that makes the NumericUpDown
            // setter throw.
            this.commonMaxBackupsNumericUpDown.Value = Settings.Gui.Log.CommonLogBackups;
            this.nhibernateMaxBackupsNumericUpDown.Value = Settings.Gui.Log.NHibernateLogBackups;
            // Stored sizes are bytes; dividing twice by 1024 gives the megabytes the box shows,
            // for example 5242880 becomes 5.
            this.commonMaxFileSizeNumericUpDown.Value = Settings.Gui.Log.CommonLogFileSize / 1024 / 1024;
            this.nhibernateMaxFileSizeNumericUpDown.Value = Settings.Gui.Log.NHibernateLogFileSize / 1024 / 1024;
        }

        /// <summary>
        ///     Сохранить настройки из контрола
        /// </summary>
        public void SaveSettings()
        {
            // The combo boxes are set up with EnumType LogLevel, so SelectedEnum is cast back to
            // that type.
            Settings.Gui.Log.CommonLogLevel = (Log.LogLevel)this.commonLogLevelEnumComboBox.SelectedEnum;
            Settings.Gui.Log.NHibernateLogLevel = (Log.LogLevel)this.nhibernateLogLevelEnumComboBox.SelectedEnum;
            Settings.Gui.Log.NHibernateSqlLogLevel =
                (Log.LogLevel)this.nhibernateSqlLogLevelEnumComboBox.SelectedEnum;
            Settings.Gui.Log.CommonLogBackups = (int)this.commonMaxBackupsNumericUpDown.Value;
            Settings.Gui.Log.NHibernateLogBackups = (int)this.nhibernateMaxBackupsNumericUpDown.Value;
            // The cast binds to Value before the multiplication, so the arithmetic runs in long: 5
            // becomes 5 * 1024 * 1024 = 5242880 bytes.
            Settings.Gui.Log.CommonLogFileSize = (long)this.commonMaxFileSizeNumericUpDown.Value * 1024 * 1024;
            Settings.Gui.Log.NHibernateLogFileSize =
                (long)this.nhibernateMaxFileSizeNumericUpDown.Value * 1024 * 1024;
            // Only the three levels are applied to the live loggers here. File sizes and backup
            // counts are just stored in the settings.
            Log.LogHelper.UpdateLoggers(
                Settings.Gui.Log.CommonLogLevel,
                Settings.Gui.Log.NHibernateLogLevel,
                Settings.Gui.Log.NHibernateSqlLogLevel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a two-row outer table holding two group boxes, each with its own table of label
        /// and input rows. Texts and layout come from resources, and layout stays suspended until
        /// the end. The defaults are 10 backups and 5 MB, with a minimum of 1 for both.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LogSettingsControl));
            this.commonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commonMaxBackupsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.commonMaxFileSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.commonMaxFileSizeMbLabel = new System.Windows.Forms.Label();
            this.commonLogLevelEnumComboBox = new Jam.Forms.EnumComboBox();
            this.commonLogLevelLabel = new System.Windows.Forms.Label();
            this.commonMaxFileSizeLabel = new System.Windows.Forms.Label();
            this.commonMaxBackupsLabel = new System.Windows.Forms.Label();
            this.nhibernateLogLevelLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commonLoggingGroupBox = new System.Windows.Forms.GroupBox();
            this.nhibernateLoggingGroupBox = new System.Windows.Forms.GroupBox();
            this.nHibernateTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.nhibernateMaxBackupsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.nhibernateMaxFileSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.nhibernateMaxFileSizeMbLabel = new System.Windows.Forms.Label();
            this.nhibernateMaxBackupsLabel = new System.Windows.Forms.Label();
            this.nhibernateMaxFileSizeLabel = new System.Windows.Forms.Label();
            this.nhibernateLogLevelEnumComboBox = new Jam.Forms.EnumComboBox();
            this.nhibernateSqlLogLevelLabel = new System.Windows.Forms.Label();
            this.nhibernateSqlLogLevelEnumComboBox = new Jam.Forms.EnumComboBox();
            this.commonTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonMaxBackupsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonMaxFileSizeNumericUpDown)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.commonLoggingGroupBox.SuspendLayout();
            this.nhibernateLoggingGroupBox.SuspendLayout();
            this.nHibernateTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nhibernateMaxBackupsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nhibernateMaxFileSizeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // commonTableLayoutPanel
            // 
            resources.ApplyResources(this.commonTableLayoutPanel, "commonTableLayoutPanel");
            this.commonTableLayoutPanel.Controls.Add(this.commonMaxBackupsNumericUpDown, 1, 2);
            this.commonTableLayoutPanel.Controls.Add(this.commonMaxFileSizeNumericUpDown, 1, 1);
            this.commonTableLayoutPanel.Controls.Add(this.commonMaxFileSizeMbLabel, 2, 1);
            this.commonTableLayoutPanel.Controls.Add(this.commonLogLevelEnumComboBox, 1, 0);
            this.commonTableLayoutPanel.Controls.Add(this.commonLogLevelLabel, 0, 0);
            this.commonTableLayoutPanel.Controls.Add(this.commonMaxFileSizeLabel, 0, 1);
            this.commonTableLayoutPanel.Controls.Add(this.commonMaxBackupsLabel, 0, 2);
            this.commonTableLayoutPanel.Name = "commonTableLayoutPanel";
            // 
            // commonMaxBackupsNumericUpDown
            // 
            resources.ApplyResources(this.commonMaxBackupsNumericUpDown, "commonMaxBackupsNumericUpDown");
            this.commonMaxBackupsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.commonMaxBackupsNumericUpDown.Name = "commonMaxBackupsNumericUpDown";
            this.commonMaxBackupsNumericUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // commonMaxFileSizeNumericUpDown
            // 
            resources.ApplyResources(this.commonMaxFileSizeNumericUpDown, "commonMaxFileSizeNumericUpDown");
            this.commonMaxFileSizeNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.commonMaxFileSizeNumericUpDown.Name = "commonMaxFileSizeNumericUpDown";
            this.commonMaxFileSizeNumericUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // commonMaxFileSizeMbLabel
            // 
            resources.ApplyResources(this.commonMaxFileSizeMbLabel, "commonMaxFileSizeMbLabel");
            this.commonMaxFileSizeMbLabel.Name = "commonMaxFileSizeMbLabel";
            // 
            // commonLogLevelEnumComboBox
            // 
            resources.ApplyResources(this.commonLogLevelEnumComboBox, "commonLogLevelEnumComboBox");
            this.commonLogLevelEnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.commonLogLevelEnumComboBox.DropDownWidthAutoAdjust = false;
            this.commonLogLevelEnumComboBox.EnumType = typeof(Cysaren.ServerSentinel.Logging.LogLevel);
            this.commonLogLevelEnumComboBox.FormattingEnabled = true;
            this.commonLogLevelEnumComboBox.Items.AddRange(new object[] {
            resources.GetString("commonLogLevelEnumComboBox.Items"),
            resources.GetString("commonLogLevelEnumComboBox.Items1"),
            resources.GetString("commonLogLevelEnumComboBox.Items2"),
            resources.GetString("commonLogLevelEnumComboBox.Items3"),
            resources.GetString("commonLogLevelEnumComboBox.Items4"),
            resources.GetString("commonLogLevelEnumComboBox.Items5"),
            resources.GetString("commonLogLevelEnumComboBox.Items6")});
            this.commonLogLevelEnumComboBox.Name = "commonLogLevelEnumComboBox";
            this.commonLogLevelEnumComboBox.SelectedEnumAsText = null;
            // 
            // commonLogLevelLabel
            // 
            resources.ApplyResources(this.commonLogLevelLabel, "commonLogLevelLabel");
            this.commonLogLevelLabel.Name = "commonLogLevelLabel";
            // 
            // commonMaxFileSizeLabel
            // 
            resources.ApplyResources(this.commonMaxFileSizeLabel, "commonMaxFileSizeLabel");
            this.commonMaxFileSizeLabel.Name = "commonMaxFileSizeLabel";
            // 
            // commonMaxBackupsLabel
            // 
            resources.ApplyResources(this.commonMaxBackupsLabel, "commonMaxBackupsLabel");
            this.commonMaxBackupsLabel.Name = "commonMaxBackupsLabel";
            // 
            // nhibernateLogLevelLabel
            // 
            resources.ApplyResources(this.nhibernateLogLevelLabel, "nhibernateLogLevelLabel");
            this.nhibernateLogLevelLabel.Name = "nhibernateLogLevelLabel";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.commonLoggingGroupBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.nhibernateLoggingGroupBox, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // commonLoggingGroupBox
            // 
            this.commonLoggingGroupBox.Controls.Add(this.commonTableLayoutPanel);
            resources.ApplyResources(this.commonLoggingGroupBox, "commonLoggingGroupBox");
            this.commonLoggingGroupBox.Name = "commonLoggingGroupBox";
            this.commonLoggingGroupBox.TabStop = false;
            // 
            // nhibernateLoggingGroupBox
            // 
            resources.ApplyResources(this.nhibernateLoggingGroupBox, "nhibernateLoggingGroupBox");
            this.nhibernateLoggingGroupBox.Controls.Add(this.nHibernateTableLayoutPanel);
            this.nhibernateLoggingGroupBox.Name = "nhibernateLoggingGroupBox";
            this.nhibernateLoggingGroupBox.TabStop = false;
            // 
            // nHibernateTableLayoutPanel
            // 
            resources.ApplyResources(this.nHibernateTableLayoutPanel, "nHibernateTableLayoutPanel");
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateMaxBackupsNumericUpDown, 1, 3);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateMaxFileSizeNumericUpDown, 1, 2);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateMaxFileSizeMbLabel, 2, 2);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateMaxFileSizeLabel, 0, 2);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateLogLevelEnumComboBox, 1, 0);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateLogLevelLabel, 0, 0);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateMaxBackupsLabel, 0, 3);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateSqlLogLevelLabel, 0, 1);
            this.nHibernateTableLayoutPanel.Controls.Add(this.nhibernateSqlLogLevelEnumComboBox, 1, 1);
            this.nHibernateTableLayoutPanel.Name = "nHibernateTableLayoutPanel";
            // 
            // nhibernateMaxBackupsNumericUpDown
            // 
            resources.ApplyResources(this.nhibernateMaxBackupsNumericUpDown, "nhibernateMaxBackupsNumericUpDown");
            this.nhibernateMaxBackupsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nhibernateMaxBackupsNumericUpDown.Name = "nhibernateMaxBackupsNumericUpDown";
            this.nhibernateMaxBackupsNumericUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // nhibernateMaxFileSizeNumericUpDown
            // 
            resources.ApplyResources(this.nhibernateMaxFileSizeNumericUpDown, "nhibernateMaxFileSizeNumericUpDown");
            this.nhibernateMaxFileSizeNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nhibernateMaxFileSizeNumericUpDown.Name = "nhibernateMaxFileSizeNumericUpDown";
            this.nhibernateMaxFileSizeNumericUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nhibernateMaxFileSizeMbLabel
            // 
            resources.ApplyResources(this.nhibernateMaxFileSizeMbLabel, "nhibernateMaxFileSizeMbLabel");
            this.nhibernateMaxFileSizeMbLabel.Name = "nhibernateMaxFileSizeMbLabel";
            // 
            // nhibernateMaxBackupsLabel
            // 
            resources.ApplyResources(this.nhibernateMaxBackupsLabel, "nhibernateMaxBackupsLabel");
            this.nhibernateMaxBackupsLabel.Name = "nhibernateMaxBackupsLabel";
            // 
            // nhibernateMaxFileSizeLabel
            // 
            resources.ApplyResources(this.nhibernateMaxFileSizeLabel, "nhibernateMaxFileSizeLabel");
            this.nhibernateMaxFileSizeLabel.Name = "nhibernateMaxFileSizeLabel";
            // 
            // nhibernateLogLevelEnumComboBox
            // 
            resources.ApplyResources(this.nhibernateLogLevelEnumComboBox, "nhibernateLogLevelEnumComboBox");
            this.nhibernateLogLevelEnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nhibernateLogLevelEnumComboBox.DropDownWidthAutoAdjust = false;
            this.nhibernateLogLevelEnumComboBox.EnumType = typeof(Cysaren.ServerSentinel.Logging.LogLevel);
            this.nhibernateLogLevelEnumComboBox.FormattingEnabled = true;
            this.nhibernateLogLevelEnumComboBox.Items.AddRange(new object[] {
            resources.GetString("nhibernateLogLevelEnumComboBox.Items"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items1"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items2"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items3"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items4"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items5"),
            resources.GetString("nhibernateLogLevelEnumComboBox.Items6")});
            this.nhibernateLogLevelEnumComboBox.Name = "nhibernateLogLevelEnumComboBox";
            this.nhibernateLogLevelEnumComboBox.SelectedEnumAsText = null;
            // 
            // nhibernateSqlLogLevelLabel
            // 
            resources.ApplyResources(this.nhibernateSqlLogLevelLabel, "nhibernateSqlLogLevelLabel");
            this.nhibernateSqlLogLevelLabel.Name = "nhibernateSqlLogLevelLabel";
            // 
            // nhibernateSqlLogLevelEnumComboBox
            // 
            resources.ApplyResources(this.nhibernateSqlLogLevelEnumComboBox, "nhibernateSqlLogLevelEnumComboBox");
            this.nhibernateSqlLogLevelEnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nhibernateSqlLogLevelEnumComboBox.DropDownWidthAutoAdjust = false;
            this.nhibernateSqlLogLevelEnumComboBox.EnumType = typeof(Cysaren.ServerSentinel.Logging.LogLevel);
            this.nhibernateSqlLogLevelEnumComboBox.FormattingEnabled = true;
            this.nhibernateSqlLogLevelEnumComboBox.Name = "nhibernateSqlLogLevelEnumComboBox";
            this.nhibernateSqlLogLevelEnumComboBox.SelectedEnumAsText = null;
            // 
            // LogSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "LoggingSettingsUserControl";
            resources.ApplyResources(this, "$this");
            this.commonTableLayoutPanel.ResumeLayout(false);
            this.commonTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonMaxBackupsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonMaxFileSizeNumericUpDown)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.commonLoggingGroupBox.ResumeLayout(false);
            this.commonLoggingGroupBox.PerformLayout();
            this.nhibernateLoggingGroupBox.ResumeLayout(false);
            this.nhibernateLoggingGroupBox.PerformLayout();
            this.nHibernateTableLayoutPanel.ResumeLayout(false);
            this.nHibernateTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nhibernateMaxBackupsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nhibernateMaxFileSizeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
