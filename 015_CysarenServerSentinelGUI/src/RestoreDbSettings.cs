using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Persistence;
using Jam.Forms;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// The database configuration dialog (/ConfigureDatabase): the current database settings in a
    /// <see cref="UserControlDatabaseConfig"/>; OK applies them (and updates the schema) and closes only when that
    /// succeeds, Cancel leaves everything as it was.
    /// </summary>
    public class RestoreDbSettings : Form
    {
        #region Member variables

        private readonly UserControlDatabaseConfig userControlDatabaseConfig;

        private readonly Button buttonOk;

        private readonly Button buttonCancel;

        #endregion Member variables

        #region Constructors

        public RestoreDbSettings()
        {
            userControlDatabaseConfig = new UserControlDatabaseConfig { Dock = DockStyle.Fill };
            buttonOk = new Button { Text = "OK", Width = 90, Dock = DockStyle.Right };
            buttonCancel = new Button { Text = "Cancel", Width = 90, Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(6) };
            panelButtons.Controls.Add(buttonOk);
            panelButtons.Controls.Add(buttonCancel);

            SuspendLayout();
            Text = Properties.Resources.ConfigureDatabase;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(Math.Max(userControlDatabaseConfig.Width, 480), userControlDatabaseConfig.Height + panelButtons.Height);
            Controls.Add(userControlDatabaseConfig);
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ResumeLayout(false);

            buttonOk.Click += ButtonOk_Click;
            userControlDatabaseConfig.SettingsChangedValid += (pSender, pArgs) => buttonOk.Enabled = true;
            userControlDatabaseConfig.SettingsChangedInvalid += (pSender, pArgs) => buttonOk.Enabled = false;

            // The dialog starts with the settings in use, if there are any.
            string configurationFile = Path.GetFullPath(PersistenceProvider.ConfigurationPath);
            if (File.Exists(configurationFile))
            {
                userControlDatabaseConfig.CurrentConfiguration = ConfigurationFactory.CreateConfigurator(configurationFile);
            }
        }

        #endregion Constructors

        #region Event handlers

        private void ButtonOk_Click(object pSender, EventArgs pArgs)
        {
            // Unchanged settings need no apply step.
            if (!userControlDatabaseConfig.SettingsChanged)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            using (new CursorSwitch())
            {
                // ApplySettings reports its failures itself; the dialog then stays open.
                if (userControlDatabaseConfig.ApplySettings())
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        #endregion Event handlers
    }
}
