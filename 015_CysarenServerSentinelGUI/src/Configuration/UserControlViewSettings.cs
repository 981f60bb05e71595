/*
 * Edits three view options held in the shared Settings.Gui.View store. LoadSettings copies each
 * stored flag into its radio buttons or checkbox, and SaveSettings writes the controls' current
 * states back. The double-click group is visible only while the separate-pages option is checked.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public partial class UserControlViewSettings : UserControl
    {
        private IContainer components;
        private RadioButton SinglePageRadioButton;
        private RadioButton differentPagesRadioButton;
        private GroupBox showSensorsAndItsDataOnGroupBox;
        private GroupBox groupBoxDoubleClickBehavior;
        private RadioButton SwitchToDataPageRadioButton;
        private RadioButton OpenSensorEditorRadioButton;
        private CheckBox checkBoxShowActionLog;

        public UserControlViewSettings()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, which creates the controls. The binding keeps the
            // group's Visible in step with the radio button's Checked state.
            this.groupBoxDoubleClickBehavior.DataBindings.Add("Visible", (object) this.differentPagesRadioButton, "Checked");
        }

        public void LoadSettings()
        {
            if (Settings.Gui.View.UseSplittedPages)
                this.differentPagesRadioButton.Checked = true;
            else
                this.SinglePageRadioButton.Checked = true;
            if (Settings.Gui.View.OpenEditorOnDoubleClick)
                this.OpenSensorEditorRadioButton.Checked = true;
            else
                this.SwitchToDataPageRadioButton.Checked = true;
            this.checkBoxShowActionLog.Checked = Settings.Gui.View.ShowActionLog;
        }

        public void SaveSettings()
        {
            Settings.Gui.View.UseSplittedPages = this.differentPagesRadioButton.Checked;
            // Saved even while the group is hidden, so the double-click choice stays unchanged
            // when single-page view is selected.
            Settings.Gui.View.OpenEditorOnDoubleClick = this.OpenSensorEditorRadioButton.Checked;
            Settings.Gui.View.ShowActionLog = this.checkBoxShowActionLog.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes components only when called from Dispose and the field was set.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
