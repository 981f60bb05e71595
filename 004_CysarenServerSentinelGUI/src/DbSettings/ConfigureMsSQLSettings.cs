/*
 * A WinForms user control that edits SQL Server connection settings (host, authentication mode,
 * credentials and catalog), copies them to and from a ConfigurationMsSQL object, and tests them
 * over an OLE DB connection. ShowDbSettingsOf fills the controls and stores the configuration
 * whose schema check the connection test relies on, and ApplyDbSettings writes the control values
 * back. Test outcomes go through the SettingsValid property, which raises a valid or invalid event
 * whenever its value flips. Opening the catalog drop-down lists the server's databases on a worker
 * thread and marshals the result back to the UI thread, and a shared busy flag makes a test or
 * listing return early while another is running. The control can also create a new database, and
 * on a server reporting version 12.0 it can lower the database compatibility level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using Cysaren.Data;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.UserControls;
using Jam.Diagnostics.Logging;
using Cysaren.DataModel.DbSettings;
using Jam.Forms;
using Jam.Shell;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.DbSettings
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
  public class ConfigureMsSQLSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
  {
    /// <summary>
    /// Logger for debug output; the connection strings it records are built with the password
    /// replaced by asterisks.
    /// </summary>
    private static readonly Jam.Diagnostics.Logging.ILog Log = Jam.Diagnostics.Logging.LogManager.GetLogger(typeof (ConfigureMsSQLSettings));
    public event EventHandler<SettingsChangedEventArgs> SettingsChangedValid;

    public event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid;

    /// <summary>
    /// Set once a full connection test has run, successfully or not; until then reading
    /// SettingsValid triggers a silent test.
    /// </summary>
    private bool settingsTested;
    private bool settingsValid;
    /// <summary>
    /// Guards against overlapping connection tests and catalog listings; it is written both on the
    /// UI thread and on the worker thread that runs LoadCatalogs.
    /// </summary>
    private bool busy;
    /// <summary>
    /// Mirrors the authentication combo box; it changes only in
    /// comboBoxAuthentication_SelectedIndexChanged.
    /// </summary>
    private bool useWindowsAuthentication;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelCatalog;
    private ServerComputerComboBox serverComputerDatabaseHost;
    private System.Windows.Forms.Label labelHost;
    private System.Windows.Forms.Button buttonTestConnection;
    private System.Windows.Forms.ToolTip toolTip;
    private JamComboBox comboBoxDatabase;
    private System.Windows.Forms.Label labelInformationLine;
    private System.Windows.Forms.PictureBox pictureBoxActivityIndicator;
    private System.Windows.Forms.Label labelAuthentication;
    private System.Windows.Forms.ComboBox comboBoxAuthentication;
    private System.Windows.Forms.TextBox textBoxUsername;
    private System.Windows.Forms.Label labelUsername;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Button createDatabaseButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

    public ConfigureMsSQLSettings()
    {
      InitializeComponent();
      // Runs after InitializeComponent so the items exist; selecting the first item fires the
      // SelectedIndexChanged handler, which enables the credential boxes.
      FillAuthenticationComboBox();
      labelInformationLine.Text = string.Empty;
      // Remote clients cannot create databases from here, so the button is hidden.
      if (ApplicationSettings.IsRemoteClient)
        createDatabaseButton.Visible = false;
    }

    public bool UseWindowsAuthentication
    {
      get
      {
        return useWindowsAuthentication;
      }
      private set
      {
        useWindowsAuthentication = value;
      }
    }

    public bool SettingsValid
    {
      get
      {
        // Reading the property is not free: while the last result is false or no test has run,
        // each read performs a silent connection test (no dialogs) and may block on the network.
        if (!settingsTested || settingsValid == false)
          TestMsSQLDatabaseConnection(false);
        return settingsValid;
      }
      set
      {
        // Events fire only on a real change; assigning the current value raises nothing.
        if (settingsValid != value)
        {
          // Store old value to determine which event has to be raised.
          bool oldValue = settingsValid;
          settingsValid = value;

          // Going false to true raises SettingsChangedValid, going true to false raises
          // SettingsChangedInvalid.
          if (!oldValue)
          {
            if (SettingsChangedValid != null)
              SettingsChangedValid(this, new SettingsChangedEventArgs());
          }
          else
          {
            if (SettingsChangedInvalid != null)
              SettingsChangedInvalid(this, new SettingsChangedEventArgs());
          }
        }
      }
    }

    /// <summary>
    /// Passes straight through to the create-database button, so callers can enable or disable
    /// creation.
    /// </summary>
    public bool CreateEnabled
    {
      get { return createDatabaseButton.Enabled; }
      set { createDatabaseButton.Enabled = value; }
    }

    public Control Control
    {
      get { return this; }
    }

    public string HintText
    {
      get
      {
        return Resources.aqe;
      }
    }

    ConfigurationMsSQL currentConfiguration;

    /// <summary>
    /// Returns true as soon as one field differs from the given configuration; throws
    /// ArgumentException when the argument is null or not a ConfigurationMsSQL.
    /// </summary>
    public bool SettingsChanged(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      ConfigurationMsSQL configurationMsSQL = pConfiguration as ConfigurationMsSQL;
      if (configurationMsSQL == null)
        throw new ArgumentException(@"Argument: pConfiguration is null");

      // The host name is compared case-insensitively, while catalog, username and password must
      // match exactly.
      if (!configurationMsSQL.Server.Equals(serverComputerDatabaseHost.Text, StringComparison.OrdinalIgnoreCase))
        return true;

      if (!configurationMsSQL.Catalog.Equals(comboBoxDatabase.Text, StringComparison.Ordinal))
        return true;

      if (!configurationMsSQL.Username.Equals(textBoxUsername.Text, StringComparison.Ordinal))
        return true;

      if (!configurationMsSQL.Password.Equals(textBoxPassword.Text, StringComparison.Ordinal))
        return true;

      if (configurationMsSQL.UseSSPI != UseWindowsAuthentication)
        return true;

      return false;
    }

    protected ConfigurationMsSQL CurrentConfiguration
    {
      get { return currentConfiguration; }
      set { currentConfiguration = value; }
    }

    /// <summary>
    /// Arguments that are not a ConfigurationMsSQL are ignored silently. The stored configuration
    /// is what TestMsSQLDatabaseConnection later uses for its schema check, so this must run before
    /// any test.
    /// </summary>
    public void ShowDbSettingsOf(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      ConfigurationMsSQL configuration = pConfiguration as ConfigurationMsSQL;
      if (configuration == null)
        return;

      CurrentConfiguration = configuration;

      // The authentication mode is set before the text boxes on purpose: selecting Windows
      // authentication fires a handler that clears username and password, so doing it afterwards
      // would wipe the values loaded below.
      if (configuration.UseSSPI)
        comboBoxAuthentication.SelectedIndex = comboBoxAuthentication.FindStringExact(Resources.atv);
      else
        comboBoxAuthentication.SelectedIndex = comboBoxAuthentication.FindStringExact(Resources.atu);

      serverComputerDatabaseHost.Text = configuration.Server;
      comboBoxDatabase.Text = configuration.Catalog;
      textBoxUsername.Text = configuration.Username;
      textBoxPassword.Text = configuration.Password;
    }

    /// <summary>
    /// Copies the control values into the given configuration; throws ArgumentException for any
    /// other configuration type.
    /// </summary>
    public void ApplyDbSettings(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      ConfigurationMsSQL aConfiguration = pConfiguration as ConfigurationMsSQL;
      if (aConfiguration == null)
        throw new ArgumentException(@"configuration not of type ConfigurationMsSQL");

      aConfiguration.Server = serverComputerDatabaseHost.Text;
      aConfiguration.UseSSPI = UseWindowsAuthentication;
      aConfiguration.Catalog = comboBoxDatabase.Text;
      aConfiguration.Password = textBoxPassword.Text;
      aConfiguration.Username = textBoxUsername.Text;
    }

    /// <summary>
    /// Only checks the argument type; nothing on the form needs resetting after a failed apply.
    /// </summary>
    public void ApplyDbSettingsFailed(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
    {
      if (pConfiguration is ConfigurationMsSQL == false)
        throw new ArgumentException(@"configuration not of type ConfigurationFirebirdSQL");

      // Do nothing //
    }

    /// <summary>
    /// Only acts on servers whose version string parses to major 12, minor 0. When the database's
    /// compatibility level is below 120 nothing happens; at 120 or above the user is asked and, on
    /// Yes, the level is set to 110.
    /// </summary>
    public static void CheckCompatibilityLevelForSqlServer2014(System.Data.Common.DbConnection pConnection, string pDatabase)
    {
      DialogResult dr = DialogResult.None;

      Version serverVersion = new Version(pConnection.ServerVersion);
      if (serverVersion.Major == 12 &&
          serverVersion.Minor == 0)
      {
        int compatibilityLevel = GetCompatibilityLevel(pConnection, pDatabase);
        if (compatibilityLevel < 120)
          return;

        dr = (MessageBox.Show(Resources.aqd,
                                        Resources.aqc,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning));

        if (dr == DialogResult.Yes)        
          SetCompatibilityLevel(pConnection, pDatabase, 110);
      }
    }

    /// <summary>
    /// Reads the level from sys.databases. OLE DB uses a positional ? placeholder while SqlClient
    /// uses a named one, so the query text is chosen by command type while the parameter object is
    /// the same.
    /// </summary>
    private static int GetCompatibilityLevel(IDbConnection pConnection, string pDatabase)
    {
      int result;

      using (IDbCommand command = pConnection.CreateCommand())
      {
        if (command is System.Data.OleDb.OleDbCommand)
          command.CommandText = @"SELECT COMPATIBILITY_LEVEL FROM sys.databases WHERE name = ?";
        else if (command is System.Data.SqlClient.SqlCommand)
          command.CommandText = @"SELECT COMPATIBILITY_LEVEL FROM sys.databases WHERE name = @databaseName";

        var parameter = command.CreateParameter();
        parameter.ParameterName = "databaseName";
        parameter.Value = pDatabase;

        command.Parameters.Add(parameter);

        // The scalar is parsed through its string form with the invariant culture, so any numeric
        // type the provider returns yields the same int.
        result = int.Parse(command.ExecuteScalar().ToString(), CultureInfo.InvariantCulture);
      }

      return result;
    }

    /// <summary>
    /// Builds an OLE DB connection with integrated security; a null database leaves out Initial
    /// Catalog so the server's default database is used, as catalog listing and creation need.
    /// </summary>
    private static System.Data.Common.DbConnection GetWindowsAuthenticationConnection(string pDatabaseHost, string pDatabase)
    {
      const string tConnectionStringFormat1 = @"Provider=SQLOLEDB;Data Source={0};Initial Catalog={1};Integrated Security=SSPI;";
      const string tConnectionStringFormat2 = @"Provider=SQLOLEDB;Data Source={0};Integrated Security=SSPI;";

      var connectionString = (pDatabase == null) ? string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat2, pDatabaseHost) : string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat1, pDatabaseHost, pDatabase);
      // The logged string always uses the format with a catalog, substituting a placeholder when
      // none was given.
      Log.DebugFormat("Initializing Database link, connectionstring: {0}", string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat1, pDatabaseHost, pDatabase == null ? "<no initial catalog>" : pDatabase));

      var resultConnection = Cysaren.Data.Utils.GetDatabaseConnection(connectionString);
      return resultConnection;
    }

    /// <summary>
    /// Same as GetWindowsAuthenticationConnection but with SQL credentials embedded in the
    /// connection string.
    /// </summary>
    private static System.Data.Common.DbConnection GetSqlAuthenticationConnection(string pDatabaseHost, string pDatabase, string pUsername, string pPassword)
    {
      const string tConnectionStringFormat1 = @"Provider=SQLOLEDB;Data Source={0};Initial Catalog={1};User Id={2};Password={3};";
      const string tConnectionStringFormat2 = @"Provider=SQLOLEDB;Data Source={0};User Id={1};Password={2};";

      var connectionString = (pDatabase == null) ? string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat2, pDatabaseHost, pUsername, pPassword) : string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat1, pDatabaseHost, pDatabase, pUsername, pPassword);
      // The password is replaced with *** so the credential never reaches the log.
      Log.DebugFormat("Initializing Database link, connectionstring: {0}", string.Format(CultureInfo.CurrentCulture, tConnectionStringFormat1, pDatabaseHost, pDatabase == null ? "<no initial catalog>" : pDatabase, pUsername, "***"));

      var resultConnection = Cysaren.Data.Utils.GetDatabaseConnection(connectionString);
      return resultConnection;
    }

    /// <summary>
    /// Uses the current control values; under Windows authentication username and password are
    /// passed as null.
    /// </summary>
    public bool TestMsSQLDatabaseConnection(bool pUiDialog)
    {
      if (UseWindowsAuthentication)
        return TestMsSQLDatabaseConnection(serverComputerDatabaseHost.Text, comboBoxDatabase.Text, null, null, pUiDialog);
      else
        return TestMsSQLDatabaseConnection(serverComputerDatabaseHost.Text, comboBoxDatabase.Text, textBoxUsername.Text, textBoxPassword.Text, pUiDialog);
    }

    public bool TestMsSQLDatabaseConnection(string pDatabaseHost, string pDatabase, string pUsername, string pPassword, bool pUiDialog)
    {
      // A concurrent test or catalog listing makes this return false without touching
      // SettingsValid or settingsTested.
      if (busy)
        return false;

      string testCaption = Resources.apt;
      bool bSettingsValid = false;
      // A missing host or database marks the settings invalid without connecting, and
      // settingsTested stays unset, so the next SettingsValid read tries again.
      if (string.IsNullOrEmpty(pDatabaseHost) || string.IsNullOrEmpty(pDatabase))
      {
        SettingsValid = false;
        return bSettingsValid;
      }
      labelInformationLine.Text = string.Empty;

      try
      {
        busy = true;
        // The connection returned by the helpers is cast to OleDbConnection.
        using (System.Data.OleDb.OleDbConnection databaseConnection = (UseWindowsAuthentication ? GetWindowsAuthenticationConnection(pDatabaseHost, pDatabase) as System.Data.OleDb.OleDbConnection : GetSqlAuthenticationConnection(pDatabaseHost, pDatabase, pUsername, pPassword) as System.Data.OleDb.OleDbConnection))
        {
          databaseConnection.Open();

          // The return value of this method is the schema check result, whereas SettingsValid
          // below only records that connecting and both checks finished without an exception.
          bSettingsValid = CurrentConfiguration.TestExistingSchema(databaseConnection);

          // This may show a Yes/No dialog even when pUiDialog is false, because it runs on every
          // successful connection.
          CheckCompatibilityLevelForSqlServer2014(databaseConnection, pDatabase);

          databaseConnection.Close();
        }

        SettingsValid = true;
        if (pUiDialog)
          MessageBox.Show(this, Resources.apw, testCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception eX)
      {
        // Any exception, including one from the compatibility check, marks the settings invalid;
        // the message is shown only when a dialog was requested.
        SettingsValid = false;
        if (pUiDialog)
          MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.apv, eX.Message), testCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      finally
      {
        busy = false;
      }
      // Reached after both success and failure, so a failed test also counts as tested.
      settingsTested = true;
      return bSettingsValid;
    }

    /// <summary>
    /// Runs on a worker thread, queued by comboBoxDatabase_DropDown. The parameter is not used.
    /// </summary>
    private void LoadCatalogs(object pParameter)
    {
      if (busy)
        return;
      busy = true;

      CatalogList comboBoxCatalogs = new CatalogList();
      try
      {
        string host = null, username = null, password = null;
        // Control text must be read on the UI thread, so the values are fetched synchronously with
        // Invoke before connecting.
        Invoke(new MethodInvoker(() => { host = serverComputerDatabaseHost.Text; username = textBoxUsername.Text; password = textBoxPassword.Text; }));
        if (!UseWindowsAuthentication)
        {
          // No catalog is given, so the connection works even when the typed database does not
          // exist yet.
          using (System.Data.Common.DbConnection databaseConnection = GetSqlAuthenticationConnection(host, null, username, password))
          {
            databaseConnection.Open();

            comboBoxCatalogs.Catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(databaseConnection);

            databaseConnection.Close();
          }
        }
        else
        {
          using (System.Data.Common.DbConnection databaseConnection = GetWindowsAuthenticationConnection(host, null))
          {
            databaseConnection.Open();

            comboBoxCatalogs.Catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(databaseConnection);

            databaseConnection.Close();
          }
        }
      
        // Results are posted back with BeginInvoke; if the handle no longer exists, the results
        // are dropped.
        if (IsHandleCreated == true)
          BeginInvoke(new MethodInvoker(() => ShowCatalogs(comboBoxCatalogs)));
      }
      catch (Exception eX)
      {
        // The exception is copied into a local that the lambda captures and hands to ShowCatalogs.
        Exception localException = eX;
        Log.DebugFormat("Exception occurred when trying to enumerate catalogs: {0}", localException.Message);
        if (IsHandleCreated == true)
          BeginInvoke(new MethodInvoker(() => ShowCatalogs(localException)));
      }
      finally
      {
        busy = false;
        // Restores the cursor that comboBoxDatabase_DropDown set to WaitCursor.
        if (IsHandleCreated == true)
          BeginInvoke(new MethodInvoker(() => Cursor = System.Windows.Forms.Cursors.Default));
      }
    }

    private static void SetCompatibilityLevel(IDbConnection pConnection, string pDatabase, int pLevel)
    {
      using (IDbCommand command = pConnection.CreateCommand())
      {
        // The database name is bracket-quoted because identifiers cannot be passed as parameters;
        // the level is an int formatted with the invariant culture.
        command.CommandText = string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE {0} SET COMPATIBILITY_LEVEL = {1}", QuoteIdentifier(pDatabase), pLevel);
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Wraps a name in square brackets and doubles every closing bracket, e.g. a]b becomes [a]]b];
    /// null becomes [].
    /// </summary>
    private static string QuoteIdentifier(string pName)
    {
      return "[" + (pName ?? string.Empty).Replace("]", "]]") + "]";
    }

    /// <summary>
    /// Receives either a CatalogList or an Exception from LoadCatalogs; an exception only puts its
    /// message on the information line.
    /// </summary>
    private void ShowCatalogs(object pParameter)
    {
      pictureBoxActivityIndicator.Visible = false;
      
      Exception eX = pParameter as Exception;
      if (eX == null)
      {
        ComboBox.ObjectCollection items = comboBoxDatabase.Items;
        items.Clear();
        CatalogList comboBoxCatalogs = pParameter as CatalogList;
        if (comboBoxCatalogs != null)
          comboBoxDatabase.Items.AddRange(comboBoxCatalogs.Catalogs.ToArray());
        // The list height is clamped to between 1 and 14 rows of font height plus 2 pixels each,
        // e.g. 20 catalogs with a 13-pixel font give (13 + 2) * 14 = 210, and none gives 15.
        var numberOfCatalogs = comboBoxCatalogs.Catalogs.Count;
        if (numberOfCatalogs < 1)
          numberOfCatalogs = 1;

        if (numberOfCatalogs > 14)
          numberOfCatalogs = 14;

        int eheight = (comboBoxDatabase.Font.Height + 2) * numberOfCatalogs;
        comboBoxDatabase.DropDownHeight = eheight;
        // Opening the list again shows the freshly loaded catalogs to the user.
        comboBoxDatabase.DroppedDown = true;
      }
      else
        labelInformationLine.Text = eX.Message;
    }

    /// <summary>
    /// Item 0 is the SQL authentication text and item 1 the Windows authentication text; other code
    /// finds them by text, not index.
    /// </summary>
    private void FillAuthenticationComboBox()
    {
      var items = comboBoxAuthentication.Items;
      items.Clear();
      comboBoxAuthentication.Items.Add(Resources.atu);
      comboBoxAuthentication.Items.Add(Resources.atv);
      comboBoxAuthentication.SelectedItem = (UseWindowsAuthentication ? comboBoxAuthentication.Items[1] : comboBoxAuthentication.Items[0]);
    }

    /// <summary>
    /// Without a database name the user is prompted on the information line and the combo box gets
    /// focus instead of testing.
    /// </summary>
    private void buttonTestConnection_Click(object sender, EventArgs e)
    {
      bool databaseIsNullOrEmpty = string.IsNullOrEmpty(comboBoxDatabase.Text);
      if (!databaseIsNullOrEmpty)
        TestMsSQLDatabaseConnection(true);
      else
      {
        labelInformationLine.Text = Resources.aqx;
        comboBoxDatabase.Focus();
      }
    }

    /// <summary>
    /// Connects without a catalog, stops with a message if the name is already in the server's
    /// catalog list, otherwise creates the database. Only OleDbException is caught and shown on the
    /// information line.
    /// </summary>
    private void createDatabaseButton_Click(object sender, EventArgs e)
    {
      labelInformationLine.ForeColor = Color.Red;
      labelInformationLine.Text = string.Empty;

      if (string.IsNullOrEmpty(comboBoxDatabase.Text))
      {
        MessageBox.Show(Resources.ayr, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }

      try
      {
        using (System.Data.OleDb.OleDbConnection databaseConnection = (UseWindowsAuthentication ? GetWindowsAuthenticationConnection(serverComputerDatabaseHost.Text, null) as System.Data.OleDb.OleDbConnection : GetSqlAuthenticationConnection(serverComputerDatabaseHost.Text, null, textBoxUsername.Text, textBoxPassword.Text) as System.Data.OleDb.OleDbConnection))
        {
          databaseConnection.Open();

          List<string> databases = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(databaseConnection);
          // This check is case-sensitive, so a name differing only in case is not caught here and
          // is left to the server.
          if (databases.Contains(comboBoxDatabase.Text))
          {
            MessageBox.Show(Resources.arl, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
          using (System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(string.Format(CultureInfo.InvariantCulture, @"CREATE DATABASE {0}", QuoteIdentifier(comboBoxDatabase.Text)), databaseConnection))
          {
            command.ExecuteNonQuery();
          }

          // Newly created databases on a 12.0 server are set to level 110 directly, without asking
          // the user as CheckCompatibilityLevelForSqlServer2014 does.
          var serverVersion = new Version(databaseConnection.ServerVersion);
          if (serverVersion.Major == 12 &&
              serverVersion.Minor == 0)
          {
            SetCompatibilityLevel(databaseConnection, comboBoxDatabase.Text, 110);
          }

          // The line starts red for errors and is switched to green only on success.
          labelInformationLine.ForeColor = Color.Green;
          labelInformationLine.Text = Resources.ark;
        }
      }
      catch (System.Data.OleDb.OleDbException eX)
      {
        labelInformationLine.Text = eX.Message;
      }
    }

    /// <summary>
    /// Shows the wait cursor and activity indicator, then loads catalogs in the background;
    /// LoadCatalogs restores the cursor and ShowCatalogs hides the indicator.
    /// </summary>
    private void comboBoxDatabase_DropDown(object sender, EventArgs e)
    {
      Cursor = System.Windows.Forms.Cursors.WaitCursor;
      labelInformationLine.Text = string.Empty;
      pictureBoxActivityIndicator.Visible = true;
      WorkerThreadPool.Instance.QueueUserWorkItem(new WaitCallback(LoadCatalogs));
    }

    private void serverComputerDatabaseHost_TextChanged(object sender, EventArgs e)
    {
      // Clears catalogs listed for a previous host so they are not offered for the new one.
      comboBoxDatabase.Items.Clear();
    }

    private void comboBoxAuthentication_SelectedIndexChanged(object sender, EventArgs e)
    {
      int selectedAuthentication = comboBoxAuthentication.SelectedIndex;
      // Windows authentication is on when the selected index equals the index of the Windows
      // authentication text.
      UseWindowsAuthentication = selectedAuthentication.Equals(comboBoxAuthentication.FindStringExact(Resources.atv));

      textBoxUsername.Enabled = (!UseWindowsAuthentication);
      textBoxPassword.Enabled = (!UseWindowsAuthentication);
      // Credentials are cleared so stale SQL credentials are not saved with Windows
      // authentication.
      if (UseWindowsAuthentication)
      {
        textBoxUsername.Text = string.Empty;
        textBoxPassword.Text = string.Empty;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and lays them out in a table with rows for host, authentication,
    /// username, password, catalog, buttons and the information line.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureMsSQLSettings));
      this.labelCatalog = new System.Windows.Forms.Label();
      this.labelHost = new System.Windows.Forms.Label();
      this.buttonTestConnection = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.serverComputerDatabaseHost = new ServerComputerComboBox();
      this.comboBoxDatabase = new JamComboBox();
      this.labelInformationLine = new System.Windows.Forms.Label();
      this.pictureBoxActivityIndicator = new System.Windows.Forms.PictureBox();
      this.labelAuthentication = new System.Windows.Forms.Label();
      this.comboBoxAuthentication = new System.Windows.Forms.ComboBox();
      this.textBoxUsername = new System.Windows.Forms.TextBox();
      this.labelUsername = new System.Windows.Forms.Label();
      this.labelPassword = new System.Windows.Forms.Label();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.createDatabaseButton = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivityIndicator)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelCatalog
      // 
      resources.ApplyResources(this.labelCatalog, "labelCatalog");
      this.labelCatalog.Name = "labelCatalog";
      // 
      // labelHost
      // 
      resources.ApplyResources(this.labelHost, "labelHost");
      this.labelHost.Name = "labelHost";
      // 
      // buttonTestConnection
      // 
      resources.ApplyResources(this.buttonTestConnection, "buttonTestConnection");
      this.buttonTestConnection.Image = Resources.aqi;
      this.buttonTestConnection.Name = "buttonTestConnection";
      this.buttonTestConnection.UseVisualStyleBackColor = true;
      this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
      // 
      // serverComputerDatabaseHost
      // 
      resources.ApplyResources(this.serverComputerDatabaseHost, "serverComputerDatabaseHost");
      this.serverComputerDatabaseHost.DropDownWidthAutoAdjust = false;
      this.serverComputerDatabaseHost.FormattingEnabled = true;
      this.serverComputerDatabaseHost.LowerCase = true;
      this.serverComputerDatabaseHost.Name = "serverComputerDatabaseHost";
      this.serverComputerDatabaseHost.Sorted = true;
      this.toolTip.SetToolTip(this.serverComputerDatabaseHost, resources.GetString("serverComputerDatabaseHost.ToolTip"));
      this.serverComputerDatabaseHost.TextChanged += new System.EventHandler(this.serverComputerDatabaseHost_TextChanged);
      // 
      // comboBoxDatabase
      // 
      resources.ApplyResources(this.comboBoxDatabase, "comboBoxDatabase");
      this.comboBoxDatabase.DropDownWidthAutoAdjust = false;
      this.comboBoxDatabase.FormattingEnabled = true;
      this.comboBoxDatabase.Name = "comboBoxDatabase";
      this.comboBoxDatabase.DropDown += new System.EventHandler(this.comboBoxDatabase_DropDown);
      // 
      // labelInformationLine
      // 
      resources.ApplyResources(this.labelInformationLine, "labelInformationLine");
      this.tableLayoutPanel1.SetColumnSpan(this.labelInformationLine, 2);
      this.labelInformationLine.ForeColor = System.Drawing.Color.Red;
      this.labelInformationLine.Name = "labelInformationLine";
      // 
      // pictureBoxActivityIndicator
      // 
      resources.ApplyResources(this.pictureBoxActivityIndicator, "pictureBoxActivityIndicator");
      this.pictureBoxActivityIndicator.Image = Resources.aop;
      this.pictureBoxActivityIndicator.Name = "pictureBoxActivityIndicator";
      this.pictureBoxActivityIndicator.TabStop = false;
      // 
      // labelAuthentication
      // 
      resources.ApplyResources(this.labelAuthentication, "labelAuthentication");
      this.labelAuthentication.Name = "labelAuthentication";
      // 
      // comboBoxAuthentication
      // 
      resources.ApplyResources(this.comboBoxAuthentication, "comboBoxAuthentication");
      this.comboBoxAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAuthentication.FormattingEnabled = true;
      this.comboBoxAuthentication.Name = "comboBoxAuthentication";
      this.comboBoxAuthentication.SelectedIndexChanged += new System.EventHandler(this.comboBoxAuthentication_SelectedIndexChanged);
      // 
      // textBoxUsername
      // 
      resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
      this.textBoxUsername.Name = "textBoxUsername";
      // 
      // labelUsername
      // 
      resources.ApplyResources(this.labelUsername, "labelUsername");
      this.labelUsername.Name = "labelUsername";
      // 
      // labelPassword
      // 
      resources.ApplyResources(this.labelPassword, "labelPassword");
      this.labelPassword.Name = "labelPassword";
      // 
      // textBoxPassword
      // 
      resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
      this.textBoxPassword.Name = "textBoxPassword";
      // 
      // createDatabaseButton
      // 
      resources.ApplyResources(this.createDatabaseButton, "createDatabaseButton");
      this.createDatabaseButton.Image = Resources.aqq;
      this.createDatabaseButton.Name = "createDatabaseButton";
      this.createDatabaseButton.UseVisualStyleBackColor = true;
      this.createDatabaseButton.Click += new System.EventHandler(this.createDatabaseButton_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.labelHost, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelInformationLine, 0, 6);
      this.tableLayoutPanel1.Controls.Add(this.serverComputerDatabaseHost, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelAuthentication, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.comboBoxAuthentication, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.comboBoxDatabase, 1, 4);
      this.tableLayoutPanel1.Controls.Add(this.labelCatalog, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.labelUsername, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.textBoxUsername, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.textBoxPassword, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 5);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this.createDatabaseButton);
      this.flowLayoutPanel1.Controls.Add(this.buttonTestConnection);
      this.flowLayoutPanel1.Controls.Add(this.pictureBoxActivityIndicator);
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // ConfigureMsSQLSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "ConfigureMsSQLSettings";
      ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivityIndicator)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Wraps the catalog list so ShowCatalogs can tell a result from an Exception with an as cast;
    /// Catalogs starts as an empty list.
    /// </summary>
    private class CatalogList
    {
      public List<string> Catalogs
      {
        get { return catalogs; }
        set { catalogs = value; }
      }
      List<string> catalogs = new List<string>();
    }
  }
}
