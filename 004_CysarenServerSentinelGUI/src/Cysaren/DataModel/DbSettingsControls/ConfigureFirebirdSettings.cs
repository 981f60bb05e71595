/*
 * A WinForms user control that edits the Firebird connection settings of a configuration: database
 * file, host, port, user name and password. ShowDbSettingsOf loads a ConfigurationFirebird into
 * the fields and keeps it. SettingsChanged compares the fields with a configuration, and
 * ApplyDbSettings writes them back, creating the database file when a path is given. The test
 * button opens a connection from the current field values and checks the schema through the kept
 * configuration, so ShowDbSettingsOf has to have run first. Validity changes are reported through
 * the SettingsChangedValid and SettingsChangedInvalid events.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.DataModel.DbSettingsControls
{
    public partial class ConfigureFirebirdSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
    {
        #region Construction
        public ConfigureFirebirdSettings()
        {
            InitializeComponent();
            // Cleared so the label stays empty until a connection test reports a Firebird error.
            errorInformationLabel.Text = string.Empty;
        }

       #endregion

        #region Interfaces

        #region INotifyValidSettings

        public event EventHandler<SettingsChangedEventArgs> SettingsChangedValid = null;
        public event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid = null;

        /// <summary>
        /// The getter only checks that a database path is entered. The setter keeps a separate flag
        /// and raises an event only when that flag changes: false to true raises
        /// SettingsChangedValid, and true to false raises SettingsChangedInvalid.
        /// </summary>
        public bool SettingsValid
        {
            get { return !string.IsNullOrEmpty(databaseFilePathEdit.Text); }
            set
            {
                if (mInvalid == value) return;
                var prviousValue = mInvalid;
               
                mInvalid = value;
                if (!prviousValue)
                {  
                   SettingsChangedValid?.Invoke(this, new SettingsChangedEventArgs());
                }

                if (!value)
                {
                   SettingsChangedInvalid?.Invoke(this, new SettingsChangedEventArgs());
                }
            }
        }

        #endregion

        #region IConfigureDbSettings

        public bool CreateEnabled
        {
            // Creation is never offered by this control, and the setter ignores its value.
            get { return false; }
            set { }
        }

        public Control Control
        {
            get { return this; }
        }

        public string HintText
        {
            get { return Cysaren.ServerSentinel.GUI.Properties.Resources.ConfigureFirebirdSettings_HintText_ExceptionLikeDatabasePath; }
        }

        /// <summary>
        /// Returns true as soon as one field differs from the configuration. A null or non-Firebird
        /// configuration throws ArgumentException.
        /// </summary>
        public bool SettingsChanged(Configuration pConfigurartion)
        {
            var lCast = pConfigurartion as ConfigurationFirebird;
            if (lCast == null) throw new ArgumentException("Argument: pConfiguration is null");

            // The database file, host, port and credentials are all compared exactly.
            if (!string.Equals(lCast.DatabaseFile, databaseFilePathEdit.Text, StringComparison.Ordinal))
                return true;
            if (!string.Equals(lCast.Host, hostComputerComboBox.Text, StringComparison.Ordinal))
                return true;
            // The up-down value is a decimal limited to 0..65535 by the designer, so the int cast
            // cannot overflow.
            if (lCast.Port != (int) portNumericUpDown.Value)
                return true;
            if (!string.Equals(lCast.Username, usernameTextBox.Text, StringComparison.Ordinal))
                return true;
            if (!string.Equals(lCast.Password, passwordTextBox.Text, StringComparison.Ordinal))
                return true;

            return false;
        }

        public void ApplyDbSettings(Configuration pConfiguration)
        {
            var lCast = pConfiguration as ConfigurationFirebird;
            if (lCast == null) throw new ArgumentException("configuration not of type ConfigurationFirebird");

            lCast.DatabaseFile = databaseFilePathEdit.Text;
            lCast.Host = hostComputerComboBox.Text;
            lCast.Password = passwordTextBox.Text;
            lCast.Port = (int) portNumericUpDown.Value;
            lCast.Username = usernameTextBox.Text;

            // With an empty path the fields are still written, but no database file is created.
            if (!string.IsNullOrEmpty(lCast.DatabaseFile))
                lCast.CreateDatabaseIfNotExists();
        }

        public void ApplyDbSettingsFailed(Configuration pConfiguration)
        {
            var lCast = pConfiguration as ConfigurationFirebird;

            if (lCast == null) throw new ArgumentException("configuration not of type ConfigurationFirebird");
        }

        public void ShowDbSettingsOf(Configuration pConfiguration)
        {
            var lCast = pConfiguration as ConfigurationFirebird;
            // Other configuration types are ignored without error, leaving the fields and
            // mConfiguration unchanged.
            if (lCast == null)
                return;

            databaseFilePathEdit.Text = lCast.DatabaseFile;
            hostComputerComboBox.Text = lCast.Host;
            passwordTextBox.Text = lCast.Password;
            // NumericUpDown throws ArgumentOutOfRangeException when the stored port lies outside
            // 0..65535.
            portNumericUpDown.Value = lCast.Port;
            usernameTextBox.Text = lCast.Username;
            // Kept for TestCurrentSettings, which writes the edited path into it during a test.
            mConfiguration = lCast;

            // With no path yet, the file browser opens in the embeddedDatabase folder under the
            // common application data path.
            if (string.IsNullOrEmpty(databaseFilePathEdit.Text))
                databaseFilePathEdit.FileBrowserDialog.InitialDirectory = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "embeddedDatabase");
        }

#endregion

      #endregion

        #region Event Handlers

        private void OnTestConnectionButtonClick(object sender, EventArgs e)
        {
            TestCurrentSettings();
        }
        #endregion

        #region Helpers
        private bool TestCurrentSettings()
        {
            var lConfiguration = mConfiguration;
            // mConfiguration is set only by ShowDbSettingsOf, so that must run before a test. The
            // edited path is written into it so TestExistingSchema sees the file being tested,
            // and the stored path is restored afterwards.
            var lPreviousDatabaseFile = lConfiguration.DatabaseFile;
            lConfiguration.DatabaseFile = databaseFilePathEdit.Text;

            try
            {

                // Built from the current field values, not from the stored configuration, so
                // unsaved edits can be tested.
                var lConnectionString = new FbConnectionStringBuilder
                {
                    DataSource = hostComputerComboBox.Text,
                    Port = (int) portNumericUpDown.Value,
                    Database = databaseFilePathEdit.Text,
                    UserID = usernameTextBox.Text,
                    Password = passwordTextBox.Text,
                    ServerType = FbServerType.Default,
                    ClientLibrary = "fbclient.dll"

                };

                using (var lConnection = new FbConnection(lConnectionString.ConnectionString))
                {
                    lConnection.Open();
                    lConfiguration.TestExistingSchema(lConnection);
                    MessageBox.Show(this, Cysaren.ServerSentinel.GUI.Properties.Resources.SucceededChecking, Cysaren.ServerSentinel.GUI.Properties.Resources.Firebird, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (FbException e)
            {
                // Only Firebird errors are caught and shown in the red label. Any other exception
                // leaves the method after the finally block has restored the path.
                errorInformationLabel.Text = e.Message;
            }
            finally
            {
                lConfiguration.DatabaseFile = lPreviousDatabaseFile;
            }
            return true;
        }
        /// <summary>
        /// Null until ShowDbSettingsOf receives a Firebird configuration.
        /// </summary>
        private ConfigurationFirebird mConfiguration;
        private bool mInvalid = false;
        #endregion

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
