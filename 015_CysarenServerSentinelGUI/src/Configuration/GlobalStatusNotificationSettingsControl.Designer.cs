namespace Cysaren.ServerSentinel.GUI.Configuration
{
   partial class GlobalStatusNotificationSettingsControl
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

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalStatusNotificationSettingsControl));
         this.sensorCheckedListBox = new System.Windows.Forms.CheckedListBox();
         this.selectAllButton = new System.Windows.Forms.Button();
         this.selectNoneButton = new System.Windows.Forms.Button();
         this.invertSelectionButton = new System.Windows.Forms.Button();
         this.useSignalLightsCheckBox = new System.Windows.Forms.CheckBox();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.modeEnumComboBox = new Jam.Forms.EnumComboBox();
         this.SuspendLayout();
         // 
         // sensorCheckedListBox
         // 
         resources.ApplyResources(this.sensorCheckedListBox, "sensorCheckedListBox");
         this.sensorCheckedListBox.CheckOnClick = true;
         this.sensorCheckedListBox.FormattingEnabled = true;
         this.sensorCheckedListBox.Name = "sensorCheckedListBox";
         this.sensorCheckedListBox.Sorted = true;
         // 
         // selectAllButton
         // 
         resources.ApplyResources(this.selectAllButton, "selectAllButton");
         this.selectAllButton.Name = "selectAllButton";
         this.selectAllButton.UseVisualStyleBackColor = true;
         this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
         // 
         // selectNoneButton
         // 
         resources.ApplyResources(this.selectNoneButton, "selectNoneButton");
         this.selectNoneButton.Name = "selectNoneButton";
         this.selectNoneButton.UseVisualStyleBackColor = true;
         this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
         // 
         // invertSelectionButton
         // 
         resources.ApplyResources(this.invertSelectionButton, "invertSelectionButton");
         this.invertSelectionButton.Name = "invertSelectionButton";
         this.invertSelectionButton.UseVisualStyleBackColor = true;
         this.invertSelectionButton.Click += new System.EventHandler(this.invertSelectionButton_Click);
         // 
         // useSignalLightsCheckBox
         // 
         resources.ApplyResources(this.useSignalLightsCheckBox, "useSignalLightsCheckBox");
         this.useSignalLightsCheckBox.Name = "useSignalLightsCheckBox";
         this.toolTip.SetToolTip(this.useSignalLightsCheckBox, resources.GetString("useSignalLightsCheckBox.ToolTip"));
         this.useSignalLightsCheckBox.UseVisualStyleBackColor = true;
         this.useSignalLightsCheckBox.CheckedChanged += new System.EventHandler(this.useSignalLightsCheckBox_CheckedChanged);
         // 
         // modeEnumComboBox
         // 
         this.modeEnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         resources.ApplyResources(this.modeEnumComboBox, "modeEnumComboBox");
         this.modeEnumComboBox.EnumType = null;
         this.modeEnumComboBox.FormattingEnabled = true;
         this.modeEnumComboBox.Name = "modeEnumComboBox";
         this.modeEnumComboBox.SelectedEnumAsText = null;
         this.modeEnumComboBox.SelectedIndexChanged += new System.EventHandler(this.LabelModeOfNotificationEnum_SelectedIndexChanged);
         // 
         // GlobalStatusNotificationSettingsControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.modeEnumComboBox);
         this.Controls.Add(this.useSignalLightsCheckBox);
         this.Controls.Add(this.invertSelectionButton);
         this.Controls.Add(this.selectNoneButton);
         this.Controls.Add(this.selectAllButton);
         this.Controls.Add(this.sensorCheckedListBox);
         this.Name = "GlobalStatusNotificationSettingsControl";
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private System.Windows.Forms.CheckedListBox sensorCheckedListBox;
      private System.Windows.Forms.Button selectAllButton;
      private System.Windows.Forms.Button selectNoneButton;
      private System.Windows.Forms.Button invertSelectionButton;
      private System.Windows.Forms.CheckBox useSignalLightsCheckBox;
      private System.Windows.Forms.ToolTip toolTip;
      private Jam.Forms.EnumComboBox modeEnumComboBox;
   }
}
