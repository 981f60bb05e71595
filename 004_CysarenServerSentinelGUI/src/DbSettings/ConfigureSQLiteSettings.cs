/*
 * A WinForms control that edits the file path of a SQLite database configuration and reports
 * whether that path is usable. Reading SettingsValid checks the path and creates a missing file,
 * adding a .db suffix if needed. It raises SettingsChangedValid or SettingsChangedInvalid only
 * when the result differs from the stored flag. ShowDbSettingsOf loads a configuration's filename
 * into the editor, ApplyDbSettings writes the edited path back while remembering the old one, and
 * ApplyDbSettingsFailed restores that remembered name, so it must follow an ApplyDbSettings call
 * on the same configuration.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.GUI.Properties;
using Jam.Shell;

namespace Cysaren.ServerSentinel.GUI.DbSettings
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
    using Configuration = Cysaren.DataModel.DbSettings.Configuration; // the namespace GUI.Configuration would hide the class
	public class ConfigureSQLiteSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
	{
		/// <summary>
		/// Filename saved by ApplyDbSettings so that ApplyDbSettingsFailed can put it back; it is
		/// null until the first apply.
		/// </summary>
		private string previousFilename;
		/// <summary>
		/// Result of the last completed check or assignment, compared with each new result so that
		/// events fire only on a transition.
		/// </summary>
		private bool settingsValid;
		private EventHandler<SettingsChangedEventArgs> settingsChangedValid;
		private EventHandler<SettingsChangedEventArgs> settingsChangedInvalid;
		private System.ComponentModel.IContainer components;
		private Label labelDatabasefile;
		private PathEdit pathEditDatabaseFile;
		private ToolTip toolTip;

		public bool SettingsValid
		{
			get
			{
				var wasValid = settingsValid;
				// An empty path returns false at once, leaving the stored flag unchanged and
				// raising no event.
				if (string.IsNullOrEmpty(pathEditDatabaseFile.Path))
				{
					return false;
				}
				var flag = true;
				if (!File.Exists(pathEditDatabaseFile.Path))
				{
					const string text = ".db";
					// The suffix test ignores case, so "data" becomes "data.db" while "data.DB" is
					// kept as it is.
					if (!pathEditDatabaseFile.Path.EndsWith(text, true, System.Globalization.CultureInfo.CurrentCulture))
					{
						pathEditDatabaseFile.Path += text;
					}
					// If the file cannot be created, for example because its folder is missing or
					// access is denied, the settings count as invalid.
					flag = CreateFile(pathEditDatabaseFile.Path);
				}
				// Valid after invalid fires SettingsChangedValid, invalid after valid fires
				// SettingsChangedInvalid, and an unchanged result fires nothing.
				if (flag && !wasValid)
				{
					if (settingsChangedValid != null)
					{
						settingsChangedValid(this, new SettingsChangedEventArgs());
					}
				}
				else if (!flag && wasValid)
				{
					if (settingsChangedInvalid != null)
					{
						settingsChangedInvalid(this, new SettingsChangedEventArgs());
					}
				}
				settingsValid = flag;
				return flag;
			}
			set
			{
				// As with the other databases, the events fire only on a change of state.
				if (settingsValid == value)
				{
					return;
				}
				settingsValid = value;
				if (value)
				{
					settingsChangedValid?.Invoke(this, new SettingsChangedEventArgs());
				}
				else
				{
					settingsChangedInvalid?.Invoke(this, new SettingsChangedEventArgs());
				}
			}
		}

		public bool CreateEnabled
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
			}
		}

		public Control Control
		{
			get
			{
				return this;
			}
		}

		public string HintText
		{
			get
			{
				return Resources.aqh;
			}
		}

		public bool SettingsChanged(Configuration pConfiguration)
		{
			// Any configuration other than ConfigurationSQLite, including null, throws here.
			if (!(pConfiguration is ConfigurationSQLite configurationSQLite))
			{
				throw new ArgumentException("Argument: pConfiguration is null");
			}
			// The comparison is ordinal and ignores case, so a path that differs only in letter
			// case counts as unchanged.
			return !pathEditDatabaseFile.Path.Equals(configurationSQLite.Filename, StringComparison.OrdinalIgnoreCase);
		}

		public void ShowDbSettingsOf(Configuration pConfiguration)
		{
			// Other configuration types are ignored without error, whereas the apply methods throw
			// for them.
			if (!(pConfiguration is ConfigurationSQLite configurationSQLite))
			{
				return;
			}
			pathEditDatabaseFile.Path = configurationSQLite.Filename;
		}

		public void ApplyDbSettings(Configuration pConfiguration)
		{
			if (!(pConfiguration is ConfigurationSQLite configurationSQLite))
			{
				throw new ArgumentException("configuration not of type ConfigurationSQLite");
			}
			previousFilename = configurationSQLite.Filename;
			configurationSQLite.Filename = pathEditDatabaseFile.Path;
		}

		public void ApplyDbSettingsFailed(Configuration pConfiguration)
		{
			if (!(pConfiguration is ConfigurationSQLite configurationSQLite))
			{
				throw new ArgumentException("configuration not of type ConfigurationSQLite");
			}
			configurationSQLite.Filename = previousFilename;
		}

		public event EventHandler<SettingsChangedEventArgs> SettingsChangedValid
		{
			add
			{
				EventHandler<SettingsChangedEventArgs> eventHandler = settingsChangedValid;
				EventHandler<SettingsChangedEventArgs> eventHandler2;
				// Lock-free subscribe: the combine-and-swap is retried until no other thread has
				// replaced the delegate between the read and the exchange.
				do
				{
					eventHandler2 = eventHandler;
					var value2 = (EventHandler<SettingsChangedEventArgs>)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref settingsChangedValid, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler<SettingsChangedEventArgs> eventHandler = settingsChangedValid;
				EventHandler<SettingsChangedEventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					var value2 = (EventHandler<SettingsChangedEventArgs>)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref settingsChangedValid, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		public event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid
		{
			add
			{
				// Same compare-exchange pattern as SettingsChangedValid, applied to the invalid
				// handler field.
				EventHandler<SettingsChangedEventArgs> eventHandler = settingsChangedInvalid;
				EventHandler<SettingsChangedEventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					var value2 = (EventHandler<SettingsChangedEventArgs>)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref settingsChangedInvalid, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler<SettingsChangedEventArgs> eventHandler = settingsChangedInvalid;
				EventHandler<SettingsChangedEventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					var value2 =
						(EventHandler<SettingsChangedEventArgs>)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref settingsChangedInvalid, value2, eventHandler2);
				} while (eventHandler != eventHandler2);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public ConfigureSQLiteSettings()
		{
			InitializeComponent();
			// Set after InitializeComponent, which resets FileFilter to null; reversing the order
			// would lose the filter.
			pathEditDatabaseFile.FileFilter = Resources.aui;
		}

		/// <summary>
		/// Creates an empty file at the path and shows it in the editor, turning any exception into
		/// false; the stream is closed in finally so the new file is not left open.
		/// </summary>
		private bool CreateFile(string file)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = File.Create(file);
				pathEditDatabaseFile.Path = file;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
			return true;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureSQLiteSettings));
			labelDatabasefile = new Label();
			pathEditDatabaseFile = new PathEdit();
			toolTip = new ToolTip(components);
			SuspendLayout();
			resources.ApplyResources(labelDatabasefile, "labelDatabasefile");
			labelDatabasefile.Name = "labelDatabasefile";
			resources.ApplyResources(pathEditDatabaseFile, "pathEditDatabaseFile");
			pathEditDatabaseFile.Button.Anchor = (AnchorStyles)resources.GetObject("pathEditDatabaseFile.Button.Anchor");
			pathEditDatabaseFile.Button.Location = (System.Drawing.Point)resources.GetObject("pathEditDatabaseFile.Button.Location");
			pathEditDatabaseFile.Button.Name = "";
			pathEditDatabaseFile.Button.Size = (System.Drawing.Size)resources.GetObject("pathEditDatabaseFile.Button.Size");
			pathEditDatabaseFile.Button.TabIndex = (int)resources.GetObject("pathEditDatabaseFile.Button.TabIndex");
			pathEditDatabaseFile.Button.Text = resources.GetString("pathEditDatabaseFile.Button.Text");
			pathEditDatabaseFile.DefaultExt = null;
			pathEditDatabaseFile.FileBrowserDialog.CheckFileExists = false;
			pathEditDatabaseFile.FileFilter = null;
			pathEditDatabaseFile.FolderMode = false;
			((Control)pathEditDatabaseFile).Name = "pathEditDatabaseFile";
			pathEditDatabaseFile.Path = "";
			toolTip.SetToolTip(pathEditDatabaseFile, resources.GetString("pathEditDatabaseFile.ToolTip"));
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(labelDatabasefile);
			Controls.Add(pathEditDatabaseFile);
			Name = "ConfigureSQLiteSettings";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
