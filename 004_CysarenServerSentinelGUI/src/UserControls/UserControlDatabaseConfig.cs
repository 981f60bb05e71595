using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.ServiceProcess;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.DbSettingsControls;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Jam.Diagnostics.Logging;
using Jam.ServiceProcess;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.DbSettings;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using NHibernate;
using NHibernate.Exceptions;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
using Configuration = Cysaren.DataModel.DbSettings.Configuration;

/// <summary>
/// UserControl which receives and exposes <see cref="Configuration" />
/// and organizes the dependant configuration controls for the supported databases.
/// </summary>
public class UserControlDatabaseConfig : UserControl, INotifyValidSettings
{
    private Configuration[] availableDatabases;

    /// <summary>
    /// Mapping of Configuration type to the <see cref="IConfigureDbSettings" /> to handle its parameters.
    /// </summary>
    private IDictionary<Type, IConfigureDbSettings> controllerMap;

    /// <summary>
    /// The index of the original selected item in the ComboBox.
    /// </summary>
    private int initialSelectedIndex = -1;

    /// <summary>
    /// Central logger for the class.
    /// </summary>
    private static readonly ILog logger = LogManager.GetLogger<UserControlDatabaseConfig>();

    /// <summary>
    /// Gets or sets the currently selected settings configurator.
    /// </summary>
    private IConfigureDbSettings selectedSettingsConfigurator;

    private EventHandler<SettingsChangedEventArgs> settingsChangedValid;

    private EventHandler<SettingsChangedEventArgs> settingsChangedInvalid;

    private IContainer components;

    private ComboBox comboBoxSelectDatabase;

    private GroupBox groupBoxDatabaseConfiguration;

    private Label labelSelectDatabase;

    private Label labelInformation;

    private GroupBox groupBoxNote;

    private SentinelHelpProvider sentinelHelpProvider;

    private TableLayoutPanel tableLayoutPanel1;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserControlDatabaseConfig" /> class.
    /// </summary>
    public UserControlDatabaseConfig() {
        // One configurator per configuration type, reused for the control's lifetime; every type
        // in availableDatabases needs an entry here or selecting it throws KeyNotFoundException.
        controllerMap = new Dictionary<Type, IConfigureDbSettings> {
            {typeof (ConfigurationFirebird), new ConfigureFirebirdSettings()}
            , {typeof (ConfigurationMsSQL), new ConfigureMsSQLSettings()}
            , {typeof (ConfigurationMySQL), new ConfigureMySQLSettings()}
            , {typeof (ConfigurationSQLite), new ConfigureSQLiteSettings()}
        };

        InitializeComponent();

        // Remote clients are offered only MS SQL and MySQL; local installs also get Firebird and
        // SQLite. The order of this array is the order of the combo box items, and
        // CurrentConfiguration stores the matching index as initialSelectedIndex.
        availableDatabases = !ApplicationSettings.IsRemoteClient
            ? new List<Configuration> {new ConfigurationFirebird(), new ConfigurationMsSQL(), new ConfigurationMySQL(), new ConfigurationSQLite()}.ToArray()
            : new List<Configuration> {new ConfigurationMsSQL(), new ConfigurationMySQL()}.ToArray();
    }

    /// <summary>
    /// Removes ConfigurationSQLite from the <see cref="availableDatabases" /> set.
    /// </summary>
    public void DisableSqliteConfiguration() {
        // Leaves out SQLite regardless of IsRemoteClient, then reloads so the combo reflects the
        // shorter list.
        availableDatabases = new List<Configuration> {new ConfigurationFirebird(), new ConfigurationMsSQL(), new ConfigurationMySQL()}.ToArray();
        LoadCurrentConfiguration();
    }

    /// <summary>
    /// Gets a value indicating whether settings in the current <see cref="SelectedSettingsConfigurator" /> have changed.
    /// </summary>
    public bool SettingsChanged {
        get {
            // Both start at -1 before any configuration is loaded, so an empty panel counts as
            // unchanged.
            var hasDifferentConfiguration = comboBoxSelectDatabase.SelectedIndex != initialSelectedIndex;
            if (SelectedSettingsConfigurator != null)
                hasDifferentConfiguration |= SelectedSettingsConfigurator.SettingsChanged(SelectedConfiguration);
            return hasDifferentConfiguration;
        }
    }

