/*
 * Shows the GUI value-formatting options (number formatting mode for list and chart views, target
 * time and size units, formatting threshold, number of decimals) and copies them between its
 * controls and Core.Configuration.Settings.Gui.ValueFormatting. The constructor builds the
 * controls and then finishes binding the two formatting-mode combo boxes. LoadSettings pushes the
 * stored values into the controls, and SaveSettings reads them back, casting each one to its
 * setting type. Dispose releases the component container and then the control itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public class FormattingSettingsControl : UserControl, IConfigureSettings
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanelFormatting;
        private Jam.Forms.EnumComboBox enumComboBoxFormattingModeChartView;
        private Label labelModeChartView;
        private Label labelDecimals;
        private Label labelLimit;
        private Label label2;
        private Label labelModeListView;
        private Label labelTargetSizeUnit;
        private Jam.Forms.EnumComboBox enumComboBoxFormattingModeListView;
        private NumericUpDown numericUpDownNumberOfDecimals;
        private NumericUpDown numericUpDownFormattingLimit;
        private Jam.Forms.EnumComboBox enumComboBoxTargetTimeUnit;
        private Jam.Forms.EnumComboBox enumComboBoxTargetSizeUnit;

        public FormattingSettingsControl()
        {
            InitializeComponent();

            // These assignments must come after InitializeComponent, which sets RemoteResource to
            // null on every enum combo box and would overwrite anything set earlier.
            this.enumComboBoxFormattingModeListView.EnumType = typeof(Utils.FormattingMode);
            this.enumComboBoxFormattingModeChartView.EnumType = typeof(Utils.FormattingMode);

            this.enumComboBoxFormattingModeListView.RemoteResource = DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
            this.enumComboBoxFormattingModeChartView.RemoteResource = DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
        }

        /// <summary>
        /// Reads the shared settings object directly, so it reflects whatever was last saved there,
        /// including changes made through other pages.
        /// </summary>
        public void LoadSettings()
        {
            enumComboBoxFormattingModeChartView.SelectedEnum =
                Core.Configuration.Settings.Gui.ValueFormatting.ChartViewNumberFormattingMode;
            enumComboBoxFormattingModeListView.SelectedEnum =
                Core.Configuration.Settings.Gui.ValueFormatting.GeneralNumberFormattingMode;

            enumComboBoxTargetTimeUnit.SelectedEnum =
                Core.Configuration.Settings.Gui.ValueFormatting.TargetTimeUnit;
            enumComboBoxTargetSizeUnit.SelectedEnum =
                Core.Configuration.Settings.Gui.ValueFormatting.TargetByteUnit;
            
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored number lies
            // outside the control's Minimum and Maximum, which the designer loads from resources
            // (Maximum 100,000,000 for the limit).
            numericUpDownFormattingLimit.Value =
                Core.Configuration.Settings.Gui.ValueFormatting.FormattingThreshold;
            numericUpDownNumberOfDecimals.Value =
                Core.Configuration.Settings.Gui.ValueFormatting.NumberOfDecimals;
        }

        /// <summary>
        /// Writes straight into the shared settings object; nothing here persists it or validates
        /// it beyond the controls' own ranges.
        /// </summary>
        public void SaveSettings()
        {
            Core.Configuration.Settings.Gui.ValueFormatting.ChartViewNumberFormattingMode =
                (Utils.FormattingMode)enumComboBoxFormattingModeChartView.SelectedEnum;
            Core.Configuration.Settings.Gui.ValueFormatting.GeneralNumberFormattingMode =
                (Utils.FormattingMode)enumComboBoxFormattingModeListView.SelectedEnum;

            Core.Configuration.Settings.Gui.ValueFormatting.TargetTimeUnit =
                (Utils.TimeUnit)enumComboBoxTargetTimeUnit.SelectedEnum;
            Core.Configuration.Settings.Gui.ValueFormatting.TargetByteUnit =
                (Utils.ByteUnit)enumComboBoxTargetSizeUnit.SelectedEnum;

            // Casting decimal to int drops any fractional part, so 2.7 becomes 2; the 100,000,000
            // maximum fits in an int.
            Core.Configuration.Settings.Gui.ValueFormatting.FormattingThreshold =
                (int)numericUpDownFormattingLimit.Value;
            Core.Configuration.Settings.Gui.ValueFormatting.NumberOfDecimals =
                (int)numericUpDownNumberOfDecimals.Value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormattingSettingsControl));
            this.tableLayoutPanelFormatting = new System.Windows.Forms.TableLayoutPanel();
            this.enumComboBoxFormattingModeChartView = new Jam.Forms.EnumComboBox();
            this.labelModeChartView = new System.Windows.Forms.Label();
            this.labelDecimals = new System.Windows.Forms.Label();
            this.labelLimit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelModeListView = new System.Windows.Forms.Label();
            this.labelTargetSizeUnit = new System.Windows.Forms.Label();
            this.enumComboBoxFormattingModeListView = new Jam.Forms.EnumComboBox();
            this.numericUpDownNumberOfDecimals = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownFormattingLimit = new System.Windows.Forms.NumericUpDown();
            this.enumComboBoxTargetTimeUnit = new Jam.Forms.EnumComboBox();
            this.enumComboBoxTargetSizeUnit = new Jam.Forms.EnumComboBox();
            this.tableLayoutPanelFormatting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfDecimals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFormattingLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelFormatting
            // 
            resources.ApplyResources(this.tableLayoutPanelFormatting, "tableLayoutPanelFormatting");
            this.tableLayoutPanelFormatting.Controls.Add(this.enumComboBoxFormattingModeChartView, 1, 1);
            this.tableLayoutPanelFormatting.Controls.Add(this.labelModeChartView, 0, 1);
            this.tableLayoutPanelFormatting.Controls.Add(this.labelDecimals, 0, 5);
            this.tableLayoutPanelFormatting.Controls.Add(this.labelLimit, 0, 4);
            this.tableLayoutPanelFormatting.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanelFormatting.Controls.Add(this.labelModeListView, 0, 0);
            this.tableLayoutPanelFormatting.Controls.Add(this.labelTargetSizeUnit, 0, 2);
            this.tableLayoutPanelFormatting.Controls.Add(this.enumComboBoxFormattingModeListView, 1, 0);
            this.tableLayoutPanelFormatting.Controls.Add(this.numericUpDownNumberOfDecimals, 1, 5);
            this.tableLayoutPanelFormatting.Controls.Add(this.numericUpDownFormattingLimit, 1, 4);
            this.tableLayoutPanelFormatting.Controls.Add(this.enumComboBoxTargetTimeUnit, 1, 3);
            this.tableLayoutPanelFormatting.Controls.Add(this.enumComboBoxTargetSizeUnit, 1, 2);
            this.tableLayoutPanelFormatting.Name = "tableLayoutPanelFormatting";
            // 
            // enumComboBoxFormattingModeChartView
            // 
            resources.ApplyResources(this.enumComboBoxFormattingModeChartView, "enumComboBoxFormattingModeChartView");
            this.enumComboBoxFormattingModeChartView.DropDownWidthAutoAdjust = false;
            this.enumComboBoxFormattingModeChartView.FormattingEnabled = true;
            this.enumComboBoxFormattingModeChartView.Name = "enumComboBoxFormattingModeChartView";
            this.enumComboBoxFormattingModeChartView.RemoteResource = null;
            this.enumComboBoxFormattingModeChartView.SelectedEnumAsText = null;
            // 
            // labelModeChartView
            // 
            resources.ApplyResources(this.labelModeChartView, "labelModeChartView");
            this.labelModeChartView.Name = "labelModeChartView";
            // 
            // labelDecimals
            // 
            resources.ApplyResources(this.labelDecimals, "labelDecimals");
            this.labelDecimals.Name = "labelDecimals";
            // 
            // labelLimit
            // 
            resources.ApplyResources(this.labelLimit, "labelLimit");
            this.labelLimit.Name = "labelLimit";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelModeListView
            // 
            resources.ApplyResources(this.labelModeListView, "labelModeListView");
            this.labelModeListView.Name = "labelModeListView";
            // 
            // labelTargetSizeUnit
            // 
            resources.ApplyResources(this.labelTargetSizeUnit, "labelTargetSizeUnit");
            this.labelTargetSizeUnit.Name = "labelTargetSizeUnit";
            // 
            // enumComboBoxFormattingModeListView
            // 
            resources.ApplyResources(this.enumComboBoxFormattingModeListView, "enumComboBoxFormattingModeListView");
            this.enumComboBoxFormattingModeListView.DropDownWidthAutoAdjust = false;
            this.enumComboBoxFormattingModeListView.FormattingEnabled = true;
            this.enumComboBoxFormattingModeListView.Name = "enumComboBoxFormattingModeListView";
            this.enumComboBoxFormattingModeListView.RemoteResource = null;
            this.enumComboBoxFormattingModeListView.SelectedEnumAsText = null;
            // 
            // numericUpDownNumberOfDecimals
            // 
            resources.ApplyResources(this.numericUpDownNumberOfDecimals, "numericUpDownNumberOfDecimals");
            this.numericUpDownNumberOfDecimals.Name = "numericUpDownNumberOfDecimals";
            // 
            // numericUpDownFormattingLimit
            // 
            resources.ApplyResources(this.numericUpDownFormattingLimit, "numericUpDownFormattingLimit");
            this.numericUpDownFormattingLimit.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDownFormattingLimit.Name = "numericUpDownFormattingLimit";
            // 
            // enumComboBoxTargetTimeUnit
            // 
            resources.ApplyResources(this.enumComboBoxTargetTimeUnit, "enumComboBoxTargetTimeUnit");
            this.enumComboBoxTargetTimeUnit.DropDownWidthAutoAdjust = false;
            this.enumComboBoxTargetTimeUnit.EnumType = typeof(Jam.Text.TimeUnit);
            this.enumComboBoxTargetTimeUnit.FormattingEnabled = true;
            this.enumComboBoxTargetTimeUnit.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxTargetTimeUnit.Items"),
            resources.GetString("enumComboBoxTargetTimeUnit.Items1"),
            resources.GetString("enumComboBoxTargetTimeUnit.Items2"),
            resources.GetString("enumComboBoxTargetTimeUnit.Items3")});
            this.enumComboBoxTargetTimeUnit.Name = "enumComboBoxTargetTimeUnit";
            this.enumComboBoxTargetTimeUnit.RemoteResource = null;
            this.enumComboBoxTargetTimeUnit.SelectedEnumAsText = null;
            // 
            // enumComboBoxTargetSizeUnit
            // 
            resources.ApplyResources(this.enumComboBoxTargetSizeUnit, "enumComboBoxTargetSizeUnit");
            this.enumComboBoxTargetSizeUnit.DropDownWidthAutoAdjust = false;
            this.enumComboBoxTargetSizeUnit.EnumType = typeof(Jam.Text.ByteUnit);
            this.enumComboBoxTargetSizeUnit.FormattingEnabled = true;
            this.enumComboBoxTargetSizeUnit.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxTargetSizeUnit.Items"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items1"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items2"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items3"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items4"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items5"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items6"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items7"),
            resources.GetString("enumComboBoxTargetSizeUnit.Items8")});
            this.enumComboBoxTargetSizeUnit.Name = "enumComboBoxTargetSizeUnit";
            this.enumComboBoxTargetSizeUnit.RemoteResource = null;
            this.enumComboBoxTargetSizeUnit.SelectedEnumAsText = null;
            // 
            // FormattingSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanelFormatting);
            this.Name = "FormattingSettingsControl";
            this.tableLayoutPanelFormatting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfDecimals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFormattingLimit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
