/*
 * Dialog that edits a Condition across three tabs: name and description, evaluation settings, and
 * exclusion times. Assigning Condition hands the object to the evaluation control and copies its
 * name, description and exclusion times into the other two controls. Pressing OK copies the edited
 * values, plus the consecutive match count, back onto that same object and closes the form. Cancel
 * writes nothing back, so the Condition changes only through OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.Conditions;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{

    public class ConditionEditor : Form
    {
        static ConditionEditor sensorEditor;
        private System.ComponentModel.IContainer components;

        UserControlConditionEdit userControlConditionEdit = null;
        private Button buttonCancel;
        private Button buttonOk;
        private TabControl tabControl;
        private TabPage tabPageEvaluation;
        private TabPage tabPageGeneral;
        private TabPage tabPageExclusionTime;
        UserControlConditionOptions userControlConditionOptions;
        private Cysaren.DataModel.Time.UserControlEditExclusionTimes _userControlExcludeTimes;
        private Label labelInfo;
        private SentinelHelpProvider sentinelHelpProvider1;
        private TableLayoutPanel tableLayoutPanelExclusionTime;
        /// <summary>
        /// Creates the shared editor on first read and returns that same form afterwards, so values
        /// shown in an earlier run stay until Condition is assigned again.
        /// </summary>
        public static ConditionEditor Instance
        {
            get
            {
                if (sensorEditor == null)
                {
                    sensorEditor = new ConditionEditor();
                }
                return sensorEditor;
            }
        }
        public Condition Condition
        {
            get { return userControlConditionEdit.Condition; }
            set
            {
                userControlConditionEdit.Condition = value;
                // With null, the evaluation control is cleared, but the name, description and
                // exclusion controls keep whatever they showed before.
                if (value != null)
                {
                    userControlConditionOptions.Name = value.Name;
                    userControlConditionOptions.Description = value.Description;
                    this._userControlExcludeTimes.ExclusionTimes = value.ExclusionTimes;
                }
            }
        }
        public ConditionEditor()
        {
            InitializeComponent();
            ScaleBitmaps();
        }

        void ScaleBitmaps()
        {
            Graphics g = this.CreateGraphics();
            // Grows the dialog only at exactly 120 dpi (125% scaling), adding 250 to the width and
            // 125 to the height; every other setting keeps the designed size.
            if (g.DpiX == 120)
            {
                this.Height += 125;
                this.Width += 250;
            }
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Condition must be set before OK is clicked, because each of these lines dereferences
            // it.
            Condition.Name = userControlConditionOptions.Name;
            Condition.Description = this.userControlConditionOptions.Description;
            Condition.ExclusionTimes = this._userControlExcludeTimes.ExclusionTimes;
            Condition.ConsecutiveMatches = this.userControlConditionEdit.ConsecutiveMatches;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionEditor));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.userControlConditionOptions = new Cysaren.ServerSentinel.GUI.UserControlConditionOptions();
            this.tabPageEvaluation = new System.Windows.Forms.TabPage();
            this.userControlConditionEdit = new Cysaren.ServerSentinel.GUI.UserControlConditionEdit();
            this.tabPageExclusionTime = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelExclusionTime = new System.Windows.Forms.TableLayoutPanel();
            this._userControlExcludeTimes = new Cysaren.DataModel.Time.UserControlEditExclusionTimes();
            this.labelInfo = new System.Windows.Forms.Label();
            this.sentinelHelpProvider1 = new Cysaren.DataModel.SentinelHelpProvider();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageEvaluation.SuspendLayout();
            this.tabPageExclusionTime.SuspendLayout();
            this.tableLayoutPanelExclusionTime.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);

            resources.ApplyResources(this.tabControl, "tabControl");
            this.sentinelHelpProvider1.SetHelpNavigator(this.tabControl, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tabControl, "Advanced_Condition_Properties.html");
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageEvaluation);
            this.tabControl.Controls.Add(this.tabPageExclusionTime);
            this.sentinelHelpProvider1.SetShowHelp(this.tabControl, true);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;

            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPageGeneral.Controls.Add(this.userControlConditionOptions);
            this.sentinelHelpProvider1.SetHelpNavigator(this.tabPageGeneral, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tabPageGeneral, "Advanced_Condition_Properties.html");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.sentinelHelpProvider1.SetShowHelp(this.tabPageGeneral, true);

            this.userControlConditionOptions.BackColor = System.Drawing.SystemColors.Control;
            this.userControlConditionOptions.Description = "";
            resources.ApplyResources(this.userControlConditionOptions, "userControlConditionOptions");
            this.sentinelHelpProvider1.SetHelpNavigator(this.userControlConditionOptions, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.userControlConditionOptions, "Advanced_Condition_Properties.html");
            this.userControlConditionOptions.Name = "userControlConditionOptions";
            this.sentinelHelpProvider1.SetShowHelp(this.userControlConditionOptions, true);

            resources.ApplyResources(this.tabPageEvaluation, "tabPageEvaluation");
            this.sentinelHelpProvider1.SetHelpNavigator(this.tabPageEvaluation, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tabPageEvaluation, "Advanced_Condition_Properties.html");
            this.tabPageEvaluation.BackColor = System.Drawing.Color.Gainsboro;
            this.tabPageEvaluation.Controls.Add(this.userControlConditionEdit);
            this.tabPageEvaluation.Name = "tabPageEvaluation";
            this.sentinelHelpProvider1.SetShowHelp(this.tabPageEvaluation, true);

            this.userControlConditionEdit.BackColor = System.Drawing.SystemColors.Control;
            this.userControlConditionEdit.Condition = null;
            this.userControlConditionEdit.ConsecutiveMatches = -1;
            resources.ApplyResources(this.userControlConditionEdit, "userControlConditionEdit");
            this.sentinelHelpProvider1.SetHelpNavigator(this.userControlConditionEdit, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.userControlConditionEdit, "Advanced_Condition_Properties.html");
            this.userControlConditionEdit.Name = "userControlConditionEdit";
            this.sentinelHelpProvider1.SetShowHelp(this.userControlConditionEdit, true);

            resources.ApplyResources(this.tabPageExclusionTime, "tabPageExclusionTime");
            this.tabPageExclusionTime.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageExclusionTime.Controls.Add(this.tableLayoutPanelExclusionTime);
            this.sentinelHelpProvider1.SetHelpNavigator(this.tabPageExclusionTime, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tabPageExclusionTime, "Advanced_Condition_Properties.html");
            this.tabPageExclusionTime.Name = "tabPageExclusionTime";
            this.sentinelHelpProvider1.SetShowHelp(this.tabPageExclusionTime, true);

            resources.ApplyResources(this.tableLayoutPanelExclusionTime, "tableLayoutPanelExclusionTime");
            this.tableLayoutPanelExclusionTime.Controls.Add(this._userControlExcludeTimes, 0, 1);
            this.tableLayoutPanelExclusionTime.Controls.Add(this.labelInfo, 0, 0);
            this.sentinelHelpProvider1.SetHelpNavigator(this.tableLayoutPanelExclusionTime, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tableLayoutPanelExclusionTime, "Advanced_Condition_Properties.html");
            this.tableLayoutPanelExclusionTime.Name = "tableLayoutPanelExclusionTime";
            this.sentinelHelpProvider1.SetShowHelp(this.tableLayoutPanelExclusionTime, true);

            this._userControlExcludeTimes.BackColor = System.Drawing.SystemColors.Control;
            
            resources.ApplyResources(this._userControlExcludeTimes, "userControlEditExclusionTimes");
            this.sentinelHelpProvider1.SetHelpNavigator(this._userControlExcludeTimes, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this._userControlExcludeTimes, "Advanced_Condition_Properties.html");
            this._userControlExcludeTimes.Name = "userControlEditExclusionTimes";
            this.sentinelHelpProvider1.SetShowHelp(this._userControlExcludeTimes, true);
            
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.BackColor = System.Drawing.SystemColors.Control;
            this.sentinelHelpProvider1.SetHelpNavigator(this.labelInfo, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.labelInfo, "Advanced_Condition_Properties.html");
            this.labelInfo.Name = "labelInfo";
            this.sentinelHelpProvider1.SetShowHelp(this.labelInfo, true);
            this.sentinelHelpProvider1.HelpNamespace = "..\\..\\Help\\EN\\ServerSentinel.chm";
            
            this.buttonCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sentinelHelpProvider1.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this.buttonCancel, "Advanced_Condition_Properties.html");
            this.buttonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.apg;
            this.buttonCancel.Name = "buttonCancel";
            this.sentinelHelpProvider1.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.UseVisualStyleBackColor = false;

            this.buttonOk.BackColor = System.Drawing.SystemColors.ControlLight;
            this.sentinelHelpProvider1.SetHelpNavigator(this.buttonOk, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonOk.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.auf;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.sentinelHelpProvider1.SetHelpKeyword(this.buttonOk, "Advanced_Condition_Properties.html");
            this.buttonOk.Name = "buttonOk";
            this.sentinelHelpProvider1.SetShowHelp(this.buttonOk, true);
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);

            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.sentinelHelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.sentinelHelpProvider1.SetHelpKeyword(this, "Quickstart_AdvancedConditionOptions.htm");

            this.Name = "ConditionEditor";
            this.sentinelHelpProvider1.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.KeyPreview = true;
            this.AcceptButton = this.buttonOk;
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageEvaluation.ResumeLayout(false);
            this.tabPageExclusionTime.ResumeLayout(false);
            this.tableLayoutPanelExclusionTime.ResumeLayout(false);
            this.ResumeLayout(false);
         }
        #endregion


    }
}
