using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    partial class NtuControlConditionRelation
    {
        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //  IDisposable implementation

        #region Member variables

        private Control m_CurrentPropertyCtrl;
        /// <summary>
        /// Required designer variable
        /// </summary>
        private IContainer components = default;
        private Panel panelForValueControl;
        private Cysaren.DataModel.UserControls.ConditionOperatorEnumComboBox comboComparison;


        private ToolTip tooltip;

        #endregion //  Member variables

        #region Windows Form Designer support

        #region InitializeComponent

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtuControlConditionRelation));
            this.panelForValueControl = new System.Windows.Forms.Panel();
            this.comboComparison = new Cysaren.DataModel.UserControls.ConditionOperatorEnumComboBox();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelForValueControl
            // 
            resources.ApplyResources(this.panelForValueControl, "panelForValueControl");
            this.panelForValueControl.Name = "panelForValueControl";
            this.tooltip.SetToolTip(this.panelForValueControl, resources.GetString("panelForValueControl.ToolTip"));
            // 
            // comboComparison
            // 
            resources.ApplyResources(this.comboComparison, "comboComparison");
            this.comboComparison.ConditionFilter = Cysaren.DataModel.UserControls.ConditionFilter.None;
            this.comboComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboComparison.FormattingEnabled = true;
            this.comboComparison.Items.AddRange(new object[] {
            resources.GetString("comboComparison.Items"),
            resources.GetString("comboComparison.Items1"),
            resources.GetString("comboComparison.Items2"),
            resources.GetString("comboComparison.Items3"),
            resources.GetString("comboComparison.Items4"),
            resources.GetString("comboComparison.Items5"),
            resources.GetString("comboComparison.Items6"),
            resources.GetString("comboComparison.Items7"),
            resources.GetString("comboComparison.Items8"),
            resources.GetString("comboComparison.Items9"),
            resources.GetString("comboComparison.Items10"),
            resources.GetString("comboComparison.Items11"),
            resources.GetString("comboComparison.Items12")});
            this.comboComparison.Name = "comboComparison";
            this.comboComparison.SelectedEnumAsText = null;
            this.tooltip.SetToolTip(this.comboComparison, resources.GetString("comboComparison.ToolTip"));
            this.comboComparison.SelectedIndexChanged += new System.EventHandler(this.OnComparisonTypeChanged);
            // 
            // tooltip
            // 
            this.tooltip.IsBalloon = true;
            this.tooltip.ShowAlways = true;
            this.tooltip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // NtuControlConditionRelation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboComparison);
            this.Controls.Add(this.panelForValueControl);
            this.Name = "NtuControlConditionRelation";
            this.Controls.SetChildIndex(this.panelForValueControl, 0);
            this.Controls.SetChildIndex(this.comboComparison, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion //  InitializeComponent

        #endregion Windows Form Designer support
    }
}
