/*
 * Lays out the settings panel as three group boxes, one per row of the outer table, and maps the
 * close-behaviour radio buttons to and from a CloseOperation value. LoadSettings and SaveSettings
 * move that value between DefaultCloseOperation and MainWindowModel, so MainWindowModel must be
 * assigned before either runs. The purge combo box is bound to the PurgeOlderThan enum, so its
 * selection casts directly to a day count.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration
{
   partial class UserControlGeneralSettings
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
         // Disposes the designer container only on explicit disposal; during finalization
         // disposing is false, and components stays null when the designer added no components.
         if ( disposing && ( components != null ) )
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlGeneralSettings));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxUserSettings = new System.Windows.Forms.GroupBox();
            this.balloonTipInfoLabel = new System.Windows.Forms.Label();
            this.checkBoxShowBalloonTip = new System.Windows.Forms.CheckBox();
            this.groupBoxMaintenance = new System.Windows.Forms.GroupBox();
            this.comboBoxPurgeOlderThanDays = new Jam.Forms.EnumComboBox();
            this.labelPurgeEntries = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelCloseOperations = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonAsk = new System.Windows.Forms.RadioButton();
            this.radioButtonClose = new System.Windows.Forms.RadioButton();
            this.radioButtonSystemTray = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanelCloseOperations.SuspendLayout();
            this.groupBoxUserSettings.SuspendLayout();
            this.groupBoxMaintenance.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.groupBoxUserSettings, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.groupBoxMaintenance, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // groupBoxUserSettings
            // 
            resources.ApplyResources(this.groupBoxUserSettings, "groupBoxUserSettings");
            this.groupBoxUserSettings.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxUserSettings.Controls.Add(this.balloonTipInfoLabel);
            this.groupBoxUserSettings.Controls.Add(this.checkBoxShowBalloonTip);
            this.groupBoxUserSettings.Name = "groupBoxUserSettings";
            this.groupBoxUserSettings.TabStop = false;
            // 
            // balloonTipInfoLabel
            // 
            resources.ApplyResources(this.balloonTipInfoLabel, "balloonTipInfoLabel");
            this.balloonTipInfoLabel.Name = "balloonTipInfoLabel";
            // 
            // checkBoxShowBalloonTip
            // 
            resources.ApplyResources(this.checkBoxShowBalloonTip, "checkBoxShowBalloonTip");
            this.checkBoxShowBalloonTip.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShowBalloonTip.Name = "checkBoxShowBalloonTip";
            this.checkBoxShowBalloonTip.UseVisualStyleBackColor = false;
            // 
            // groupBoxMaintenance
            // 
            resources.ApplyResources(this.groupBoxMaintenance, "groupBoxMaintenance");
            this.groupBoxMaintenance.Controls.Add(this.comboBoxPurgeOlderThanDays);
            this.groupBoxMaintenance.Controls.Add(this.labelPurgeEntries);
            this.groupBoxMaintenance.Name = "groupBoxMaintenance";
            this.groupBoxMaintenance.TabStop = false;
            // 
            // comboBoxPurgeOlderThanDays
            // 
            resources.ApplyResources(this.comboBoxPurgeOlderThanDays, "comboBoxPurgeOlderThanDays");
            this.comboBoxPurgeOlderThanDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPurgeOlderThanDays.DropDownWidthAutoAdjust = false;
            this.comboBoxPurgeOlderThanDays.EnumType = typeof(PurgeOlderThan);
            this.comboBoxPurgeOlderThanDays.FormattingEnabled = true;
            this.comboBoxPurgeOlderThanDays.Name = "comboBoxPurgeOlderThanDays";
            this.comboBoxPurgeOlderThanDays.SelectedEnumAsText = null;
            // 
            // labelPurgeEntries
            // 
            resources.ApplyResources(this.labelPurgeEntries, "labelPurgeEntries");
            this.labelPurgeEntries.Name = "labelPurgeEntries";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanelCloseOperations);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanelCloseOperations
            // 
            resources.ApplyResources(this.tableLayoutPanelCloseOperations, "tableLayoutPanelCloseOperations");
            this.tableLayoutPanelCloseOperations.Controls.Add(this.radioButtonAsk, 1, 0);
            this.tableLayoutPanelCloseOperations.Controls.Add(this.radioButtonClose, 1, 1);
            this.tableLayoutPanelCloseOperations.Controls.Add(this.radioButtonSystemTray, 1, 2);
            this.tableLayoutPanelCloseOperations.Name = "tableLayoutPanelCloseOperations";
            // 
            // radioButtonAsk
            // 
            resources.ApplyResources(this.radioButtonAsk, "radioButtonAsk");
            this.radioButtonAsk.Name = "radioButtonAsk";
            this.radioButtonAsk.TabStop = true;
            this.radioButtonAsk.UseVisualStyleBackColor = true;
            // 
            // radioButtonClose
            // 
            resources.ApplyResources(this.radioButtonClose, "radioButtonClose");
            this.radioButtonClose.Name = "radioButtonClose";
            this.radioButtonClose.TabStop = true;
            this.radioButtonClose.UseVisualStyleBackColor = true;
            // 
            // radioButtonSystemTray
            // 
            resources.ApplyResources(this.radioButtonSystemTray, "radioButtonSystemTray");
            this.radioButtonSystemTray.Name = "radioButtonSystemTray";
            this.radioButtonSystemTray.TabStop = true;
            this.radioButtonSystemTray.UseVisualStyleBackColor = true;
            // 
            // UserControlGeneralSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "UserControlGeneralSettings";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanelCloseOperations.ResumeLayout(false);
            this.tableLayoutPanelCloseOperations.PerformLayout();
            this.groupBoxUserSettings.ResumeLayout(false);
            this.groupBoxUserSettings.PerformLayout();
            this.groupBoxMaintenance.ResumeLayout(false);
            this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCloseOperations;
        private System.Windows.Forms.GroupBox groupBoxUserSettings;
        private System.Windows.Forms.CheckBox checkBoxShowBalloonTip;
        private System.Windows.Forms.GroupBox groupBoxMaintenance;
        private Jam.Forms.EnumComboBox comboBoxPurgeOlderThanDays;
        private System.Windows.Forms.Label labelPurgeEntries;
        private System.Windows.Forms.RadioButton radioButtonAsk;
        private System.Windows.Forms.RadioButton radioButtonClose;
        private System.Windows.Forms.RadioButton radioButtonSystemTray;
        private System.Windows.Forms.Label balloonTipInfoLabel;

      [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public Cysaren.DevExpressComponents.Behaviors.CloseOperation DefaultCloseOperation
      {
         get
         {
            // The three buttons share one panel, so checking one clears the others and at most one
            // branch matches; Ask is tested first.
            if ( radioButtonAsk.Checked )
            {
               return Cysaren.DevExpressComponents.Behaviors.CloseOperation.Ask;
            }
            else if ( radioButtonClose.Checked )
            {
               return Cysaren.DevExpressComponents.Behaviors.CloseOperation.Close;
            }
            else if ( radioButtonSystemTray.Checked )
            {
               return Cysaren.DevExpressComponents.Behaviors.CloseOperation.Minimize;
            }
            else
            {
               // Reached when no button is checked, so reading this before any value has been set
               // can throw.
               throw new System.InvalidOperationException( "No radio button was selected." );
            }
         }

         set
         {
            // A value outside these three cases checks no button and leaves the previous selection
            // in place.
            switch ( value )
            {
               case Cysaren.DevExpressComponents.Behaviors.CloseOperation.Ask:
                  radioButtonAsk.Checked = true;
                  break;

               // Minimize is shown by the system-tray button, matching the getter's reverse
               // mapping.
               case Cysaren.DevExpressComponents.Behaviors.CloseOperation.Minimize:
                  radioButtonSystemTray.Checked = true;
                  break;

               case Cysaren.DevExpressComponents.Behaviors.CloseOperation.Close:
                  radioButtonClose.Checked = true;
                  break;
            }
         }
      }

      /// <summary>
      /// LoadSettings and SaveSettings read and write its CloseOperation without a null check.
      /// </summary>
      private MainWindowModel _MainWindowModel;
       public MainWindowModel MainWindowModel
       {
           get { return _MainWindowModel; }
           set { _MainWindowModel = value; }
       }
   }
}
