namespace Cysaren.ServerSentinel.GUI.Configuration
{
	partial class AdvancedEmailSettingsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedEmailSettingsControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxGeneratorHeader = new System.Windows.Forms.CheckBox();
            this.checkBoxNoBackupHeader = new System.Windows.Forms.CheckBox();
            this.checkBoxNoProcessHeader = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBoxGeneratorHeader, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxNoBackupHeader, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxNoProcessHeader, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // checkBoxGeneratorHeader
            // 
            resources.ApplyResources(this.checkBoxGeneratorHeader, "checkBoxGeneratorHeader");
            this.checkBoxGeneratorHeader.Name = "checkBoxGeneratorHeader";
            this.checkBoxGeneratorHeader.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoBackupHeader
            // 
            resources.ApplyResources(this.checkBoxNoBackupHeader, "checkBoxNoBackupHeader");
            this.checkBoxNoBackupHeader.Name = "checkBoxNoBackupHeader";
            this.checkBoxNoBackupHeader.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoProcessHeader
            // 
            resources.ApplyResources(this.checkBoxNoProcessHeader, "checkBoxNoProcessHeader");
            this.checkBoxNoProcessHeader.Name = "checkBoxNoProcessHeader";
            this.checkBoxNoProcessHeader.UseVisualStyleBackColor = true;
            // 
            // AdvancedEmailSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AdvancedEmailOptions";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.CheckBox checkBoxGeneratorHeader;
		private System.Windows.Forms.CheckBox checkBoxNoBackupHeader;
		private System.Windows.Forms.CheckBox checkBoxNoProcessHeader;
	}
}
