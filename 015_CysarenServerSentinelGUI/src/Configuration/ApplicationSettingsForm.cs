using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    /// <summary>
    /// The settings dialog opened from the ribbon: the tabs of <see cref="UserControlSettings"/> with OK and Cancel.
    /// OK saves every tab, Cancel reverts them to the stored settings.
    /// </summary>
    public class ApplicationSettingsForm : Form
    {
        #region Member variables

        private readonly MainWindowModel mainWindowModel;

        private readonly UserControlSettings userControlSettings;

        private readonly Button buttonOk;

        private readonly Button buttonCancel;

        #endregion Member variables

        #region Constructors

        /// <summary>
        /// Creates the dialog for the main window whose model opens it.
        /// </summary>
        public ApplicationSettingsForm(MainWindowModel pMainWindowModel)
        {
            mainWindowModel = pMainWindowModel;

            userControlSettings = new UserControlSettings { Dock = DockStyle.Fill };
            // The General tab reads and writes the main window's close operation.
            userControlSettings.GeneralSettingsControl.MainWindowModel = mainWindowModel;
            buttonOk = new Button { Text = "OK", Width = 90, Dock = DockStyle.Right, DialogResult = DialogResult.OK };
            buttonCancel = new Button { Text = "Cancel", Width = 90, Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(6) };
            panelButtons.Controls.Add(buttonOk);
            panelButtons.Controls.Add(buttonCancel);

            SuspendLayout();
            Text = Jam.Utils.AssemblyHelper.Product;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(Math.Max(userControlSettings.Width, 640), userControlSettings.Height + panelButtons.Height);
            Controls.Add(userControlSettings);
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ResumeLayout(false);

            // While a tab runs an operation (e.g. the service restarts) the dialog cannot be closed.
            userControlSettings.FormCloseDisable += (pSender, pArgs) => buttonOk.Enabled = buttonCancel.Enabled = false;
            userControlSettings.FormCloseEnable += (pSender, pArgs) => buttonOk.Enabled = buttonCancel.Enabled = true;
        }

        #endregion Constructors

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            userControlSettings.LoadSettings();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (userControlSettings.SuppressClosing)
            {
                e.Cancel = true;
                return;
            }

            if (DialogResult == DialogResult.OK)
                userControlSettings.SaveSettings();
            else
                userControlSettings.RevertSettings();

            base.OnFormClosing(e);
        }

        #endregion Methods
    }
}
