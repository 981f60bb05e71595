namespace Cysaren.DataModel.SensorControls
{
    public class EditSensorFile : Cysaren.DataModel.Editors.EditExtendedSensor
    {
        private System.Windows.Forms.Control[] sentinelControls;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Jam.Forms.ExtendedPanel extendedPanel;
        private System.Windows.Forms.GroupBox scanFolderGroupBox;
        private Jam.Shell.PathEdit scanFolderPathEdit;
        private System.Windows.Forms.CheckBox calcChecksumsCheckBox;
        private System.Windows.Forms.CheckBox persistContentCheckBox;
        private System.Windows.Forms.GroupBox credentialsGroupBox;
        private Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;

        public EditSensorFile()
        {
            InitializeComponent();
        }

        #region SentinelControls
        public override System.Windows.Forms.Control[] SentinelControls
        {
            get
            {
                if(sentinelControls == null)
                {
                    sentinelControls = new System.Windows.Forms.Control[base.SentinelControls.Length + 1];
                    System.Array.Copy(base.SentinelControls, sentinelControls, base.SentinelControls.Length);
                    sentinelControls[sentinelControls.Length - 1] = this.extendedPanel;
                }

                return sentinelControls;
            }
        }


        #endregion

        #region Sensor synchronization
        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            Cysaren.ServerSentinel.Sensors.FileSensor sensObj = SentinelObject as Cysaren.ServerSentinel.Sensors.FileSensor;

            if(sensObj == null) return;

            this.SuppressUiChangeEvents = true;

            scanFolderPathEdit.TextBox.Text = sensObj.ScanPath;

            this.credentialUserControl.Enabled = scanFolderPathEdit.TextBox.Text.StartsWith(@"\\", System.StringComparison.Ordinal);
            this.persistContentCheckBox.Checked = sensObj.PersistContent;
            this.calcChecksumsCheckBox.Checked = sensObj.IsChecksumCalculationEnabled;
            this.credentialUserControl.SelectedCredential = sensObj.Credential;

            this.SuppressUiChangeEvents = false;
        }

        private void ScanPathEditBox_KeyDown(object pSender, System.Windows.Forms.KeyEventArgs pArgs)
        {
            if(pArgs.KeyCode == System.Windows.Forms.Keys.Return)
            {
                OnUserChangeThroughUI(pSender);
            }
        }

        #region UserSelfGeneratedEvents
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            Cysaren.ServerSentinel.Sensors.FileSensor sensObj = SentinelObject as Cysaren.ServerSentinel.Sensors.FileSensor;

            if(this.SuppressUiChangeEvents || sensObj == null) return;

            if(pSender == scanFolderPathEdit)
            {
                sensObj.ScanPath = scanFolderPathEdit.TextBox.Text;

                if(scanFolderPathEdit.TextBox.Text.StartsWith(@"\\", System.StringComparison.Ordinal))
                {
                    this.credentialUserControl.Enabled = true;

                    sensObj.Credential = this.credentialUserControl.SelectedCredential;
                }
                else
                {
                    this.credentialUserControl.Enabled = false;

                    sensObj.Credential = null;
                }

                return;
            }

            if(pSender == this.calcChecksumsCheckBox)
            {
                sensObj.IsChecksumCalculationEnabled = this.calcChecksumsCheckBox.Checked;
                return;
            }

            if(pSender == this.persistContentCheckBox)
            {
                sensObj.PersistContent = this.persistContentCheckBox.Checked;
                return;
            }

            if(pSender == this.credentialUserControl)
            {
                sensObj.Credential = this.credentialUserControl.SelectedCredential;
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorFile));
            this.extendedPanel = new Jam.Forms.ExtendedPanel();
            this.calcChecksumsCheckBox = new System.Windows.Forms.CheckBox();
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.credentialUserControl = new Cysaren.ServerSentinel.Components.CredentialUserControl();
            this.persistContentCheckBox = new System.Windows.Forms.CheckBox();
            this.scanFolderGroupBox = new System.Windows.Forms.GroupBox();
            this.scanFolderPathEdit = new Jam.Shell.PathEdit();
            ((System.ComponentModel.ISupportInitialize)(this.scanFolderPathEdit)).BeginInit();
            this.extendedPanel.SuspendLayout();
            this.credentialsGroupBox.SuspendLayout();
            this.scanFolderGroupBox.SuspendLayout();
            this.SuspendLayout();

            #region ExtendedPanel

            this.extendedPanel.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Rounded;
            resources.ApplyResources(this.extendedPanel, "extendedPanel");
            this.extendedPanel.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanel.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanel.CaptionFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanel.CaptionSize = 20;
            this.extendedPanel.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanel.Controls.Add(this.calcChecksumsCheckBox);
            this.extendedPanel.Controls.Add(this.credentialsGroupBox);
            this.extendedPanel.Controls.Add(this.persistContentCheckBox);
            this.extendedPanel.Controls.Add(this.scanFolderGroupBox);
            this.extendedPanel.CornerSquare = 13;
            this.extendedPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanel.GraphicPath = graphicsPath1;
            this.extendedPanel.Name = "extendedPanel";
            this.extendedPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanel.RegionPath = graphicsPath2;

            #endregion

            #region CalcChecksumsCheckBox

            resources.ApplyResources(this.calcChecksumsCheckBox, "calcChecksumsCheckBox");
            this.calcChecksumsCheckBox.Name = "calcChecksumsCheckBox";
            this.calcChecksumsCheckBox.UseVisualStyleBackColor = true;
            this.calcChecksumsCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);

            #endregion

            #region CredentialsGroupBox

            this.credentialsGroupBox.Controls.Add(this.credentialUserControl);
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.TabStop = false;
            resources.ApplyResources(this.credentialUserControl, "credentialUserControl");
            this.credentialUserControl.Name = "credentialUserControl";
            this.credentialUserControl.SelectedCredentialChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            resources.ApplyResources(this.credentialsGroupBox, "credentialsGroupBox");

            #endregion

            #region PersistContentCheckBox

            resources.ApplyResources(this.persistContentCheckBox, "persistContentCheckBox");
            this.persistContentCheckBox.Name = "persistContentCheckBox";
            this.persistContentCheckBox.UseVisualStyleBackColor = true;
            this.persistContentCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);

            #endregion

            #region ScanFolderGroupBox

            this.scanFolderGroupBox.Controls.Add(this.scanFolderPathEdit);
            this.scanFolderGroupBox.Name = "scanFolderGroupBox";
            this.scanFolderGroupBox.TabStop = false;
            resources.ApplyResources(this.scanFolderPathEdit, "scanFolderPathEdit");
            this.scanFolderPathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scanFolderPathEdit.Button.Anchor")));
            this.scanFolderPathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("scanFolderPathEdit.Button.Location")));
            this.scanFolderPathEdit.Button.Name = "";
            this.scanFolderPathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("scanFolderPathEdit.Button.Size")));
            this.scanFolderPathEdit.Button.TabIndex = ((int)(resources.GetObject("scanFolderPathEdit.Button.TabIndex")));
            this.scanFolderPathEdit.Button.Text = resources.GetString("scanFolderPathEdit.Button.Text");
            this.scanFolderPathEdit.DefaultExt = null;
            this.scanFolderPathEdit.FileFilter = null;
            this.scanFolderPathEdit.FolderBrowserDialog.Description = null;
            this.scanFolderPathEdit.FolderBrowserDialog.FileSystemOnly = false;
            this.scanFolderPathEdit.FolderBrowserDialog.ForceOldDialog = false;
            this.scanFolderPathEdit.FolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            this.scanFolderPathEdit.FolderBrowserDialog.SelectedPath = null;
            this.scanFolderPathEdit.FolderBrowserDialog.ShowNewFolderButton = false;
            this.scanFolderPathEdit.FolderBrowserDialog.Title = null;
            this.scanFolderPathEdit.FolderMode = false;
            this.scanFolderPathEdit.Name = "scanFolderPathEdit";
            this.scanFolderPathEdit.Path = "";
            this.scanFolderPathEdit.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
            resources.ApplyResources(this.scanFolderGroupBox, "scanFolderGroupBox");
            ((System.ComponentModel.ISupportInitialize)(this.scanFolderPathEdit)).EndInit();

            #endregion

            #region EditSensorFile

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanel);
            this.Name = "EditSensorFile";
            this.Controls.SetChildIndex(this.extendedPanel, 0);
            this.extendedPanel.ResumeLayout(false);
            this.extendedPanel.PerformLayout();
            this.credentialsGroupBox.ResumeLayout(false);
            this.scanFolderGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

            #endregion
        }
        #endregion
        #endregion
    }
}
