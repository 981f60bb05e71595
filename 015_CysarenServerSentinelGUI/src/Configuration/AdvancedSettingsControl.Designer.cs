namespace Cysaren.ServerSentinel.GUI.Configuration
{
	partial class AdvancedSettingsControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsControl));
            this.tableLayoutPanelSettings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSOS = new System.Windows.Forms.GroupBox();
            this.checkBoxUseSOS = new System.Windows.Forms.CheckBox();
            this.groupBoxMaxWaitTime = new System.Windows.Forms.GroupBox();
            this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelMS = new System.Windows.Forms.Label();
            this.groupBoxRestart = new System.Windows.Forms.GroupBox();
            this.numericUpDownServiceRestart = new System.Windows.Forms.NumericUpDown();
            this.labelMB2 = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.timespanPicker = new Jam.Forms.UserControls.TimespanPicker();
            this.tableLayoutPanelSettings.SuspendLayout();
            this.groupBoxSOS.SuspendLayout();
            this.groupBoxMaxWaitTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
            this.groupBoxRestart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServiceRestart)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelSettings
            // 
            resources.ApplyResources(this.tableLayoutPanelSettings, "tableLayoutPanelSettings");
            this.tableLayoutPanelSettings.Controls.Add(this.groupBoxSOS, 0, 1);
            this.tableLayoutPanelSettings.Controls.Add(this.groupBoxMaxWaitTime, 0, 0);
            this.tableLayoutPanelSettings.Controls.Add(this.groupBoxRestart, 0, 2);
            this.tableLayoutPanelSettings.Name = "tableLayoutPanelSettings";
            // 
            // groupBoxSOS
            // 
            this.groupBoxSOS.Controls.Add(this.checkBoxUseSOS);
            resources.ApplyResources(this.groupBoxSOS, "groupBoxSOS");
            this.groupBoxSOS.Name = "groupBoxSOS";
            this.groupBoxSOS.TabStop = false;
            // 
            // checkBoxUseSOS
            // 
            resources.ApplyResources(this.checkBoxUseSOS, "checkBoxUseSOS");
            this.checkBoxUseSOS.Name = "checkBoxUseSOS";
            this.checkBoxUseSOS.UseVisualStyleBackColor = true;
            // 
            // groupBoxMaxWaitTime
            // 
            this.groupBoxMaxWaitTime.Controls.Add(this.numericUpDownTimeout);
            this.groupBoxMaxWaitTime.Controls.Add(this.labelMS);
            resources.ApplyResources(this.groupBoxMaxWaitTime, "groupBoxMaxWaitTime");
            this.groupBoxMaxWaitTime.Name = "groupBoxMaxWaitTime";
            this.groupBoxMaxWaitTime.TabStop = false;
            // 
            // numericUpDownTimeout
            // 
            resources.ApplyResources(this.numericUpDownTimeout, "numericUpDownTimeout");
            this.numericUpDownTimeout.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // labelMS
            // 
            resources.ApplyResources(this.labelMS, "labelMS");
            this.labelMS.Name = "labelMS";
            // 
            // groupBoxRestart
            // 
            this.groupBoxRestart.Controls.Add(this.timespanPicker);
            this.groupBoxRestart.Controls.Add(this.timeLabel);
            this.groupBoxRestart.Controls.Add(this.sizeLabel);
            this.groupBoxRestart.Controls.Add(this.numericUpDownServiceRestart);
            this.groupBoxRestart.Controls.Add(this.labelMB2);
            resources.ApplyResources(this.groupBoxRestart, "groupBoxRestart");
            this.groupBoxRestart.Name = "groupBoxRestart";
            this.groupBoxRestart.TabStop = false;
            // 
            // numericUpDownServiceRestart
            // 
            resources.ApplyResources(this.numericUpDownServiceRestart, "numericUpDownServiceRestart");
            this.numericUpDownServiceRestart.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownServiceRestart.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownServiceRestart.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownServiceRestart.Name = "numericUpDownServiceRestart";
            this.numericUpDownServiceRestart.Value = new decimal(new int[] {
            900,
            0,
            0,
            0});
            // 
            // labelMB2
            // 
            resources.ApplyResources(this.labelMB2, "labelMB2");
            this.labelMB2.Name = "labelMB2";
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, "sizeLabel");
            this.sizeLabel.Name = "sizeLabel";
            // 
            // timeLabel
            // 
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.Name = "timeLabel";
            // 
            // timespanPicker
            // 
            resources.ApplyResources(this.timespanPicker, "timespanPicker");
            this.timespanPicker.MaximumTimeSpan = System.TimeSpan.Parse("10675199.02:48:05.4775807");
            this.timespanPicker.MinimumTimeSpan = System.TimeSpan.Parse("-10675199.02:48:05.4775808");
            this.timespanPicker.Name = "timespanPicker";
            this.timespanPicker.TimeSpan = System.TimeSpan.Parse("00:00:00");
            // 
            // AdvancedSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanelSettings);
            this.Name = "AdvancedSettingsControl";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanelSettings.ResumeLayout(false);
            this.groupBoxSOS.ResumeLayout(false);
            this.groupBoxSOS.PerformLayout();
            this.groupBoxMaxWaitTime.ResumeLayout(false);
            this.groupBoxMaxWaitTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
            this.groupBoxRestart.ResumeLayout(false);
            this.groupBoxRestart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServiceRestart)).EndInit();
            this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSettings;
		private System.Windows.Forms.GroupBox groupBoxSOS;
		private System.Windows.Forms.CheckBox checkBoxUseSOS;
		private System.Windows.Forms.GroupBox groupBoxMaxWaitTime;
		private System.Windows.Forms.NumericUpDown numericUpDownTimeout;
		private System.Windows.Forms.Label labelMS;
		private System.Windows.Forms.GroupBox groupBoxRestart;
		private Jam.Forms.UserControls.TimespanPicker timespanPicker;
		private System.Windows.Forms.Label sizeLabel;
		private System.Windows.Forms.NumericUpDown numericUpDownServiceRestart;
		private System.Windows.Forms.Label timeLabel;
		private System.Windows.Forms.Label labelMB2;
	}
}
