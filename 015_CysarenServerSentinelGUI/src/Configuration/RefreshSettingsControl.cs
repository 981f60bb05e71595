/*
 * Edits three refresh intervals on one settings tab. LoadSettings copies two GUI values and one
 * service value from the shared Settings into spin boxes. SaveSettings writes the boxes back as
 * ints. The hosting form calls both through IConfigureSettings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Configuration
{   
    public class RefreshSettingsControl : UserControl, IConfigureSettings
    {
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanelRefresh;
        private NumericUpDown numericUpDownRefreshAvailability;
        private Label labelSeconds4;
        private GroupBox groupBoxGuiBackgroundthreadLatency;
        private Label labelSeconds;
        private NumericUpDown numericUpDownGuiDbRefresh;
        private GroupBox groupBoxServiceLatency;
        private Label labelSeconds2;
        private NumericUpDown numericUpDownServiceDbRefresh;
        private GroupBox groupBoxAvailabilityRefreshInterval;

        public RefreshSettingsControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A stored value outside a box's Minimum to Maximum range makes the Value setter throw.
        /// For example, a ThreadInterval of 500 is below the 1000 minimum.
        /// </summary>
        public void LoadSettings()
        {
            this.numericUpDownGuiDbRefresh.Value = Settings.Gui.General.ThreadInterval;
            this.numericUpDownRefreshAvailability.Value = Settings.Gui.General.SensorTreeThreadInterval;
            this.numericUpDownServiceDbRefresh.Value = Settings.Service.General.ThreadInterval;
        }

        /// <summary>
        /// The largest box maximum, 3600000, fits in int, so these casts cannot overflow.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Gui.General.ThreadInterval = (int)this.numericUpDownGuiDbRefresh.Value;
            Settings.Gui.General.SensorTreeThreadInterval = (int)this.numericUpDownRefreshAvailability.Value;
            Settings.Service.General.ThreadInterval = (int)this.numericUpDownServiceDbRefresh.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RefreshSettingsControl));
            this.tableLayoutPanelRefresh = new TableLayoutPanel();
            this.groupBoxAvailabilityRefreshInterval = new GroupBox();
            this.numericUpDownRefreshAvailability = new NumericUpDown();
            this.labelSeconds4 = new Label();
            this.groupBoxGuiBackgroundthreadLatency = new GroupBox();
            this.numericUpDownGuiDbRefresh = new NumericUpDown();
            this.labelSeconds = new Label();
            this.groupBoxServiceLatency = new GroupBox();
            this.numericUpDownServiceDbRefresh = new NumericUpDown();
            this.labelSeconds2 = new Label();
            this.tableLayoutPanelRefresh.SuspendLayout();
            this.groupBoxAvailabilityRefreshInterval.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownRefreshAvailability).BeginInit();
            this.groupBoxGuiBackgroundthreadLatency.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownGuiDbRefresh).BeginInit();
            this.groupBoxServiceLatency.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownServiceDbRefresh).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelRefresh
            // 
            resources.ApplyResources(this.tableLayoutPanelRefresh, "tableLayoutPanelRefresh");
            this.tableLayoutPanelRefresh.Controls.Add(this.groupBoxAvailabilityRefreshInterval, 0, 2);
            this.tableLayoutPanelRefresh.Controls.Add(this.groupBoxGuiBackgroundthreadLatency, 0, 0);
            this.tableLayoutPanelRefresh.Controls.Add(this.groupBoxServiceLatency, 0, 1);
            this.tableLayoutPanelRefresh.Name = "tableLayoutPanelRefresh";
            // 
            // groupBoxAvailabilityRefreshInterval
            // 
            this.groupBoxAvailabilityRefreshInterval.Controls.Add(this.numericUpDownRefreshAvailability);
            this.groupBoxAvailabilityRefreshInterval.Controls.Add(this.labelSeconds4);
            resources.ApplyResources(this.groupBoxAvailabilityRefreshInterval, "groupBoxAvailabilityRefreshInterval");
            this.groupBoxAvailabilityRefreshInterval.Name = "groupBoxAvailabilityRefreshInterval";
            this.groupBoxAvailabilityRefreshInterval.TabStop = false;
            // 
            // numericUpDownRefreshAvailability
            // 
            resources.ApplyResources(this.numericUpDownRefreshAvailability, "numericUpDownRefreshAvailability");
            this.numericUpDownRefreshAvailability.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownRefreshAvailability.Maximum = new decimal(new int[] { 3600000, 0, 0, 0 });
            this.numericUpDownRefreshAvailability.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownRefreshAvailability.Name = "numericUpDownRefreshAvailability";
            this.numericUpDownRefreshAvailability.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // labelSeconds4
            // 
            resources.ApplyResources(this.labelSeconds4, "labelSeconds4");
            this.labelSeconds4.Name = "labelSeconds4";
            // 
            // groupBoxGuiBackgroundthreadLatency
            // 
            this.groupBoxGuiBackgroundthreadLatency.BackColor = Color.Transparent;
            this.groupBoxGuiBackgroundthreadLatency.Controls.Add(this.numericUpDownGuiDbRefresh);
            this.groupBoxGuiBackgroundthreadLatency.Controls.Add(this.labelSeconds);
            resources.ApplyResources(this.groupBoxGuiBackgroundthreadLatency, "groupBoxGuiBackgroundthreadLatency");
            this.groupBoxGuiBackgroundthreadLatency.Name = "groupBoxGuiBackgroundthreadLatency";
            this.groupBoxGuiBackgroundthreadLatency.TabStop = false;
            // 
            // numericUpDownGuiDbRefresh
            // 
            resources.ApplyResources(this.numericUpDownGuiDbRefresh, "numericUpDownGuiDbRefresh");
            this.numericUpDownGuiDbRefresh.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownGuiDbRefresh.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.numericUpDownGuiDbRefresh.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownGuiDbRefresh.Name = "numericUpDownGuiDbRefresh";
            this.numericUpDownGuiDbRefresh.Value = new decimal(new int[] { 5000, 0, 0, 0 });
            // 
            // labelSeconds
            // 
            resources.ApplyResources(this.labelSeconds, "labelSeconds");
            this.labelSeconds.Name = "labelSeconds";
            // 
            // groupBoxServiceLatency
            // 
            this.groupBoxServiceLatency.Controls.Add(this.numericUpDownServiceDbRefresh);
            this.groupBoxServiceLatency.Controls.Add(this.labelSeconds2);
            resources.ApplyResources(this.groupBoxServiceLatency, "groupBoxServiceLatency");
            this.groupBoxServiceLatency.Name = "groupBoxServiceLatency";
            this.groupBoxServiceLatency.TabStop = false;
            // 
            // numericUpDownServiceDbRefresh
            // 
            resources.ApplyResources(this.numericUpDownServiceDbRefresh, "numericUpDownServiceDbRefresh");
            this.numericUpDownServiceDbRefresh.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownServiceDbRefresh.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.numericUpDownServiceDbRefresh.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownServiceDbRefresh.Name = "numericUpDownServiceDbRefresh";
            this.numericUpDownServiceDbRefresh.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // labelSeconds2
            // 
            resources.ApplyResources(this.labelSeconds2, "labelSeconds2");
            this.labelSeconds2.Name = "labelSeconds2";
            // 
            // RefreshSettingsControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanelRefresh);
            this.Name = "RefreshSettingsControl";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanelRefresh.ResumeLayout(false);
            this.groupBoxAvailabilityRefreshInterval.ResumeLayout(false);
            this.groupBoxAvailabilityRefreshInterval.PerformLayout();
            ((ISupportInitialize)this.numericUpDownRefreshAvailability).EndInit();
            this.groupBoxGuiBackgroundthreadLatency.ResumeLayout(false);
            this.groupBoxGuiBackgroundthreadLatency.PerformLayout();
            ((ISupportInitialize)this.numericUpDownGuiDbRefresh).EndInit();
            this.groupBoxServiceLatency.ResumeLayout(false);
            this.groupBoxServiceLatency.PerformLayout();
            ((ISupportInitialize)this.numericUpDownServiceDbRefresh).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
