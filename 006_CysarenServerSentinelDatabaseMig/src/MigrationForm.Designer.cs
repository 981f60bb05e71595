namespace Cysaren.ServerSentinel.DatabaseMigration.Forms
{
    partial class MigrationForm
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
            if ( disposing && components != null )
            {
                components.Dispose();
                if ( _backgroundWorker != null )
                {
                    _backgroundWorker.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationForm));
            this._progressWizardPage = new Jam.Forms.Wizard.WizardPage();
            this._infoWizardPage = new Jam.Forms.Wizard.WizardPage();
            this._infoPage = new Jam.Forms.Wizard.InfoPage();
            this._wizard = new Jam.Forms.Wizard.Wizard();
            this._targetDbConfigWizardPage = new Jam.Forms.Wizard.WizardPage();
            this._targetDatabaseConfig = new Cysaren.ServerSentinel.GUI.UserControls.UserControlDatabaseConfig();
            this._progressPage = new Cysaren.ServerSentinel.DatabaseMigration.Pages.ProgressPage();
            this._wizard.SuspendLayout();
            this._targetDbConfigWizardPage.SuspendLayout();
            this._progressWizardPage.SuspendLayout();
            this._infoWizardPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _progressWizardPage
            // 
            this._progressWizardPage.Controls.Add(this._progressPage);
            resources.ApplyResources(this._progressWizardPage, "progressWizardPage");
            this._progressWizardPage.IsFinishPage = true;
            this._progressWizardPage.Name = "progressWizardPage";
            this._progressWizardPage.ShowFromNext += new System.EventHandler(this.HandleProgressPageShown);
            // 
            // _infoWizardPage
            // 
            this._infoWizardPage.Controls.Add(this._infoPage);
            resources.ApplyResources(this._infoWizardPage, "infoWizardPage");
            this._infoWizardPage.IsFinishPage = false;
            this._infoWizardPage.Name = "infoWizardPage";
            // 
            // _infoPage
            // 
            this._infoPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._infoPage, "infoPage");
            this._infoPage.Image = ((System.Drawing.Image)(resources.GetObject("infoPage.Image")));
            this._infoPage.Name = "infoPage";
            this._infoPage.PageText = "";
            // 
            // _wizard
            // 
            this._wizard.Controls.Add(this._progressWizardPage);
            this._wizard.Controls.Add(this._targetDbConfigWizardPage);
            this._wizard.Controls.Add(this._infoWizardPage);
            resources.ApplyResources(this._wizard, "wizard");
            this._wizard.Name = "wizard";
            this._wizard.Pages.AddRange(new Jam.Forms.Wizard.WizardPage[] {
            this._infoWizardPage,
            this._targetDbConfigWizardPage,
            this._progressWizardPage});
            // 
            // _targetDbConfigWizardPage
            // 
            this._targetDbConfigWizardPage.Controls.Add(this._targetDatabaseConfig);
            resources.ApplyResources(this._targetDbConfigWizardPage, "targetDbConfigWizardPage");
            this._targetDbConfigWizardPage.IsFinishPage = false;
            this._targetDbConfigWizardPage.Name = "targetDbConfigWizardPage";
            this._targetDbConfigWizardPage.CloseFromBack += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.HandleTargetDatabaseConfigBackPageClosing);
            this._targetDbConfigWizardPage.CloseFromNext += new System.EventHandler<Jam.Forms.Wizard.PageEventArgs>(this.HandleTargetDatabaseConfigNextPageClosing);
            this._targetDbConfigWizardPage.ShowFromBack += new System.EventHandler(this.HandleTargetDatabaseConfigPageShown);
            this._targetDbConfigWizardPage.ShowFromNext += new System.EventHandler(this.HandleTargetDatabaseConfigPageShown);
            // 
            // _targetDatabaseConfig
            // 
            resources.ApplyResources(this._targetDatabaseConfig, "targetDatabaseConfig");
            this._targetDatabaseConfig.Name = "targetDatabaseConfig";
            // 
            // _progressPage
            // 
            resources.ApplyResources(this._progressPage, "progressPage");
            this._progressPage.Name = "progressPage";
            resources.ApplyResources(this, "$this");
            // 
            // MigrationForm
            // 
            this.Controls.Add(this._wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MigrationForm";
            this.ShowIcon = false;
            this._wizard.ResumeLayout(false);
            this._targetDbConfigWizardPage.ResumeLayout(false);
            this._progressWizardPage.ResumeLayout(false);
            this._infoWizardPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private Jam.Forms.Wizard.WizardPage _progressWizardPage;
        private Jam.Forms.Wizard.WizardPage _infoWizardPage;
        private Jam.Forms.Wizard.InfoPage _infoPage;
        private Jam.Forms.Wizard.Wizard _wizard;
        private Cysaren.ServerSentinel.GUI.UserControls.UserControlDatabaseConfig _targetDatabaseConfig;
        private Jam.Forms.Wizard.WizardPage _targetDbConfigWizardPage;
        private Cysaren.ServerSentinel.DatabaseMigration.Pages.ProgressPage _progressPage;
    }
}
