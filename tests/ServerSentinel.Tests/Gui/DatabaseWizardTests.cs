using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.DbSettingsControls;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.DbSettings;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using ServerSentinel.Tests.Service;
using Xunit;

namespace ServerSentinel.Tests.Gui
{
	/// <summary>
	/// The database settings dialog (G10, RestoreDbSettings) as App.RestoreDatabase opens it, and its SQLite and MySQL
	/// controls driven as its UserControlDatabaseConfig drives them. The stored settings' file name is hidden, so the
	/// tests hand the database in use in themselves (ServiceTests.CreateDatabase) and its save fails (README).
	/// </summary>
	[Collection("WatchConfig")] // The GUI tests create their WinForms controls one at a time.
	public class DatabaseWizardTests
	{
		/// <summary>
		/// The control and the configuration UserControlDatabaseConfig pairs for the engine chosen in its list
		/// (controllerMap, availableDatabases), with the configuration shown as choosing it shows it, and the
		/// control's fields filled in by the user (the control's field name, then its text, in pairs).
		/// </summary>
		private static IConfigureDbSettings Choose(string pEngine, out Configuration pConfiguration, params string[] pFields)
		{
			IConfigureDbSettings lControl = pEngine == "SQLite" ? (IConfigureDbSettings)new ConfigureSQLiteSettings() : new ConfigureMySQLSettings();
			pConfiguration = pEngine == "SQLite" ? (Configuration)new ConfigurationSQLite() : new ConfigurationMySQL();
			lControl.ShowDbSettingsOf(pConfiguration);
			for (int i = 0; i < pFields.Length; i += 2)
				lControl.Control.Controls.Find(pFields[i], true)[0].Text = pFields[i + 1];
			return lControl;
		}

		private static string[] MariaDbFields(string pPassword)
		{
			return new[] { "serverComputerDatabaseHost", "127.0.0.1", "numericUpDownDatabasePort", "13306", "comboBoxDatabase", "serversentinel",
				"textBoxUsername", "serversentinel", "textBoxPassword", pPassword };
		}

		/// <summary>
		/// The user chooses a new SQLite file and clicks OK: the settings are applied and the new database gets its
		/// schema. Their save to the hidden file name fails with a message, after which the dialog closes with the
		/// chosen database in use (README).
		/// </summary>
		[Fact]
		public void G10_DatabaseSettingsDialogSwitchesToANewSqliteDatabase()
		{
			ServiceTests.CreateDatabase(out string lFolder);
			string lFile = Path.Combine(lFolder, "chosen");
			using (var lDialog = new RestoreDbSettings())
			{
				Assert.Equal(DialogResult.OK, SensorDialogTests.Drive(() => lDialog.ShowDialog(),
					() => lDialog.Controls.Find("pathEditDatabaseFile", true).Single().Text = lFile,
					() => ((Button)lDialog.AcceptButton).PerformClick(),
					() => Application.OpenForms.Cast<Form>().Single(x => x != lDialog).Close()));
			}

			Assert.Equal("Data Source=" + lFile + ".db;Version=3", ((Configuration)PersistenceProvider.HibernateConfigurator).ConnectionString);
			Assert.False(new PersistenceProvider(LibraryManager.Instance, false).IsDatabaseEmpty);
		}

		[Fact]
		public void G10_MySqlControlTestsTheConnectionAndAppliesItsSettings()
		{
			IConfigureDbSettings lControl = Choose("MariaDB", out Configuration lConfiguration, MariaDbFields("serversentinel"));
			int lValid = 0;
			lControl.SettingsChangedValid += (pSender, pArgs) => lValid++;

			// OK (UserControlDatabaseConfig.ApplySettings): the settings changed and are valid. Reading SettingsValid
			// tests the MySQL connection as the control's Test connection button does (without its message box); the
			// dialog's OK button follows the valid event.
			Assert.True(lControl.SettingsChanged(lConfiguration));
			Assert.True(lControl.SettingsValid);
			Assert.Equal(1, lValid);
			lControl.ApplyDbSettings(lConfiguration);

			// The configuration ApplySettings hands to PersistenceProvider.SaveConfiguration and NHibernate.
			Assert.False(lControl.SettingsChanged(lConfiguration));
			Assert.Equal("Host=127.0.0.1;port=13306;Database=serversentinel;Uid=serversentinel;Pwd=\"serversentinel\"", lConfiguration.ConnectionString);
		}

		[Fact]
		public void G10_FirebirdControlReportsEditedCredentialsAsChanged()
		{
			var lConfiguration = new ConfigurationFirebird("serversentinel.fdb");
			IConfigureDbSettings lControl = new ConfigureFirebirdSettings();
			lControl.ShowDbSettingsOf(lConfiguration);
			Assert.False(lControl.SettingsChanged(lConfiguration));

			// OK applies only what SettingsChanged reports (RestoreDbSettings.ButtonOk_Click).
			lControl.Control.Controls.Find("usernameTextBox", true)[0].Text = "serversentinel";
			Assert.True(lControl.SettingsChanged(lConfiguration));
		}

		[Theory]
		[InlineData("SQLite")]
		[InlineData("MariaDB")]
		public void G10_UnusableDatabaseIsNotValid(string pEngine)
		{
			// A SQLite file in a folder that does not exist, a MySQL password that is wrong.
			string lFile = Path.Combine(Path.GetTempPath(), "dbwizard-" + Guid.NewGuid().ToString("N"), "serversentinel");
			IConfigureDbSettings lControl = Choose(pEngine, out Configuration lConfiguration,
				pEngine == "SQLite" ? new[] { "pathEditDatabaseFile", lFile } : MariaDbFields("wrong"));
			int lValid = 0;
			lControl.SettingsChangedValid += (pSender, pArgs) => lValid++;

			// ApplySettings stops here (with its "invalid settings" message); the dialog's OK button is not enabled.
			Assert.False(lControl.SettingsValid);
			Assert.Equal(0, lValid);
		}
	}
}
