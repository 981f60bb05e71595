using Cysaren.ServerSentinel.GUI.Properties;
namespace Cysaren.ServerSentinel.GUI
{
	partial class UserControlConditionOptions
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UserControlConditionOptions ) );
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelDescription
			// 
			resources.ApplyResources( this.labelDescription, "labelDescription" );
			this.labelDescription.Name = "labelDescription";
			// 
			// labelName
			// 
			resources.ApplyResources( this.labelName, "labelName" );
			this.labelName.Name = "labelName";
			// 
			// textBoxName
			// 
			resources.ApplyResources( this.textBoxName, "textBoxName" );
			this.textBoxName.Name = "textBoxName";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Name = "textBoxDescription";
			resources.ApplyResources( this.textBoxDescription, "textBoxDescription" );
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.Controls.Add( this.labelName, 0, 0 );
			this.tableLayoutPanel.Controls.Add( this.textBoxName, 0, 1 );
			this.tableLayoutPanel.Controls.Add( this.labelDescription, 0, 2 );
			this.tableLayoutPanel.Controls.Add( this.textBoxDescription, 0, 3 );
			resources.ApplyResources( this.tableLayoutPanel, "tableLayoutPanel" );
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// UserControlConditionOptions
			// 
			this.Controls.Add( this.tableLayoutPanel );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources( this, "$this" );
			this.Name = "UserControlConditionOptions";
			this.MinimumSize = new System.Drawing.Size(280, 120);
			this.tableLayoutPanel.ResumeLayout( false );
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
	}
}
