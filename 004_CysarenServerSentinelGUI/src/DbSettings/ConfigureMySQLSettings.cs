/*
 * A Windows Forms control that edits MySQL connection settings. ShowDbSettingsOf copies a MySQL
 * configuration object into the host, port, database, user and password fields, ApplyDbSettings
 * writes the fields back, and SettingsChanged reports whether the two differ. Validity is decided
 * by opening a live connection and passing it to the stored configuration's schema check. The
 * result is cached in flags, and changes to it raise SettingsChangedValid or
 * SettingsChangedInvalid. Listing catalogs and creating a database both connect without an initial
 * database, and one in-progress flag stops a connection test and a catalog listing from running at
 * the same time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.DbSettings
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
  public class ConfigureMySQLSettings : UserControl, Cysaren.DataModel.DbSettings.IConfigureDbSettings, Cysaren.DataModel.Interfaces.INotifyValidSettings
  {
    #region Events

    /// <summary>
    /// Raised only by the SettingsValid setter, when the flag goes from false to true.
    /// </summary>
    public event EventHandler<Cysaren.DataModel.Editors.SettingsChangedEventArgs> SettingsChangedValid;
    /// <summary>
    /// Raised only by the SettingsValid setter, when the flag goes from true to false.
    /// </summary>
    public event EventHandler<Cysaren.DataModel.Editors.SettingsChangedEventArgs> SettingsChangedInvalid;

    #endregion Events

    #region Properties
    /// <summary>
    /// Reading this can have side effects. If no test has finished yet, or the last result was
    /// invalid, the getter runs a silent connection test first, with no dialogs. So a read can wait
    /// on the network and can raise the change events. A cached valid result is returned without
    /// testing again.
    /// </summary>
    public bool SettingsValid
    {
      get
      {
        if (!_validated || !_settingsValid)
        {
          TestMySQLDatabaseConnection(false);
        }
        return _settingsValid;
      }
      set
      {
        // Events fire only on a real transition. Example: false to true raises
        // SettingsChangedValid once, and a second assignment of true raises nothing.
        if (_settingsValid != value)
        {
          bool oldValue = _settingsValid;
          _settingsValid = value;
          if (!oldValue && (SettingsChangedValid != null))
          {
            SettingsChangedValid(this, new Cysaren.DataModel.Editors.SettingsChangedEventArgs());
          }
          if (oldValue && (SettingsChangedInvalid != null))
          {
            SettingsChangedInvalid(this, new Cysaren.DataModel.Editors.SettingsChangedEventArgs());
          }
        }
      }
    }

    /// <summary>
    /// Forwards to the create button's Enabled state. The constructor may already have hidden that
    /// button, and this property does not change visibility.
    /// </summary>
    public bool CreateEnabled
    {
      get
      {
        return buttonCreateDatabase.Enabled;
      }
      set
      {
        buttonCreateDatabase.Enabled = value;
      }
    }

    public Control Control
    {
      get { return this; }
    }

    public string HintText
    {
      get { return Resources.ConfigurationMySQLHint; }
    }
    #endregion Properties

    #region Methods

    /// <summary>
    /// Host is compared case-insensitively and the other fields ordinally. A null or non-MySQL
    /// argument throws ArgumentException instead of returning a result.
    /// </summary>
    public bool SettingsChanged(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      Cysaren.DataModel.DbSettings.ConfigurationMySQL configuration = pConfiguration as Cysaren.DataModel.DbSettings.ConfigurationMySQL;
      if (configuration != null)
      {
        if (!configuration.Server.Equals(serverComputerDatabaseHost.Text, StringComparison.OrdinalIgnoreCase))
        {
          return true;
        }
        // The port is compared as text. The decimal 3306 formats as "3306", which matches a stored
        // "3306", but a stored "03306" counts as changed.
        if (!configuration.ServerPort.Equals(numericUpDownDatabasePort.Value.ToString(System.Globalization.CultureInfo.CurrentCulture.NumberFormat), StringComparison.Ordinal))
        {
          return true;
        }
        if (!configuration.Database.Equals(comboBoxDatabase.Text, StringComparison.Ordinal))
        {
          return true;
        }
        if (!configuration.Username.Equals(textBoxUsername.Text, StringComparison.Ordinal))
        {
          return true;
        }
        if (!configuration.Password.Equals(textBoxPassword.Text, StringComparison.Ordinal))
        {
          return true;
        }
        return false;
      }
      throw new ArgumentException("Argument: pConfiguration is null");
    }

    protected Cysaren.DataModel.DbSettings.ConfigurationMySQL CurrentConfiguration
    {
      get { return _currentConfiguration; }
      set { _currentConfiguration = value; }
    }

    public void ShowDbSettingsOf(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      // A null or non-MySQL argument is ignored, so the fields and CurrentConfiguration keep their
      // previous values.
      Cysaren.DataModel.DbSettings.ConfigurationMySQL configuration = pConfiguration as Cysaren.DataModel.DbSettings.ConfigurationMySQL;
      if (configuration != null)
      {
        CurrentConfiguration = configuration;
        serverComputerDatabaseHost.Text = configuration.Server;
        // Fallback for stored port text that does not parse, such as "" or "abc": every parse
        // exception is swallowed and 3306 is used. A value that parses but lies outside the
        // control's range, such as 0, is not caught here; the Value assignment below receives it
        // as is.
        Int32 port = 3306;
        try
        {
          port = Int32.Parse(configuration.ServerPort, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
        }
        catch (Exception)
        {
        }
        numericUpDownDatabasePort.Value = port;
        comboBoxDatabase.Text = configuration.Database;
        textBoxUsername.Text = configuration.Username;
        textBoxPassword.Text = configuration.Password;
      }
    }

    /// <summary>
    /// The port is written back as text in the same format that SettingsChanged compares against.
    /// So calling ApplyDbSettings and then SettingsChanged on the same object returns false.
    /// </summary>
    public void ApplyDbSettings(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      Cysaren.DataModel.DbSettings.ConfigurationMySQL configuration = pConfiguration as Cysaren.DataModel.DbSettings.ConfigurationMySQL;
      if (configuration != null)
      {
        configuration.Server = serverComputerDatabaseHost.Text;
        configuration.ServerPort = numericUpDownDatabasePort.Value.ToString(System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
        configuration.Database = comboBoxDatabase.Text;
        configuration.Username = textBoxUsername.Text;
        configuration.Password = textBoxPassword.Text;
      }
      else throw new ArgumentException("configuration not of type ConfigurationMySQL");
    }

    /// <summary>
    /// Only checks the type: a non-MySQL argument throws, and otherwise nothing happens.
    /// </summary>
    public void ApplyDbSettingsFailed(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      if (!(pConfiguration is Cysaren.DataModel.DbSettings.ConfigurationMySQL))
        throw new ArgumentException("configuration not of type ConfigurationFirebirdSQL");
    }

    public ConfigureMySQLSettings()
    {
      InitializeComponent();
      labelInformationLine.Text = String.Empty;
      // Remote clients get no create button. CreateEnabled can still toggle Enabled on the hidden
      // button.
      if (ApplicationSettings.IsRemoteClient)
      {
        buttonCreateDatabase.Visible = false;
      }
    }
    #endregion Methods

    #region private methods

    #region GetConnection
    static DbConnection GetConnection(string pDatabaseHost, int pDatabasePort, string pDatabase, string pUsername, string pPassword)
    {
      // A null database drops the Database key so the login works before the catalog exists.
      // Example: host "db1", port 3306, null database gives
      // "MySql.Data.dll;MySql.Data.MySqlClient.MySqlConnection;Server=db1;Port=3306;Uid=u;Pwd="p"" (quotes in the password doubled).
      string connectionFormat = pDatabase != null
                                  ? "{0};{1};Server={2};Port={3};Database={4};Uid={5};Pwd=\"{6}\""
                                  : "{0};{1};Server={2};Port={3};Uid={5};Pwd=\"{6}\"";
      string connectionString = connectionFormat
                                      .FormatString("MySql.Data.dll", "MySql.Data.MySqlClient.MySqlConnection", pDatabaseHost,
                                        pDatabasePort, pDatabase, pUsername, pPassword.Replace("\"", "\"\""));
      // The logged text is built from the same format, with "***" instead of the password and a
      // placeholder when no database is given. This keeps the password text out of the debug log.
      log.DebugFormat("Initializing Database link, connectionstring: {0}",
        connectionFormat.FormatString("MySql.Data.dll", "MySql.Data.MySqlClient.MySqlConnection", pDatabaseHost,
                                        pDatabasePort, (pDatabase == null ? "<no initial database>" : pDatabase), pUsername, "***"));

      // Utils.GetDatabaseConnection loads only assemblies named System.Data* and opens anything else through OLE DB,
      // so the MySQL connection is made here from the part after the assembly and type.
      return new MySql.Data.MySqlClient.MySqlConnection(connectionString.Split(new[] { ';' }, 3)[2]);
    }
    #endregion GetConnection

    /// <summary>
    /// Reads every value from the controls, casting the decimal port to int.
    /// </summary>
    bool TestMySQLDatabaseConnection(bool pUiDialog)
    {
      return TestMySQLDatabaseConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, comboBoxDatabase.Text, textBoxUsername.Text, textBoxPassword.Text, pUiDialog);
    }

    #region TestMySQLDatabaseConnection
    /// <summary>
    /// The return value and SettingsValid can differ. If the connection opens but
    /// TestExistingSchema returns false, this returns false while SettingsValid becomes true and
    /// the dialog reports success. Any exception makes both false.
    /// </summary>
    public bool TestMySQLDatabaseConnection(string pDatabaseHost, int pDatabasePort, string pDatabase, string pUsername, string pPassword, bool pUiDialog)
    {
      // If a test or catalog listing is already running, this returns false without touching
      // SettingsValid or _validated.
      if (!_testingInProgress)
      {
        bool returnValue = false;

        // An empty host or database marks the settings invalid without connecting. It leaves
        // _validated unset, so the next SettingsValid read tries again.
        if (String.IsNullOrEmpty(pDatabaseHost) || String.IsNullOrEmpty(pDatabase))
        {
          SettingsValid = false;
          return returnValue;
        }

        string captionText = Resources.TestDatabaseConnectionCaption;
        labelInformationLine.Text = String.Empty;
        try
        {
          _testingInProgress = true;
          using (DbConnection dbCon = GetConnection(pDatabaseHost, pDatabasePort, pDatabase, pUsername, pPassword))
          {
            dbCon.Open();
            // CurrentConfiguration is the object last passed to ShowDbSettingsOf. If it is still
            // null, the call throws and the catch below marks the settings invalid.
            returnValue = CurrentConfiguration.TestExistingSchema(dbCon);
            dbCon.Close();
          }
          if (pUiDialog)
          {
            MessageBox.Show(this, Resources.SuccessfulTestConnectionProcessed, captionText, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          // Reached only when opening the connection and the schema check did not throw. A failure
          // in any step goes to the catch.
          SettingsValid = true;
        }
        catch (Exception ex)
        {
          SettingsValid = false;
          if (pUiDialog)
          {
            MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.SuccessfulFailedConnectionWithErrorMessageProcessed, ex.Message), captionText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        finally
        {
          // Reset in finally so a failed attempt does not block later tests or catalog listings.
          _testingInProgress = false;
        }
        // Set only after a real attempt. Together with _settingsValid, it lets the SettingsValid
        // getter skip retesting.
        _validated = true;
        return returnValue;
      }

      return false;
    } 
    #endregion TestMySQLDatabaseConnection

    void buttonTestConnection_Click(object sender, EventArgs e)
    {
      // Without a database name, the hint goes to the information line and focus moves to the
      // combo box; no dialog is shown.
      if (String.IsNullOrEmpty(comboBoxDatabase.Text))
      {
        labelInformationLine.Text = Resources.CatalogNameNotSelectedText;
        comboBoxDatabase.Focus();
        return;
      }

      TestMySQLDatabaseConnection(true);
    }

    /// <summary>
    /// Connects with a null database because the target catalog may not exist yet. CREATE is issued
    /// only when the name is missing from the server's catalog list. The information line starts
    /// red and turns green on success.
    /// </summary>
    void buttonCreateDatabase_Click(object sender, EventArgs e)
    {
      labelInformationLine.Text = String.Empty;
      labelInformationLine.ForeColor = Color.Red;
      if (String.IsNullOrEmpty(comboBoxDatabase.Text))
      {
        MessageBox.Show(Resources.DatabaseCatalogmissing, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
      else
      {
        try
        {
          using (var connection = GetConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, null, textBoxUsername.Text, textBoxPassword.Text) as MySql.Data.MySqlClient.MySqlConnection)
          {
            connection.Open();
            List<string> databases = Cysaren.Data.Utils.GetDatabaseCatalogsMySQL(connection);
            // List.Contains compares exactly, so a name differing only in letter case is not
            // treated as already present.
            if (!databases.Contains(comboBoxDatabase.Text))
            {
              // Backticks in the name are doubled so it stays one quoted identifier; for example,
              // a`b becomes `a``b`. IF NOT EXISTS also makes the statement do nothing if the
              // catalog appears between the listing and the CREATE.
              using (var query = new MySql.Data.MySqlClient.MySqlCommand(
                String.Format(System.Globalization.CultureInfo.InvariantCulture, @"CREATE DATABASE IF NOT EXISTS `{0}`", comboBoxDatabase.Text.Replace("`", "``"))
                , connection))
              {
                query.ExecuteNonQuery();
                labelInformationLine.Text = Resources.CreatedDatabase;
                labelInformationLine.ForeColor = Color.Green;
              }
            }
            else
            {
              MessageBox.Show(Resources.DatabaseCatalogAlreadyExists, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
        }
        catch (MySql.Data.MySqlClient.MySqlException ex)
        {
          labelInformationLine.Text = ex.Message;
        }
      }
    }

    /// <summary>
    /// Queries the server each time the list opens, using a connection with no initial database. It
    /// shares _testingInProgress with the connection test, so it does nothing while a test runs.
    /// </summary>
    void comboBoxDatabase_DropDown(object sender, EventArgs e)
    {
      using (new Jam.Forms.CursorSwitch())
      {
        if (_testingInProgress)
          return;
        _testingInProgress = true;
        try
        {
          using (var connection = GetConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, null, textBoxUsername.Text, textBoxPassword.Text))
          {
            connection.Open();
            var catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMySQL(connection);
            // An empty result keeps the current items; the list is replaced only when the server
            // returns at least one catalog.
            if (catalogs.Count > 0)
            {
              comboBoxDatabase.BeginUpdate();
              comboBoxDatabase.Items.Clear();
              comboBoxDatabase.Items.AddRange(catalogs.ToArray());
              comboBoxDatabase.EndUpdate();
            }
            connection.Close();
          }
        }
        catch (Exception ex)
        {
          // Failures go to the information line and the debug log, without a dialog.
          labelInformationLine.Text = ex.Message;
          log.DebugFormat("Exception occurred when trying to enumerate catalogs: {0}", ex.Message);
        }
        finally
        {
          _testingInProgress = false;
        }
      }
    }

    /// <summary>
    /// The cached catalog list belonged to the previous host, so it is dropped and the next
    /// drop-down queries the new one.
    /// </summary>
    void serverComputerDatabaseHost_TextChanged(object sender, EventArgs e)
    {
      comboBoxDatabase.Items.Clear();
    }

    #endregion private methods

    #region Disposable Pattern

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only during explicit disposal, then lets the base class
      // release the control.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Disposable Pattern

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureMySQLSettings));
      labelUsername = new Label();
      labelPassword = new Label();
      textBoxUsername = new TextBox();
      labelHost = new Label();
      textBoxPassword = new TextBox();
      serverComputerDatabaseHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
      labelDatabase = new Label();
      labelPort = new Label();
      numericUpDownDatabasePort = new NumericUpDown();
      comboBoxDatabase = new Jam.Forms.JamComboBox();
      labelInformationLine = new Label();
      tableLayoutPanel1 = new TableLayoutPanel();
      buttonTestConnection = new Button();
      buttonCreateDatabase = new Button();
      flowLayoutPanel1 = new FlowLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(numericUpDownDatabasePort)).BeginInit();
      tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(serverComputerDatabaseHost)).BeginInit();
      flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonTestConnection
      // 
      resources.ApplyResources(buttonTestConnection, "buttonTestConnection");
      buttonTestConnection.Image = Cysaren.ServerSentinel.GUI.Properties.Resources.Validate;
      buttonTestConnection.Name = "buttonTestConnection";
      buttonTestConnection.UseVisualStyleBackColor = true;
      buttonTestConnection.Click += new EventHandler(buttonTestConnection_Click);
      // 
      // labelUsername
      // 
      resources.ApplyResources(labelUsername, "labelUsername");
      labelUsername.Name = "labelUsername";
      // 
      // labelPassword
      // 
      resources.ApplyResources(labelPassword, "labelPassword");
      labelPassword.Name = "labelPassword";
      // 
      // textBoxUsername
      // 
      resources.ApplyResources(textBoxUsername, "textBoxUsername");
      tableLayoutPanel1.SetColumnSpan(textBoxUsername, 3);
      textBoxUsername.Name = "textBoxUsername";
      // 
      // labelInformationLine
      // 
      tableLayoutPanel1.SetColumnSpan(labelInformationLine, 4);
      resources.ApplyResources(labelInformationLine, "labelInformationLine");
      labelInformationLine.ForeColor = Color.Red;
      labelInformationLine.Name = "labelInformationLine";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
      tableLayoutPanel1.Controls.Add(labelHost, 0, 0);
      tableLayoutPanel1.Controls.Add(labelInformationLine, 0, 5);
      tableLayoutPanel1.Controls.Add(serverComputerDatabaseHost, 1, 0);
      tableLayoutPanel1.Controls.Add(labelPort, 2, 0);
      tableLayoutPanel1.Controls.Add(comboBoxDatabase, 1, 3);
      tableLayoutPanel1.Controls.Add(numericUpDownDatabasePort, 3, 0);
      tableLayoutPanel1.Controls.Add(labelUsername, 0, 1);
      tableLayoutPanel1.Controls.Add(labelDatabase, 0, 3);
      tableLayoutPanel1.Controls.Add(textBoxUsername, 1, 1);
      tableLayoutPanel1.Controls.Add(textBoxPassword, 1, 2);
      tableLayoutPanel1.Controls.Add(labelPassword, 0, 2);
      tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 0, 4);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // serverComputerDatabaseHost
      // 
      resources.ApplyResources(serverComputerDatabaseHost, "serverComputerDatabaseHost");
      serverComputerDatabaseHost.DropDownWidthAutoAdjust = false;
      serverComputerDatabaseHost.FormattingEnabled = true;
      serverComputerDatabaseHost.LowerCase = true;
      serverComputerDatabaseHost.Name = "serverComputerDatabaseHost";
      serverComputerDatabaseHost.Sorted = true;
      serverComputerDatabaseHost.TextChanged += new EventHandler(serverComputerDatabaseHost_TextChanged);
      // 
      // labelHost
      // 
      resources.ApplyResources(labelHost, "labelHost");
      labelHost.Name = "labelHost";
      // 
      // textBoxPassword
      // 
      resources.ApplyResources(textBoxPassword, "textBoxPassword");
      tableLayoutPanel1.SetColumnSpan(textBoxPassword, 3);
      textBoxPassword.Name = "textBoxPassword";
      // 
      // labelDatabase
      // 
      resources.ApplyResources(labelDatabase, "labelDatabase");
      labelDatabase.Name = "labelDatabase";
      // 
      // labelPort
      // 
      resources.ApplyResources(labelPort, "labelPort");
      labelPort.Name = "labelPort";
      // 
      // numericUpDownDatabasePort
      // 
      resources.ApplyResources(numericUpDownDatabasePort, "numericUpDownDatabasePort");
      numericUpDownDatabasePort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
      numericUpDownDatabasePort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      numericUpDownDatabasePort.Name = "numericUpDownDatabasePort";
      numericUpDownDatabasePort.Value = new decimal(new int[] {
            3306,
            0,
            0,
            0});
      // 
      // comboBoxDatabase
      // 
      resources.ApplyResources(comboBoxDatabase, "comboBoxDatabase");
      comboBoxDatabase.DropDownWidthAutoAdjust = false;
      comboBoxDatabase.FormattingEnabled = true;
      comboBoxDatabase.Name = "comboBoxDatabase";
      tableLayoutPanel1.SetColumnSpan(comboBoxDatabase, 3);
      comboBoxDatabase.DropDown += new EventHandler(comboBoxDatabase_DropDown);
      // 
      // buttonCreateDatabase
      // 
      resources.ApplyResources(buttonCreateDatabase, "createDatabaseButton");
      buttonCreateDatabase.Image = Cysaren.ServerSentinel.GUI.Properties.Resources.DatabaseAdd;
      buttonCreateDatabase.Name = "createDatabaseButton";
      buttonCreateDatabase.UseVisualStyleBackColor = true;
      buttonCreateDatabase.Click += new EventHandler(buttonCreateDatabase_Click);
      // 
      // flowLayoutPanel1
      // 
      resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
      tableLayoutPanel1.SetColumnSpan(flowLayoutPanel1, 4);
      flowLayoutPanel1.Controls.Add(buttonCreateDatabase);
      flowLayoutPanel1.Controls.Add(buttonTestConnection);
      flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // ConfigureMySQLSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(tableLayoutPanel1);
      this.Name = "ConfigureMySQLSettings";
      ((System.ComponentModel.ISupportInitialize)(numericUpDownDatabasePort)).EndInit();
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(serverComputerDatabaseHost)).EndInit();
      flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #region Member declarations

    /// <summary>
    /// One logger shared by all instances; GetConnection uses it to record the masked connection
    /// string.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(ConfigureMySQLSettings));

    /// <summary>
    /// Last known validity, starting false. It is changed through the SettingsValid setter so the
    /// change events fire.
    /// </summary>
    bool _settingsValid = false;
    /// <summary>
    /// False until the first connection attempt completes. While false, every SettingsValid read
    /// triggers a test.
    /// </summary>
    bool _validated = false;
    /// <summary>
    /// Re-entrancy guard shared by the connection test and the catalog drop-down, reset in each
    /// one's finally block.
    /// </summary>
    bool _testingInProgress = false;

    /// <summary>
    /// Configuration being edited
    /// </summary>
    private Cysaren.DataModel.DbSettings.ConfigurationMySQL _currentConfiguration;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Label labelUsername;
    private Label labelPassword;
    private TextBox textBoxUsername;
    private Label labelHost;
    private TextBox textBoxPassword;
    private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerDatabaseHost;
    private Label labelDatabase;
    private Label labelPort;
    private NumericUpDown numericUpDownDatabasePort;
    /// <summary>
    /// Its text is both the catalog tested by the connection check and the name used when creating
    /// a database.
    /// </summary>
    private Jam.Forms.JamComboBox comboBoxDatabase;
    private Label labelInformationLine;
    private TableLayoutPanel tableLayoutPanel1;
    private Button buttonTestConnection;
    private Button buttonCreateDatabase;
    private FlowLayoutPanel flowLayoutPanel1;

    #endregion Member declarations
  }
}
