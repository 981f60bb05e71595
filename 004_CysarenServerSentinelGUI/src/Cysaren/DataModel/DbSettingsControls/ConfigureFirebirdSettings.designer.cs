namespace Cysaren.DataModel.DbSettingsControls
{
    partial class ConfigureFirebirdSettings
    {
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureFirebirdSettings));
            this.databaseFilePathEdit = new Jam.Shell.PathEdit();
            this.labelFilenameAlias = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.hostLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.hostComputerComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.errorInformationLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.testConnectionButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.databaseFilePathEdit)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComputerComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // databaseFilePathEdit
            // 
            resources.ApplyResources(this.databaseFilePathEdit, "databaseFilePathEdit");
            this.databaseFilePathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("databaseFilePathEdit.Button.Anchor")));
            this.databaseFilePathEdit.Button.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("databaseFilePathEdit.Button.ImeMode")));
            this.databaseFilePathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("databaseFilePathEdit.Button.Location")));
            this.databaseFilePathEdit.Button.Name = "";
            this.databaseFilePathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("databaseFilePathEdit.Button.Size")));
            this.databaseFilePathEdit.Button.TabIndex = ((int)(resources.GetObject("databaseFilePathEdit.Button.TabIndex")));
            this.databaseFilePathEdit.Button.Text = resources.GetString("databaseFilePathEdit.Button.Text");
            this.tableLayoutPanel1.SetColumnSpan(this.databaseFilePathEdit, 3);
            this.databaseFilePathEdit.DefaultExt = null;
            this.databaseFilePathEdit.FileBrowserDialog.CheckFileExists = false;
            this.databaseFilePathEdit.FileFilter = null;
            this.databaseFilePathEdit.FolderBrowserDialog.Description = null;
            this.databaseFilePathEdit.FolderBrowserDialog.FileSystemOnly = false;
            this.databaseFilePathEdit.FolderBrowserDialog.ForceOldDialog = false;
            this.databaseFilePathEdit.FolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            this.databaseFilePathEdit.FolderBrowserDialog.SelectedPath = null;
            this.databaseFilePathEdit.FolderBrowserDialog.ShowNewFolderButton = false;
            this.databaseFilePathEdit.FolderBrowserDialog.Title = null;
            this.databaseFilePathEdit.FolderMode = false;
            this.databaseFilePathEdit.Name = "databaseFilePathEdit";
            this.databaseFilePathEdit.Path = "";
            // 
            // labelFilenameAlias
            // 
            resources.ApplyResources(this.labelFilenameAlias, "labelFilenameAlias");
            this.labelFilenameAlias.Name = "labelFilenameAlias";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.hostLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.databaseFilePathEdit, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.portLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFilenameAlias, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.usernameLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.passwordLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.hostComputerComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.portNumericUpDown, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.usernameTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.passwordTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.errorInformationLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // hostLabel
            // 
            resources.ApplyResources(this.hostLabel, "hostLabel");
            this.hostLabel.Name = "hostLabel";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // usernameLabel
            // 
            resources.ApplyResources(this.usernameLabel, "usernameLabel");
            this.usernameLabel.Name = "usernameLabel";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // hostComputerComboBox
            // 
            resources.ApplyResources(this.hostComputerComboBox, "hostComputerComboBox");
            this.hostComputerComboBox.FormattingEnabled = true;
            this.hostComputerComboBox.LowerCase = false;
            this.hostComputerComboBox.Name = "hostComputerComboBox";
            this.hostComputerComboBox.Sorted = true;
            // 
            // portNumericUpDown
            // 
            resources.ApplyResources(this.portNumericUpDown, "portNumericUpDown");
            this.portNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumericUpDown.Name = "portNumericUpDown";
            // 
            // usernameTextBox
            // 
            resources.ApplyResources(this.usernameTextBox, "usernameTextBox");
            this.tableLayoutPanel1.SetColumnSpan(this.usernameTextBox, 3);
            this.usernameTextBox.Name = "usernameTextBox";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.tableLayoutPanel1.SetColumnSpan(this.passwordTextBox, 3);
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // errorInformationLabel
            // 
            resources.ApplyResources(this.errorInformationLabel, "errorInformationLabel");
            this.tableLayoutPanel1.SetColumnSpan(this.errorInformationLabel, 4);
            this.errorInformationLabel.ForeColor = System.Drawing.Color.Red;
            this.errorInformationLabel.Name = "errorInformationLabel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 4);
            this.panel1.Controls.Add(this.testConnectionButton);
            this.panel1.Name = "panel1";
            // 
            // testConnectionButton
            // 
            resources.ApplyResources(this.testConnectionButton, "testConnectionButton");
            this.testConnectionButton.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.range;
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.UseVisualStyleBackColor = true;
            this.testConnectionButton.Click += new System.EventHandler(this.OnTestConnectionButtonClick);
            // 
            // ConfigureFirebirdSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ConfigureFirebirdSettings";
            ((System.ComponentModel.ISupportInitialize)(this.databaseFilePathEdit)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComputerComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Jam.Shell.PathEdit databaseFilePathEdit;
        private System.Windows.Forms.Label labelFilenameAlias;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label hostLabel;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.Label passwordLabel;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox hostComputerComboBox;
        private System.Windows.Forms.NumericUpDown portNumericUpDown;
        private System.Windows.Forms.TextBox usernameTextBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label errorInformationLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button testConnectionButton;
    }
}
