using System;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI
{
	partial class UserControlConditionEdit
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
			if(disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlConditionEdit));
			this.radioButtonWarnAlways = new System.Windows.Forms.RadioButton();
			this.radioButtonWarnOnce = new System.Windows.Forms.RadioButton();
			this.radioButtonWarnOnceAfter = new System.Windows.Forms.RadioButton();
			this.groupBoxEvaluationOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonOnceFailure = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panelOnceFailure = new System.Windows.Forms.Panel();
			this.panelOnce = new System.Windows.Forms.Panel();
			this.panelAlways = new System.Windows.Forms.Panel();
			this.panelWarnOnceAfter = new System.Windows.Forms.Panel();
			this.panelLegend = new System.Windows.Forms.Panel();
			this.labelPerformAction = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.labelConditionFalse = new System.Windows.Forms.Label();
			this.labelLegend = new System.Windows.Forms.Label();
			this.labelConditionTrue = new System.Windows.Forms.Label();
			this.tableLayoutPanelMultiple = new System.Windows.Forms.TableLayoutPanel();
			this.labelXeq1 = new System.Windows.Forms.Label();
			this.panelNumericUpDown = new System.Windows.Forms.Panel();
			this.numericUpDownWarnOnceAfter = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel.SuspendLayout();
			this.panelLegend.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.tableLayoutPanelMultiple.SuspendLayout();
			this.panelNumericUpDown.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWarnOnceAfter)).BeginInit();
			this.SuspendLayout();
			// 
			// radioButtonWarnAlways
			// 
			resources.ApplyResources(this.radioButtonWarnAlways, "radioButtonWarnAlways");
			this.radioButtonWarnAlways.Checked = true;
			this.tableLayoutPanel.SetColumnSpan(this.radioButtonWarnAlways, 2);
			this.radioButtonWarnAlways.Name = "radioButtonWarnAlways";
			this.radioButtonWarnAlways.TabStop = true;
			this.radioButtonWarnAlways.UseVisualStyleBackColor = true;
			this.radioButtonWarnAlways.CheckedChanged += new System.EventHandler(this.ConditionAlwaysChanged);
			// 
			// radioButtonWarnOnce
			// 
			resources.ApplyResources(this.radioButtonWarnOnce, "radioButtonWarnOnce");
			this.tableLayoutPanel.SetColumnSpan(this.radioButtonWarnOnce, 2);
			this.radioButtonWarnOnce.Name = "radioButtonWarnOnce";
			this.radioButtonWarnOnce.UseVisualStyleBackColor = true;
			this.radioButtonWarnOnce.CheckedChanged += new System.EventHandler(this.ConditionConsecutiveChanged);
			// 
			// radioButtonWarnOnceAfter
			// 
			resources.ApplyResources(this.radioButtonWarnOnceAfter, "radioButtonWarnOnceAfter");
			this.tableLayoutPanel.SetColumnSpan(this.radioButtonWarnOnceAfter, 2);
			this.radioButtonWarnOnceAfter.Name = "radioButtonWarnOnceAfter";
			this.radioButtonWarnOnceAfter.UseVisualStyleBackColor = true;
			this.radioButtonWarnOnceAfter.CheckedChanged += new System.EventHandler(this.ConditonConsecutiveTimesChanged);
			// 
			// groupBoxEvaluationOptions
			// 
			resources.ApplyResources(this.groupBoxEvaluationOptions, "groupBoxEvaluationOptions");
			this.groupBoxEvaluationOptions.Name = "groupBoxEvaluationOptions";
			this.groupBoxEvaluationOptions.TabStop = false;
			// 
			// radioButtonOnceFailure
			// 
			resources.ApplyResources(this.radioButtonOnceFailure, "radioButtonOnceFailure");
			this.tableLayoutPanel.SetColumnSpan(this.radioButtonOnceFailure, 2);
			this.radioButtonOnceFailure.Name = "radioButtonOnceFailure";
			this.radioButtonOnceFailure.UseVisualStyleBackColor = true;
			this.radioButtonOnceFailure.CheckedChanged += new System.EventHandler(this.ConditionOnceFailureChanged);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.panelOnceFailure, 1, 8);
			this.tableLayoutPanel.Controls.Add(this.radioButtonWarnAlways, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.panelOnce, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.radioButtonWarnOnce, 0, 2);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.Controls.Add(this.panelAlways, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.panelWarnOnceAfter, 1, 5);
			this.tableLayoutPanel.Controls.Add(this.radioButtonOnceFailure, 0, 7);
			this.tableLayoutPanel.Controls.Add(this.panelLegend, 0, 9);
			this.tableLayoutPanel.Controls.Add(this.radioButtonWarnOnceAfter, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelMultiple, 1, 6);
			// 
			// panelOnceFailure
			// 
			this.panelOnceFailure.BackgroundImage = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ConditionOnceFailure;
			resources.ApplyResources(this.panelOnceFailure, "panelOnceFailure");
			this.panelOnceFailure.Name = "panelOnceFailure";
			// 
			// panelOnce
			// 
			this.panelOnce.BackgroundImage = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ConditionOnce;
			resources.ApplyResources(this.panelOnce, "panelOnce");
			this.panelOnce.Name = "panelOnce";
			// 
			// panelAlways
			// 
			this.panelAlways.BackgroundImage = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ConditionAlways;
			resources.ApplyResources(this.panelAlways, "panelAlways");
			this.panelAlways.Name = "panelAlways";
			// 
			// panelWarnOnceAfter
			// 
			this.panelWarnOnceAfter.BackgroundImage = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ConditionOnceAfter;
			resources.ApplyResources(this.panelWarnOnceAfter, "panelWarnOnceAfter");
			this.panelWarnOnceAfter.Name = "panelWarnOnceAfter";
			// 
			// panelLegend
			// 
			resources.ApplyResources(this.panelLegend, "panelLegend");
			this.tableLayoutPanel.SetColumnSpan(this.panelLegend, 2);
			this.panelLegend.Controls.Add(this.labelPerformAction);
			this.panelLegend.Controls.Add(this.pictureBox1);
			this.panelLegend.Controls.Add(this.pictureBox2);
			this.panelLegend.Controls.Add(this.pictureBox3);
			this.panelLegend.Controls.Add(this.labelConditionFalse);
			this.panelLegend.Controls.Add(this.labelLegend);
			this.panelLegend.Controls.Add(this.labelConditionTrue);
			this.panelLegend.Name = "panelLegend";
			// 
			// labelPerformAction
			// 
			resources.ApplyResources(this.labelPerformAction, "labelPerformAction");
			this.labelPerformAction.Name = "labelPerformAction";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.LegendPerformAction;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.LegendConditionFalse;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.LegendConditionTrue;
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// labelConditionFalse
			// 
			resources.ApplyResources(this.labelConditionFalse, "labelConditionFalse");
			this.labelConditionFalse.Name = "labelConditionFalse";
			// 
			// labelLegend
			// 
			resources.ApplyResources(this.labelLegend, "labelLegend");
			this.labelLegend.Name = "labelLegend";
			// 
			// labelConditionTrue
			// 
			resources.ApplyResources(this.labelConditionTrue, "labelConditionTrue");
			this.labelConditionTrue.Name = "labelConditionTrue";
			// 
			// tableLayoutPanelMultiple
			// 
			resources.ApplyResources(this.tableLayoutPanelMultiple, "tableLayoutPanelMultiple");
			this.tableLayoutPanelMultiple.Controls.Add(this.labelXeq1, 0, 0);
			this.tableLayoutPanelMultiple.Controls.Add(this.panelNumericUpDown, 1, 0);
			this.tableLayoutPanelMultiple.Name = "tableLayoutPanelMultiple";
			// 
			// labelXeq1
			// 
			resources.ApplyResources(this.labelXeq1, "labelXeq1");
			this.labelXeq1.Name = "labelXeq1";
			// 
			// panelNumericUpDown
			// 
			this.panelNumericUpDown.Controls.Add(this.numericUpDownWarnOnceAfter);
			resources.ApplyResources(this.panelNumericUpDown, "panelNumericUpDown");
			this.panelNumericUpDown.Name = "panelNumericUpDown";
			// 
			// numericUpDownWarnOnceAfter
			// 
			resources.ApplyResources(this.numericUpDownWarnOnceAfter, "numericUpDownWarnOnceAfter");
			this.numericUpDownWarnOnceAfter.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDownWarnOnceAfter.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownWarnOnceAfter.Name = "numericUpDownWarnOnceAfter";
			this.numericUpDownWarnOnceAfter.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericUpDownWarnOnceAfter.ValueChanged += new System.EventHandler(this.NumericUpDownChanged);
			// 
			// UserControlConditionEdit
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.tableLayoutPanel);
			resources.ApplyResources(this, "$this");
			this.Name = "UserControlConditionEdit";
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.panelLegend.ResumeLayout(false);
			this.panelLegend.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.tableLayoutPanelMultiple.ResumeLayout(false);
			this.tableLayoutPanelMultiple.PerformLayout();
			this.panelNumericUpDown.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWarnOnceAfter)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.RadioButton radioButtonWarnAlways;
		private System.Windows.Forms.RadioButton radioButtonWarnOnce;
		private System.Windows.Forms.RadioButton radioButtonWarnOnceAfter;
		private System.Windows.Forms.GroupBox groupBoxEvaluationOptions;
		private System.Windows.Forms.RadioButton radioButtonOnceFailure;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMultiple;
		private System.Windows.Forms.Label labelXeq1;
		private System.Windows.Forms.NumericUpDown numericUpDownWarnOnceAfter;
		private System.Windows.Forms.Panel panelLegend;
		private System.Windows.Forms.Label labelPerformAction;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label labelConditionFalse;
		private System.Windows.Forms.Label labelLegend;
		private System.Windows.Forms.Label labelConditionTrue;
		private System.Windows.Forms.Panel panelNumericUpDown;
		private System.Windows.Forms.Panel panelOnceFailure;
		private System.Windows.Forms.Panel panelOnce;
		private System.Windows.Forms.Panel panelAlways;
		private System.Windows.Forms.Panel panelWarnOnceAfter;
	}
}
