namespace Cysaren.DataModel.SensorControls
{
	partial class EditSensorDirectory
    {
		#region Windows Form Designer generated code
		/// <summary>
		/// Initializes the component
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDirectory));

			this.pathGroupBox = new System.Windows.Forms.GroupBox();
			this.pathEdit = new Jam.Shell.PathEdit();
			this.credentialGroupBox = new System.Windows.Forms.GroupBox();
			this.credentialUserControl = new Cysaren.ServerSentinel.Components.CredentialUserControl();
			this.extendedPanel = new Jam.Forms.ExtendedPanel();
			this.pathGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pathEdit)).BeginInit();
			this.extendedPanel.SuspendLayout();
			this.credentialGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// pathGroupBox
			// 
			resources.ApplyResources(this.pathGroupBox, "ajd");
			this.pathGroupBox.Controls.Add(this.pathEdit);
			this.pathGroupBox.Name = "ajd";
			this.pathGroupBox.TabStop = false;
			// 
			// pathEdit
			// 
			resources.ApplyResources(this.pathEdit, "ajb");
			this.pathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ajb.Button.Anchor")));
			this.pathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("ajb.Button.Location")));
			this.pathEdit.Button.Name = "";
			this.pathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("ajb.Button.Size")));
			this.pathEdit.Button.TabIndex = ((int)(resources.GetObject("ajb.Button.TabIndex")));
			this.pathEdit.Button.Text = resources.GetString("ajb.Button.Text");
			this.pathEdit.DefaultExt = null;
			this.pathEdit.FileFilter = null;
			this.pathEdit.FolderBrowserDialog.Description = null;
			this.pathEdit.FolderBrowserDialog.FileSystemOnly = false;
			this.pathEdit.FolderBrowserDialog.ForceOldDialog = false;
			this.pathEdit.FolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
			this.pathEdit.FolderBrowserDialog.SelectedPath = null;
			this.pathEdit.FolderBrowserDialog.ShowNewFolderButton = false;
			this.pathEdit.FolderBrowserDialog.Title = null;
			this.pathEdit.FolderMode = true;
			this.pathEdit.Name = "ajb";
			this.pathEdit.Path = "";
			this.pathEdit.Change += new System.EventHandler(OnUserChangeThroughUIControl);
			// 
			// extendedPanel
			// 
			this.extendedPanel.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanel.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanel.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanel.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanel, "ajc");
			this.extendedPanel.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanel.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Curved;
			this.extendedPanel.Controls.Add(this.pathGroupBox);
			this.extendedPanel.Controls.Add(this.credentialGroupBox);
			this.extendedPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanel.GraphicPath = graphicsPath1;
			this.extendedPanel.CornerSquare = 15;
			this.extendedPanel.Name = "ajc";
			this.extendedPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanel.RegionPath = graphicsPath2;
			// 
			// credentialGroupBox
			// 
			resources.ApplyResources(this.credentialGroupBox, "aje");
			this.credentialGroupBox.Controls.Add(this.credentialUserControl);
			this.credentialGroupBox.Name = "aje";
			this.credentialGroupBox.TabStop = false;
			// 
			// credentialUserControl
			// 
			resources.ApplyResources(this.credentialUserControl, "ajf");
			this.credentialUserControl.Name = "ajf";
			this.credentialUserControl.SelectedCredentialChanged += new System.EventHandler(OnUserChangeThroughUIControl);
			// 
			// EditSensorDirectory
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanel);
			this.Name = "EditSensorFile";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.extendedPanel, 0);
			this.pathGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pathEdit)).EndInit();
			this.extendedPanel.ResumeLayout(false);
			this.credentialGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox pathGroupBox;
		private System.Windows.Forms.GroupBox credentialGroupBox;
		private Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;
		private Jam.Forms.ExtendedPanel extendedPanel;
		private Jam.Shell.PathEdit pathEdit;
    }
}
