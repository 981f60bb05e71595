namespace Cysaren.ServerSentinel.InstallationWizard
{
	sealed partial class InstallationWizardForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallationWizardForm));
			this.worker = new System.ComponentModel.BackgroundWorker();
			this.wizard = new Jam.Forms.Wizard.Wizard();
			this.serviceConfigurationWizardPage = new Jam.Forms.Wizard.WizardPage();
			this.serviceConfigurationGroupBox = new System.Windows.Forms.GroupBox();
			this.serviceConfigurationNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.serviceAccountGroupBox = new System.Windows.Forms.GroupBox();
			this.adUserControl1 = new Jam.Forms.ActiveDirectory.ADUserControl();
			this.databaseWizardPage = new Jam.Forms.Wizard.WizardPage();
			this.userControlDatabaseConfig = new Cysaren.ServerSentinel.GUI.UserControls.UserControlDatabaseConfig();
			this.selectionWizardPage = new Jam.Forms.Wizard.WizardPage();
			this.backupConfigurationGroupBox = new System.Windows.Forms.GroupBox();
			this.backupEmbeddedDatabaseCheckBox = new System.Windows.Forms.CheckBox();
			this.backupConfigurationCheckBox = new System.Windows.Forms.CheckBox();
			this.backupDirectoryPathEdit = new Jam.Shell.PathEdit();
			this.backupDirectoryPathLabel = new System.Windows.Forms.Label();
			this.databaseConfigurationGroupBox = new System.Windows.Forms.GroupBox();
			this.databaseDefaultRadioButton = new System.Windows.Forms.RadioButton();
			this.databaseConfigureRadioButton = new System.Windows.Forms.RadioButton();
			this.progressWizardPage = new Jam.Forms.Wizard.WizardPage();
			this.progressStatusLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.remoteClientWcfWizardPage = new Jam.Forms.Wizard.WizardPage();
			this.userControlWcfHostEditor = new Cysaren.ServerSentinel.GUI.Controls.UserControlWcfHostEditor();
			this.wizard.SuspendLayout();
			this.serviceConfigurationWizardPage.SuspendLayout();
			this.serviceConfigurationGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.serviceConfigurationNumericUpDown)).BeginInit();
			this.serviceAccountGroupBox.SuspendLayout();
			this.databaseWizardPage.SuspendLayout();
			this.selectionWizardPage.SuspendLayout();
			this.backupConfigurationGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.backupDirectoryPathEdit)).BeginInit();
			this.databaseConfigurationGroupBox.SuspendLayout();
			this.progressWizardPage.SuspendLayout();
			this.remoteClientWcfWizardPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// worker
			// 
			this.worker.WorkerReportsProgress = true;
			// 
			// wizard
			// 
			this.wizard.CancelEnabled = false;
			this.wizard.Controls.Add(this.serviceConfigurationWizardPage);
			this.wizard.Controls.Add(this.databaseWizardPage);
			this.wizard.Controls.Add(this.selectionWizardPage);
			this.wizard.Controls.Add(this.progressWizardPage);
			this.wizard.Controls.Add(this.remoteClientWcfWizardPage);
			resources.ApplyResources(this.wizard, "wizard");
			this.wizard.Name = "wizard";
			this.wizard.Pages.AddRange(new Jam.Forms.Wizard.WizardPage[] {
            this.selectionWizardPage,
            this.databaseWizardPage,
            this.serviceConfigurationWizardPage,
            this.remoteClientWcfWizardPage,
            this.progressWizardPage});
			// 
			// serviceConfigurationWizardPage
			// 
			this.serviceConfigurationWizardPage.Controls.Add(this.serviceConfigurationGroupBox);
			this.serviceConfigurationWizardPage.Controls.Add(this.serviceAccountGroupBox);
			resources.ApplyResources(this.serviceConfigurationWizardPage, "serviceConfigurationWizardPage");
			this.serviceConfigurationWizardPage.IsFinishPage = false;
			this.serviceConfigurationWizardPage.Name = "serviceConfigurationWizardPage";
			this.serviceConfigurationWizardPage.CloseFromNext += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.serviceConfigurationWizardPage_CloseFromNext);
			this.serviceConfigurationWizardPage.ShowFromBack += new System.EventHandler(this.serviceConfigurationWizardPage_ShowFromBack);
			this.serviceConfigurationWizardPage.ShowFromNext += new System.EventHandler(this.serviceConfigurationWizardPage_ShowFromNext);
			// 
			// serviceConfigurationGroupBox
			// 
			this.serviceConfigurationGroupBox.Controls.Add(this.serviceConfigurationNumericUpDown);
			this.serviceConfigurationGroupBox.Controls.Add(this.label1);
			resources.ApplyResources(this.serviceConfigurationGroupBox, "groupBox2");
			this.serviceConfigurationGroupBox.Name = "groupBox2";
			this.serviceConfigurationGroupBox.TabStop = false;
			// 
			// serviceConfigurationNumericUpDown
			// 
			resources.ApplyResources(this.serviceConfigurationNumericUpDown, "numeric_WcfConfigServicePortNumber");
			this.serviceConfigurationNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.serviceConfigurationNumericUpDown.Name = "numeric_WcfConfigServicePortNumber";
			this.serviceConfigurationNumericUpDown.Value = new decimal(new int[] {
            50200,
            0,
            0,
            0});
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// serviceAccountGroupBox
			// 
			this.serviceAccountGroupBox.Controls.Add(this.adUserControl1);
			resources.ApplyResources(this.serviceAccountGroupBox, "groupBox1");
			this.serviceAccountGroupBox.Name = "groupBox1";
			this.serviceAccountGroupBox.TabStop = false;
			// 
			// adUserControl1
			// 
			this.adUserControl1.AccessibleAD = true;
			this.adUserControl1.ADObject = null;
			resources.ApplyResources(this.adUserControl1, "adUserControl");
			this.adUserControl1.Message = "";
			this.adUserControl1.Name = "adUserControl";
			this.adUserControl1.PasswordWithoutAD = "";
			this.adUserControl1.UsernameWithoutAD = "";
			this.adUserControl1.UserOption = Jam.Forms.ActiveDirectory.ADUserDialogOption.UseLocalSystem;
			// 
			// databaseWizardPage
			// 
			this.databaseWizardPage.Controls.Add(this.userControlDatabaseConfig);
			resources.ApplyResources(this.databaseWizardPage, "databaseWizardPage");
			this.databaseWizardPage.IsFinishPage = false;
			this.databaseWizardPage.Name = "databaseWizardPage";
			this.databaseWizardPage.CloseFromNext += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.databaseWizardPage_CloseFromNext);
			this.databaseWizardPage.ShowFromBack += new System.EventHandler(this.databaseWizardPage_ShowFromBack);
			this.databaseWizardPage.ShowFromNext += new System.EventHandler(this.databaseWizardPage_ShowFromNext);
			// 
			// userControlDatabaseConfig
			// 
			resources.ApplyResources(this.userControlDatabaseConfig, "userControlDatabaseConfig");
			this.userControlDatabaseConfig.Name = "userControlDatabaseConfig";
			// 
			// selectionWizardPage
			// 
			this.selectionWizardPage.Controls.Add(this.backupConfigurationGroupBox);
			this.selectionWizardPage.Controls.Add(this.databaseConfigurationGroupBox);
			resources.ApplyResources(this.selectionWizardPage, "selectionWizardPage");
			this.selectionWizardPage.IsFinishPage = false;
			this.selectionWizardPage.Name = "selectionWizardPage";
			this.selectionWizardPage.CloseFromNext += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.selectionWizardPage_CloseFromNext);
			this.selectionWizardPage.ShowFromBack += new System.EventHandler(this.selectionWizardPage_ShowFromBack);
			this.selectionWizardPage.ShowFromNext += new System.EventHandler(this.selectionWizardPage_ShowFromNext);
			// 
			// backupConfigurationGroupBox
			// 
			resources.ApplyResources(this.backupConfigurationGroupBox, "backupConfigurationGroupBox");
			this.backupConfigurationGroupBox.Controls.Add(this.backupEmbeddedDatabaseCheckBox);
			this.backupConfigurationGroupBox.Controls.Add(this.backupConfigurationCheckBox);
			this.backupConfigurationGroupBox.Controls.Add(this.backupDirectoryPathEdit);
			this.backupConfigurationGroupBox.Controls.Add(this.backupDirectoryPathLabel);
			this.backupConfigurationGroupBox.Name = "backupConfigurationGroupBox";
			this.backupConfigurationGroupBox.TabStop = false;
			// 
			// backupEmbeddedDatabaseCheckBox
			// 
			resources.ApplyResources(this.backupEmbeddedDatabaseCheckBox, "backupEmbeddedDatabaseCheckBox");
			this.backupEmbeddedDatabaseCheckBox.Checked = true;
			this.backupEmbeddedDatabaseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.backupEmbeddedDatabaseCheckBox.Name = "backupEmbeddedDatabaseCheckBox";
			this.backupEmbeddedDatabaseCheckBox.UseVisualStyleBackColor = true;
			// 
			// backupConfigurationCheckBox
			// 
			resources.ApplyResources(this.backupConfigurationCheckBox, "backupConfigurationCheckBox");
			this.backupConfigurationCheckBox.Checked = true;
			this.backupConfigurationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.backupConfigurationCheckBox.Name = "backupConfigurationCheckBox";
			this.backupConfigurationCheckBox.UseVisualStyleBackColor = true;
			// 
			// backupDirectoryPathEdit
			// 
			resources.ApplyResources(this.backupDirectoryPathEdit, "backupDirectoryPathEdit");
			this.backupDirectoryPathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("backupDirectoryPathEdit.Button.Anchor")));
			this.backupDirectoryPathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("backupDirectoryPathEdit.Button.Location")));
			this.backupDirectoryPathEdit.Button.Name = "";
			this.backupDirectoryPathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("backupDirectoryPathEdit.Button.Size")));
			this.backupDirectoryPathEdit.Button.TabIndex = ((int)(resources.GetObject("backupDirectoryPathEdit.Button.TabIndex")));
			this.backupDirectoryPathEdit.Button.Text = resources.GetString("backupDirectoryPathEdit.Button.Text");
			this.backupDirectoryPathEdit.FolderBrowserDialog.Description = null;
			this.backupDirectoryPathEdit.FolderBrowserDialog.FileSystemOnly = false;
			this.backupDirectoryPathEdit.FolderBrowserDialog.ForceOldDialog = false;
			this.backupDirectoryPathEdit.FolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
			this.backupDirectoryPathEdit.FolderBrowserDialog.SelectedPath = null;
			this.backupDirectoryPathEdit.FolderBrowserDialog.ShowNewFolderButton = false;
			this.backupDirectoryPathEdit.FolderBrowserDialog.Title = null;
			this.backupDirectoryPathEdit.FolderMode = true;
			this.backupDirectoryPathEdit.Name = "backupDirectoryPathEdit";
			this.backupDirectoryPathEdit.Path = "";
			// 
			// backupDirectoryPathLabel
			// 
			resources.ApplyResources(this.backupDirectoryPathLabel, "backupDirectoryPathLabel");
			this.backupDirectoryPathLabel.Name = "backupDirectoryPathLabel";
			// 
			// databaseConfigurationGroupBox
			// 
			resources.ApplyResources(this.databaseConfigurationGroupBox, "databaseConfigurationGroupBox");
			this.databaseConfigurationGroupBox.Controls.Add(this.databaseDefaultRadioButton);
			this.databaseConfigurationGroupBox.Controls.Add(this.databaseConfigureRadioButton);
			this.databaseConfigurationGroupBox.Name = "databaseConfigurationGroupBox";
			this.databaseConfigurationGroupBox.TabStop = false;
			// 
			// databaseDefaultRadioButton
			// 
			resources.ApplyResources(this.databaseDefaultRadioButton, "databaseDefaultRadioButton");
			this.databaseDefaultRadioButton.Checked = true;
			this.databaseDefaultRadioButton.Name = "databaseDefaultRadioButton";
			this.databaseDefaultRadioButton.TabStop = true;
			this.databaseDefaultRadioButton.UseVisualStyleBackColor = true;
			// 
			// databaseConfigureRadioButton
			// 
			resources.ApplyResources(this.databaseConfigureRadioButton, "databaseConfigureRadioButton");
			this.databaseConfigureRadioButton.Name = "databaseConfigureRadioButton";
			this.databaseConfigureRadioButton.UseVisualStyleBackColor = true;
			// 
			// progressWizardPage
			// 
			this.progressWizardPage.Controls.Add(this.progressStatusLabel);
			this.progressWizardPage.Controls.Add(this.progressBar);
			resources.ApplyResources(this.progressWizardPage, "progressWizardPage");
			this.progressWizardPage.IsFinishPage = false;
			this.progressWizardPage.Name = "progressWizardPage";
			this.progressWizardPage.ShowFromNext += new System.EventHandler(this.progressWizardPage_ShowFromNext);
			// 
			// progressStatusLabel
			// 
			resources.ApplyResources(this.progressStatusLabel, "progressStatusLabel");
			this.progressStatusLabel.Name = "progressStatusLabel";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Maximum = 8;
			this.progressBar.Name = "progressBar";
			this.progressBar.Step = 1;
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// remoteClientWcfWizardPage
			// 
			this.remoteClientWcfWizardPage.Controls.Add(this.userControlWcfHostEditor);
			resources.ApplyResources(this.remoteClientWcfWizardPage, "remoteClientWcfWizardPage");
			this.remoteClientWcfWizardPage.IsFinishPage = false;
			this.remoteClientWcfWizardPage.Name = "remoteClientWcfWizardPage";
			this.remoteClientWcfWizardPage.CloseFromNext += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.remoteClientWcfWizardPage_CloseFromNext);
			this.remoteClientWcfWizardPage.ShowFromNext += new System.EventHandler(this.remoteClientWcfWizardPage_ShowFromNext);
			// 
			// userControlWcfHostEditor
			// 
			this.userControlWcfHostEditor.DataSource = null;
			resources.ApplyResources(this.userControlWcfHostEditor, "userControlWcfHostEditor");
			this.userControlWcfHostEditor.Name = "userControlWcfHostEditor";
			this.userControlWcfHostEditor.Port = 1;
			// 
			// InstallationWizardForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.wizard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "InstallationWizardForm";
			this.Shown += new System.EventHandler(this.form_Shown);
			this.wizard.ResumeLayout(false);
			this.serviceConfigurationWizardPage.ResumeLayout(false);
			this.serviceConfigurationGroupBox.ResumeLayout(false);
			this.serviceConfigurationGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.serviceConfigurationNumericUpDown)).EndInit();
			this.serviceAccountGroupBox.ResumeLayout(false);
			this.databaseWizardPage.ResumeLayout(false);
			this.selectionWizardPage.ResumeLayout(false);
			this.selectionWizardPage.PerformLayout();
			this.backupConfigurationGroupBox.ResumeLayout(false);
			this.backupConfigurationGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.backupDirectoryPathEdit)).EndInit();
			this.databaseConfigurationGroupBox.ResumeLayout(false);
			this.databaseConfigurationGroupBox.PerformLayout();
			this.progressWizardPage.ResumeLayout(false);
			this.progressWizardPage.PerformLayout();
			this.remoteClientWcfWizardPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		private System.ComponentModel.BackgroundWorker worker;
		private Jam.Forms.Wizard.Wizard wizard;
		private Jam.Forms.ActiveDirectory.ADUserControl adUserControl1;
		private Jam.Forms.Wizard.WizardPage selectionWizardPage;
		private Jam.Forms.Wizard.WizardPage progressWizardPage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar;
		private Jam.Forms.Wizard.WizardPage databaseWizardPage;
		private Cysaren.ServerSentinel.GUI.UserControls.UserControlDatabaseConfig userControlDatabaseConfig;
		private Jam.Forms.Wizard.WizardPage remoteClientWcfWizardPage;
		private System.Windows.Forms.RadioButton databaseDefaultRadioButton;
		private System.Windows.Forms.RadioButton databaseConfigureRadioButton;
		private System.Windows.Forms.CheckBox backupConfigurationCheckBox;
		private System.Windows.Forms.CheckBox backupEmbeddedDatabaseCheckBox;
		private Jam.Shell.PathEdit backupDirectoryPathEdit;
		private System.Windows.Forms.GroupBox backupConfigurationGroupBox;
		private System.Windows.Forms.Label backupDirectoryPathLabel;
		private System.Windows.Forms.GroupBox databaseConfigurationGroupBox;
		private System.Windows.Forms.Label progressStatusLabel;
		private System.Windows.Forms.NumericUpDown serviceConfigurationNumericUpDown;
		private Jam.Forms.Wizard.WizardPage serviceConfigurationWizardPage;
		private System.Windows.Forms.GroupBox serviceAccountGroupBox;
		private System.Windows.Forms.GroupBox serviceConfigurationGroupBox;
		private GUI.Controls.UserControlWcfHostEditor userControlWcfHostEditor;
	}
}
