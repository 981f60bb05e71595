using System;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.ServerSentinel.GUI.DbSettings;
using Xunit;

namespace ServerSentinel.Tests.Gui
{
	/// <summary>
	/// The database settings dialog (G10, RestoreDbSettings): it cannot be created (its UserControlDatabaseConfig
	/// creates the MS SQL control, which lists two hidden names), so the tests drive the SQLite and MySQL controls as
	/// UserControlDatabaseConfig does, up to the save of the settings, whose file name is hidden.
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

		[Theory]
		[InlineData("SQLite")]
		[InlineData("MariaDB")]
		public void G10_EngineControlTestsTheDatabaseAndAppliesItsSettings(string pEngine)
		{
			string lFile = Path.Combine(Path.GetTempPath(), "dbwizard-" + Guid.NewGuid().ToString("N"));
			IConfigureDbSettings lControl = Choose(pEngine, out Configuration lConfiguration,
				pEngine == "SQLite" ? new[] { "pathEditDatabaseFile", lFile } : MariaDbFields("serversentinel"));
			int lValid = 0;
			lControl.SettingsChangedValid += (pSender, pArgs) => lValid++;

			// OK (UserControlDatabaseConfig.ApplySettings): the settings changed and are valid. Reading SettingsValid
			// tests the MySQL connection as the control's Test connection button does (without its message box) and
			// creates the new SQLite file (adding ".db"); the dialog's OK button follows the valid event.
			Assert.True(lControl.SettingsChanged(lConfiguration));
			Assert.True(lControl.SettingsValid);
			Assert.Equal(1, lValid);
			lControl.ApplyDbSettings(lConfiguration);

			// The configuration ApplySettings hands to PersistenceProvider.SaveConfiguration and NHibernate.
			Assert.False(lControl.SettingsChanged(lConfiguration));
			Assert.Equal(pEngine == "SQLite"
				? "Data Source=" + lFile + ".db;Version=3"
				: "Host=127.0.0.1;port=13306;Database=serversentinel;Uid=serversentinel;Pwd=serversentinel", lConfiguration.ConnectionString);
			if (pEngine == "SQLite")
				Assert.True(File.Exists(lFile + ".db"));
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