    /// <summary>
    /// Exports all settings to <see cref="CurrentConfiguration" />.
    /// </summary>
    /// <returns>True, if the selected configuration was applied to <see cref="PersistenceProvider.HibernateConfigurator" />, otherwise False.</returns>
    /// <remarks>If the configured service is installed, it is stopped and, after the schema update, started again.</remarks>
    public bool ApplySettings(bool pPerformSchemaUpdate = true) {
        // SelectedSettingsConfigurator is only set once a combo item is selected; calling this
        // before that throws a NullReferenceException.
        if (SelectedSettingsConfigurator.SettingsValid == false) {
            MessageBox.Show(this, Properties.Resources.UserControlDatabaseConfig_ApplySettings_InvalidSettings, Properties.Resources.UserControlDatabaseConfig_ApplySettings_OpenSettings, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
        try {
            SelectedSettingsConfigurator.ApplyDbSettings(SelectedConfiguration);

            // Store global configuration, erase cached configuration
            PersistenceProvider.SaveConfiguration(SelectedConfiguration);
            // Cleared after saving so the next PersistenceProvider builds its session factory from
            // the new settings rather than a cached one.
            PersistenceProvider.ClearConfigurationCache();

            // Restart service to commit changes.
            var serviceController = ApplicationSettings.ServiceController;
            if (serviceController.IsInstalled() == true) {
                try {
                    // Set busy cursor
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    serviceController.Refresh();
                    if (serviceController.Status == ServiceControllerStatus.Running) {
                        logger.Info("Service stopped before Database is changed");

                        // So, previous session is properly disposed.
                        serviceController.Stop(TimeSpan.FromSeconds(30));
                    }
                }
                catch (Exception ex) {
                    logger.InfoFormat("Could not automatically restart the service when new settings were applied. Reason: {0}", ex.Message);
                }
                finally {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }
        catch (Exception ex) {
            MessageBox.Show(this, Properties.Resources.UserControlDatabaseConfig_ApplySettings_ApplySettingsFailed.FormatString(ex.Message), Properties.Resources.UserControlDatabaseConfig_ApplySettings_ErrorStoringSettings, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        // With pPerformSchemaUpdate false, a service stopped above is not started again by this
        // method.
        if (pPerformSchemaUpdate == false)
            return true;
        using (var waitCursor = new CursorSwitch()) {
            // Perform dbSchema-Update.
            try {
                // Errors other than UserSettingsException thrown in this block are not caught here
                // and leave ApplySettings to the caller.
                var persistenceProvider = new PersistenceProvider(LibraryManager.Instance, true, false);
                Version databaseversion = null;
                try {
                    // A database without schema makes this query fail with GenericADOException,
                    // which is caught below and leaves databaseversion null, so the schema is
                    // created instead of updated.
                    using (var session = persistenceProvider.SessionFactory.OpenSession()) {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {
                            databaseversion = session.GetDatabaseVersion();
                        }
                    }
                }
                catch (GenericADOException ex) {
                    logger.Info("Error while obtaining database version. Assuming empty database. Will create schema.");
                    logger.Debug(string.Empty, ex);
                }
                // Null means no readable version, so the full schema is created. A version equal
                // to or newer than ApplicationVersion needs no change; an older one gets the
                // mapped schema update and then the code-based updates, in that order, because the
                // code updates depend on the new tables.
                if (databaseversion == null) {
                    persistenceProvider.SchemaCreate(true);
                }
                else if (databaseversion < ApplicationSettings.ApplicationVersion) {
                    persistenceProvider.SchemaUpdate();

                    // Apply database changes which need .NET code.
                    var databaseUpdater = new DatabaseUpdater(persistenceProvider, LibraryManager.Instance);
                    databaseUpdater.PerformUpdates();
                }

                // Start service again.
                var serviceController = ApplicationSettings.ServiceController;
                if (serviceController.IsInstalled() == true) {
                    try {
                        // Starts the service even when no schema change was needed, since it was
                        // stopped before the settings were applied.
                        serviceController.Start(TimeSpan.FromSeconds(30));
                    }
                    catch (InvalidOperationException ex) {
                        logger.InfoFormat("Could not automatically restart the service when new settings were applied. Reason: {0}", ex.Message);
                    }
                }
            }
            catch (UserSettingsException ex) {
                // Undo new configuration
                SelectedSettingsConfigurator.ApplyDbSettingsFailed(SelectedConfiguration);
                PersistenceProvider.SaveConfiguration(SelectedConfiguration);
                MessageBox.Show(this, Properties.Resources.UserControlDatabaseConfig_ApplySettings_ApplySettingsFailed.FormatString(ex.Message), Properties.Resources.UserControlDatabaseConfig_ApplySettings_ErrorStoringSettings, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Attach/Detach the handler event for changed settings.
    /// This is necessary to keep info about the state of settings selection in the HandleValidSettingsSelected event.
    /// Also the SelectedSettingsConfigurator is properly set and the UI is adjusted.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IConfigureDbSettings SelectedSettingsConfigurator {
        get { return selectedSettingsConfigurator; }
        private set {
            // Handlers are moved to the new configurator so only the editor on screen forwards
            // validity events; the old one stays in controllerMap and would otherwise keep firing.
            if (selectedSettingsConfigurator != null) {
                selectedSettingsConfigurator.SettingsChangedValid -= HandleSettingsValid;
                selectedSettingsConfigurator.SettingsChangedInvalid -= HandleSettingsInvalid;
            }
            selectedSettingsConfigurator = value;
            if (selectedSettingsConfigurator != null) {
                selectedSettingsConfigurator.SettingsChangedValid += HandleSettingsValid;
                selectedSettingsConfigurator.SettingsChangedInvalid += HandleSettingsInvalid;
            }
        }
    }

    /// <summary>
    /// Gets the currently selected database configuration from the list of available containers.
    /// </summary>
    protected Configuration SelectedConfiguration {
        get { return comboBoxSelectDatabase.SelectedItem as Configuration; }
    }

    /// <summary>
    /// Gets/Sets the global configuration within <see cref="NHibernate.Cfg.Configuration" /> and creates/uses the assigned value in this control.
    /// The getter will return the currently selected configuration filled with the displayed values
    /// </summary>
    /// <value>The configuration.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Configuration CurrentConfiguration {
        get {
            // Store settings from control into selected config:
            var configInterface = SelectedSettingsConfigurator;
            if (configInterface != null) {
                // Reading this property writes the editor's values into the selected configuration
                // object as a side effect.
                configInterface.ApplyDbSettings(SelectedConfiguration);
            }
            return comboBoxSelectDatabase.SelectedItem as Configuration;
        }
        set {
            if (value == null)
                throw new ArgumentNullException("value");
            for (var i = 0; i < availableDatabases.Length; ++i) {
                // Matches by runtime type, so a subclass of an offered configuration still
                // replaces that entry. If no entry matches, as when SQLite was stored but is no
                // longer offered, nothing is filled or selected and initialSelectedIndex keeps its
                // previous value.
                if (availableDatabases[i].GetType().IsInstanceOfType(value)) {
                    availableDatabases[i] = value;
                    FillControl();
                    // FillControl already selected index 0, so setting the real index here raises
                    // SelectedIndexChanged again and the editor shows the loaded values of this
                    // entry.
                    comboBoxSelectDatabase.SelectedIndex = i;
                    // Taken after the selection is made, so SettingsChanged compares later picks
                    // against the loaded configuration, not against the default first item.
                    initialSelectedIndex = i;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Handler for changed visibility to the Configuration-Tab of the <see cref="UserControlConfigService" />.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void HandleVisibleChanged(object sender
      , EventArgs e) {
        if (DesignMode)
            return;
        // Reloads from the stored configuration each time the panel is shown, discarding unsaved
        // edits.
        if (Visible == false)
            return;
        FillControl();
        LoadCurrentConfiguration();
    }

    /// <summary>
    /// Loads the current configuration.
    /// </summary>
    private void LoadCurrentConfiguration() {
        CurrentConfiguration = PersistenceProvider.HibernateConfigurator as Configuration;
    }

    /// <summary>
    /// Fills the combo selector namely <see cref="availableDatabases" /> with all supported configurations.
    /// </summary>
    private void FillControl() {
        try {
            comboBoxSelectDatabase.BeginUpdate();
            comboBoxSelectDatabase.Items.Clear();
            foreach (var availableDatabase in availableDatabases) {
                comboBoxSelectDatabase.Items.Add(availableDatabase);
            }
            // Always selects the first entry so a configurator is active even if the stored
            // configuration matches no entry.
            comboBoxSelectDatabase.SelectedIndex = 0;
        }
        finally {
            comboBoxSelectDatabase.EndUpdate();
        }
    }

    /// <summary>
    /// Handles the SelectedIndexChanged event of the comboBoxSelectDatabase control.
    /// Switches the displayed <see cref="IConfigureDbSettings.Control" />
    /// and fills the <see cref="labelInformation" />.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void HandleSelectedIndexChanged(object sender
      , EventArgs e) {
        try {
            groupBoxDatabaseConfiguration.SuspendLayout();
            // Show UI for current configuration. Will overtake current settings from CurrentConfiguration.
            groupBoxDatabaseConfiguration.Controls.Clear();
            // Removing the previous editor before adding the new one keeps exactly one settings
            // control in the group box.
            SelectedSettingsConfigurator = controllerMap[SelectedConfiguration.GetType()];
            var configurator = SelectedSettingsConfigurator;
            var configuration = SelectedConfiguration;
            configurator.Control.Dock = DockStyle.Fill;
            groupBoxDatabaseConfiguration.Controls.Add(configurator.Control);

            // Runs after the control is docked and added so the editor fills its layout before
            // receiving values.
            configurator.ShowDbSettingsOf(configuration);
            // Show HintText
            labelInformation.Text = SelectedSettingsConfigurator.HintText;
        }
        finally {
            // Paired with SuspendLayout in every case, including a missing controllerMap key.
            groupBoxDatabaseConfiguration.ResumeLayout(true);
        }
    }

    /// <summary>
    /// Handles the SettingsValid event of the configurator created for the selected <see cref="Configuration" />.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="SettingsChangedEventArgs" /> instance containing the event data.</param>
    private void HandleSettingsValid(object sender
      , SettingsChangedEventArgs e) {
        if (settingsChangedValid != null)
            settingsChangedValid(sender, e);
    }

    /// <summary>
    /// Handles the SettingsInvalid event of the configurator created for the selected <see cref="Configuration" />.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="SettingsChangedEventArgs" /> instance containing the event data.</param>
    private void HandleSettingsInvalid(object sender
      , SettingsChangedEventArgs e) {
        if (settingsChangedInvalid != null)
            settingsChangedInvalid(sender, e);
    }

    /// <summary>
    /// Occurs when settings changed to a valid state.
    /// </summary>
    public event EventHandler<SettingsChangedEventArgs> SettingsChangedValid {
        add {
            EventHandler<SettingsChangedEventArgs> initial;
            EventHandler<SettingsChangedEventArgs> current = settingsChangedValid;
            do {
                initial = current;
                // Lock-free subscribe: the combined delegate is published only if no other thread
                // replaced the field meanwhile; otherwise the loop retries with the newer value.
                // Delegates are immutable, so initial + value never alters a list already handed
                // out.
                current = System.Threading.Interlocked.CompareExchange(ref settingsChangedValid, initial + value, initial);
            } while(current != initial);
        }
        remove {
            EventHandler<SettingsChangedEventArgs> initial;
            EventHandler<SettingsChangedEventArgs> current = settingsChangedValid;
            do {
                initial = current;
                current = System.Threading.Interlocked.CompareExchange(ref settingsChangedValid, initial - value, initial);
            } while(current != initial);
        }
    }

    /// <summary>
    /// Occurs when settings changed to an invalid state.
    /// </summary>
    public event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid {
        add {
            EventHandler<SettingsChangedEventArgs> initial;
            EventHandler<SettingsChangedEventArgs> current = settingsChangedInvalid;
            do {
                initial = current;
                current = System.Threading.Interlocked.CompareExchange(ref settingsChangedInvalid, initial + value, initial);
            } while(current != initial);
        }
        remove {
            EventHandler<SettingsChangedEventArgs> initial;
            EventHandler<SettingsChangedEventArgs> current = settingsChangedInvalid;
            do {
                initial = current;
                current = System.Threading.Interlocked.CompareExchange(ref settingsChangedInvalid, initial - value, initial);
            } while(current != initial);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        var resources = new ComponentResourceManager(typeof(UserControlDatabaseConfig));
        comboBoxSelectDatabase = new ComboBox();
        groupBoxDatabaseConfiguration = new GroupBox();
        labelSelectDatabase = new Label();
        labelInformation = new Label();
        groupBoxNote = new GroupBox();
        tableLayoutPanel1 = new TableLayoutPanel();
        sentinelHelpProvider = new SentinelHelpProvider();
        groupBoxNote.SuspendLayout();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // comboBoxSelectDatabase
        // 
        resources.ApplyResources(comboBoxSelectDatabase, "comboBoxSelectDatabase");
        comboBoxSelectDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxSelectDatabase.FormattingEnabled = true;
        sentinelHelpProvider.SetHelpKeyword(comboBoxSelectDatabase, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(comboBoxSelectDatabase, HelpNavigator.Topic);
        comboBoxSelectDatabase.Name = "comboBoxSelectDatabase";
        sentinelHelpProvider.SetShowHelp(comboBoxSelectDatabase, true);
        comboBoxSelectDatabase.SelectedIndexChanged += HandleSelectedIndexChanged;
        // 
        // groupBoxDatabaseConfiguration
        // 
        tableLayoutPanel1.SetColumnSpan(groupBoxDatabaseConfiguration, 2);
        resources.ApplyResources(groupBoxDatabaseConfiguration, "groupBoxDatabaseConfiguration");
        sentinelHelpProvider.SetHelpKeyword(groupBoxDatabaseConfiguration, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(groupBoxDatabaseConfiguration, HelpNavigator.Topic);
        groupBoxDatabaseConfiguration.Name = "groupBoxDatabaseConfiguration";
        sentinelHelpProvider.SetShowHelp(groupBoxDatabaseConfiguration, true);
        groupBoxDatabaseConfiguration.TabStop = false;
        groupBoxDatabaseConfiguration.VisibleChanged += HandleVisibleChanged;
        // 
        // labelSelectDatabase
        // 
        resources.ApplyResources(labelSelectDatabase, "labelSelectDatabase");
        sentinelHelpProvider.SetHelpKeyword(labelSelectDatabase, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(labelSelectDatabase, HelpNavigator.Topic);
        labelSelectDatabase.Name = "labelSelectDatabase";
        sentinelHelpProvider.SetShowHelp(labelSelectDatabase, true);
        // 
        // labelInformation
        // 
        resources.ApplyResources(labelInformation, "labelInformation");
        sentinelHelpProvider.SetHelpKeyword(labelInformation, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(labelInformation, HelpNavigator.Topic);
        labelInformation.Name = "labelInformation";
        sentinelHelpProvider.SetShowHelp(labelInformation, true);
        // 
        // groupBoxNote
        // 
        tableLayoutPanel1.SetColumnSpan(groupBoxNote, 2);
        groupBoxNote.Controls.Add(labelInformation);
        resources.ApplyResources(groupBoxNote, "groupBoxNote");
        sentinelHelpProvider.SetHelpKeyword(groupBoxNote, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(groupBoxNote, HelpNavigator.Topic);
        groupBoxNote.Name = "groupBoxNote";
        sentinelHelpProvider.SetShowHelp(groupBoxNote, true);
        groupBoxNote.TabStop = false;
        // 
        // tableLayoutPanel1
        // 
        resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
        tableLayoutPanel1.Controls.Add(comboBoxSelectDatabase, 1, 0);
        tableLayoutPanel1.Controls.Add(groupBoxDatabaseConfiguration, 0, 1);
        tableLayoutPanel1.Controls.Add(groupBoxNote, 0, 2);
        tableLayoutPanel1.Controls.Add(labelSelectDatabase, 0, 0);
        sentinelHelpProvider.SetHelpKeyword(tableLayoutPanel1, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(tableLayoutPanel1, HelpNavigator.Topic);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        sentinelHelpProvider.SetShowHelp(tableLayoutPanel1, true);
        // 
        // sentinelHelpProvider
        // 
        sentinelHelpProvider.HelpNamespace = "..\\ServerSentinel.chm";
        // 
        // UserControlDatabaseConfig
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel1);
        sentinelHelpProvider.SetHelpKeyword(this, "Database_Configuration.html");
        sentinelHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        Name = "UserControlDatabaseConfig";
        sentinelHelpProvider.SetShowHelp(this, true);
        groupBoxNote.ResumeLayout(false);
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        ResumeLayout(false);
    }
}
}
