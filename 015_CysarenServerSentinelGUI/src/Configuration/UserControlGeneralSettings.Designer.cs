using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public partial class UserControlGeneralSettings : System.Windows.Forms.UserControl
    {
        public UserControlGeneralSettings()
        {
            InitializeComponent();
        }

        public void LoadSettings()
        {
            comboBoxPurgeOlderThanDays.SelectedEnum = (PurgeOlderThan)Cysaren.ServerSentinel.Configuration.Settings.Database.PurgeOlderThanXDays;
            DefaultCloseOperation = this.MainWindowModel.CloseOperation;
            checkBoxShowBalloonTip.Checked = Cysaren.ServerSentinel.Configuration.Settings.Gui.General.ShowBalloonTips;
        }

        public void SaveSettings()
        {
            Cysaren.ServerSentinel.Configuration.Settings.Database.PurgeOlderThanXDays = (int)comboBoxPurgeOlderThanDays.SelectedEnum;
            Cysaren.ServerSentinel.Configuration.Settings.Gui.General.ShowBalloonTips = checkBoxShowBalloonTip.Checked;
            this.MainWindowModel.CloseOperation = DefaultCloseOperation;
        }
    }
}
