using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.Data;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Notification;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public partial class NtuConditionQuickEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;

        private NtuModelConditions ntuModelConditions1;

        private System.Windows.Forms.ToolStrip toolStripConditionOptions;

        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;

        private System.Windows.Forms.ToolStripButton toolStripButtonAddCondition;

        private System.Windows.Forms.ToolStripButton toolStripButtonAddChangeDetectingCondition;

        private System.Windows.Forms.ToolStripButton toolStripButtonAddCombinedCondition;

        private System.Windows.Forms.Panel panel1;

        private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(NtuConditionQuickEdit));
            
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStripConditionOptions = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddCondition = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChangeDetectingCondition = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddCombinedCondition = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sentinelHelpProvider1 = new Cysaren.DataModel.SentinelHelpProvider();
            this.ntuModelConditions1 = new Cysaren.ServerSentinel.GUI.UserControls.NtuModelConditions();
            this.groupBox1.SuspendLayout();
            this.toolStripConditionOptions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            
            componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.ntuModelConditions1);
            this.sentinelHelpProvider1.SetHelpKeyword(this.groupBox1, "Quickstart_DefiningCondition.html");
            this.sentinelHelpProvider1.SetHelpNavigator(this.groupBox1, System.Windows.Forms.HelpNavigator.Topic);
            this.groupBox1.Name = "groupBox1";
            this.sentinelHelpProvider1.SetShowHelp(this.groupBox1, true);
            this.groupBox1.TabStop = false;
            
            this.toolStripConditionOptions.BackColor = System.Drawing.Color.Transparent;
            this.toolStripConditionOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.sentinelHelpProvider1.SetHelpKeyword(this.toolStripConditionOptions, "Quickstart_DefiningCondition.html");
            this.sentinelHelpProvider1.SetHelpNavigator(this.toolStripConditionOptions, System.Windows.Forms.HelpNavigator.Topic);
            this.toolStripConditionOptions.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripConditionOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonHelp,
            this.toolStripButtonAddCondition,
            this.toolStripButtonAddChangeDetectingCondition,
            this.toolStripButtonAddCombinedCondition});
            componentResourceManager.ApplyResources(this.toolStripConditionOptions, "toolStripConditionOptions");
            this.toolStripConditionOptions.Name = "toolStripConditionOptions";
            this.toolStripConditionOptions.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.sentinelHelpProvider1.SetShowHelp(this.toolStripConditionOptions, true);
            
            this.toolStripButtonHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            componentResourceManager.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
            this.toolStripButtonHelp.ForeColor = System.Drawing.Color.Blue;
            this.toolStripButtonHelp.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.awq;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            
            this.toolStripButtonAddCondition.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.apm;
            componentResourceManager.ApplyResources(this.toolStripButtonAddCondition, "toolStripButtonAddCondition");
            this.toolStripButtonAddCondition.Name = "toolStripButtonAddCondition";
            this.toolStripButtonAddCondition.Click += new System.EventHandler(this.toolStripButtonAddCondition_Click);
            
            this.toolStripButtonAddChangeDetectingCondition.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.apl;
            componentResourceManager.ApplyResources(this.toolStripButtonAddChangeDetectingCondition, "toolStripButtonAddChangeDetectingCondition");
            this.toolStripButtonAddChangeDetectingCondition.Name = "toolStripButtonAddChangeDetectingCondition";
            this.toolStripButtonAddChangeDetectingCondition.Click += new System.EventHandler(this.toolStripButtonAddChangeDetectingCondition_Click);
            
            this.toolStripButtonAddCombinedCondition.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.apk;
            componentResourceManager.ApplyResources(this.toolStripButtonAddCombinedCondition, "toolStripButtonAddCombinedCondition");
            this.toolStripButtonAddCombinedCondition.Name = "toolStripButtonAddCombinedCondition";
            this.toolStripButtonAddCombinedCondition.Click += new System.EventHandler(this.toolStripButtonAddCombinedCondition_Click);
            
            this.panel1.Controls.Add(this.groupBox1);
            componentResourceManager.ApplyResources(this.panel1, "panel1");
            this.sentinelHelpProvider1.SetHelpKeyword(this.panel1, "Quickstart_DefiningCondition.html");
            this.sentinelHelpProvider1.SetHelpNavigator(this.panel1, System.Windows.Forms.HelpNavigator.Topic);
            this.panel1.Name = "panel1";
            this.sentinelHelpProvider1.SetShowHelp(this.panel1, true);
            
            this.sentinelHelpProvider1.HelpNamespace = "..\\..\\Help\\EN\\ServerSentinel.chm";
            
            componentResourceManager.ApplyResources(this.ntuModelConditions1, "ntuModelConditions1");
            this.ntuModelConditions1.ConditionModel = null;
            this.sentinelHelpProvider1.SetHelpKeyword(this.ntuModelConditions1, "Quickstart_DefiningCondition.html");
            this.sentinelHelpProvider1.SetHelpNavigator(this.ntuModelConditions1, System.Windows.Forms.HelpNavigator.Topic);
            this.ntuModelConditions1.Name = "ntuModelConditions1";
            this.sentinelHelpProvider1.SetShowHelp(this.ntuModelConditions1, true);
            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            componentResourceManager.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripConditionOptions);
            this.sentinelHelpProvider1.SetHelpKeyword(this, "Quickstart_DefiningCondition.html");
            this.sentinelHelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "NtuConditionQuickEdit";
            this.sentinelHelpProvider1.SetShowHelp(this, true);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStripConditionOptions.ResumeLayout(false);
            this.toolStripConditionOptions.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
