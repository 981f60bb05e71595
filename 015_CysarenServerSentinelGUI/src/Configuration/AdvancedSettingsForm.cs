/*
 * Shows one modal dialog of settings tabs that is built once and reused. Each tab page holds one
 * settings control. When the form is shown, every direct child of each page that implements
 * IConfigureSettings loads its values. OK has each such control write back into the shared
 * Settings objects, then saves Settings.Gui and closes. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Cysaren.ServerSentinel.Configuration;


namespace Cysaren.ServerSentinel.GUI.Configuration
{   
    public class AdvancedSettingsForm : Form
    {
        /// <summary>
        /// Created on the first ShowSettings call and kept for later calls, so the form and its
        /// controls are reused rather than rebuilt.
        /// </summary>
        private static AdvancedSettingsForm mInstance = null;
        /// <summary>
        /// Set while the dialog is open, so a nested ShowSettings call returns at once instead of
        /// showing the same instance again. The finally clears it even if ShowDialog throws.
        /// </summary>
        private static Boolean mIsExecuting = false;

        private IContainer components = null;
        private Button buttonOK;
        private Button buttonCancel;
        private TabPage tabPageEMail;
        private AdvancedEmailSettingsControl advancedEmailOptions;
        private TabPage tabPageVersion;
        private LoadAssemblyUserControl loadAssemblyUserControl1;
        private TabPage tabPageRefresh;
        private RefreshSettingsControl refreshSettingsUserControl1;
        private TabPage tabPageLogging;
        private LogSettingsControl loggingSettingsUserControl1;
        private TabPage tabPageSettings;
        private AdvancedSettingsControl advancedSettingsUserControl1;
        private TabControl tabControlRefresh;

        public static void ShowSettings(IWin32Window pOwner)
        {
            if (mIsExecuting) return;

            try
            {
                if (mInstance == null) mInstance = new AdvancedSettingsForm();
                mIsExecuting = true;

                mInstance.ShowDialog(pOwner);
            }
            finally
            {
                mIsExecuting = false;
            }
        }

        #region Constructor/Destructor
        public AdvancedSettingsForm()
        {
            this.InitializeComponent();

            // Branded builds drop the version tab before any load or save runs. The control on
            // that tab is then never loaded or saved.
            if (ApplicationSettings.IsBrandingVersion)
            {
                if (   this.tabControlRefresh.TabPages.Contains(this.tabPageVersion)) this.tabControlRefresh.TabPages.Remove(this.tabPageVersion);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        /// <summary>
        /// Only direct children of each tab page are checked, so a settings control nested inside
        /// another container would be skipped.
        /// </summary>
        private void Control_LoadSettings()
        {
            foreach (TabPage lControl in this.tabControlRefresh.TabPages)
            {
                foreach (Control lControl1 in lControl.Controls)
                {
                    IConfigureSettings lSet = lControl1 as IConfigureSettings;
                    if (lSet != null) lSet.LoadSettings();
                }
            }
        }

        /// <summary>
        /// Every page control first writes into the shared Settings objects; only Settings.Gui is
        /// saved afterwards.
        /// </summary>
        private void Control_SaveSettings()
        {
            foreach (TabPage lControl in this.tabControlRefresh.TabPages)
            {
                foreach (Control lControl1 in lControl.Controls)
                {
                    IConfigureSettings lSet = lControl1 as IConfigureSettings;
                    if (lSet != null) lSet.SaveSettings();
                }
            }
            Settings.Gui.Save();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Control_SaveSettings();
            this.Close();
        }

        /// <summary>
        /// Closes without calling any SaveSettings, so Settings keeps its earlier values.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loading here runs after the constructor has removed any branded tab. The boxes then show
        /// stored values instead of the designer defaults.
        /// </summary>
        private void AdvancedSettingsForm_Shown(object sender, EventArgs e)
        {
            this.Control_LoadSettings();
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedSettingsForm));
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.tabPageEMail = new TabPage();
            this.advancedEmailOptions = new AdvancedEmailSettingsControl();
            this.tabPageVersion = new TabPage();
            this.loadAssemblyUserControl1 = new LoadAssemblyUserControl();
            this.tabPageRefresh = new TabPage();
            this.refreshSettingsUserControl1 = new RefreshSettingsControl();
            this.tabPageLogging = new TabPage();
            this.loggingSettingsUserControl1 = new LogSettingsControl();
            this.tabPageSettings = new TabPage();
            this.advancedSettingsUserControl1 = new AdvancedSettingsControl();
            this.tabControlRefresh = new TabControl();
            this.tabPageEMail.SuspendLayout();
            this.tabPageVersion.SuspendLayout();
            this.tabPageRefresh.SuspendLayout();
            this.tabPageLogging.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabControlRefresh.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // tabPageEMail
            // 
            this.tabPageEMail.Controls.Add(this.advancedEmailOptions);
            resources.ApplyResources(this.tabPageEMail, "tabPageEMail");
            this.tabPageEMail.Name = "tabPageEMail";
            this.tabPageEMail.UseVisualStyleBackColor = true;
            // 
            // advancedEmailOptions
            // 
            resources.ApplyResources(this.advancedEmailOptions, "advancedEmailOptions");
            this.advancedEmailOptions.Name = "advancedEmailOptions";
            // 
            // tabPageVersion
            // 
            this.tabPageVersion.Controls.Add(this.loadAssemblyUserControl1);
            resources.ApplyResources(this.tabPageVersion, "tabPageVersion");
            this.tabPageVersion.Name = "tabPageVersion";
            this.tabPageVersion.UseVisualStyleBackColor = true;
            // 
            // loadAssemblyUserControl1
            // 
            resources.ApplyResources(this.loadAssemblyUserControl1, "loadAssemblyUserControl1");
            this.loadAssemblyUserControl1.Name = "loadAssemblyUserControl1";
            // 
            // tabPageRefresh
            // 
            this.tabPageRefresh.Controls.Add(this.refreshSettingsUserControl1);
            resources.ApplyResources(this.tabPageRefresh, "tabPageRefresh");
            this.tabPageRefresh.Name = "tabPageRefresh";
            this.tabPageRefresh.UseVisualStyleBackColor = true;
            // 
            // refreshSettingsUserControl1
            // 
            resources.ApplyResources(this.refreshSettingsUserControl1, "refreshSettingsUserControl1");
            this.refreshSettingsUserControl1.Name = "refreshSettingsUserControl1";
            // 
            // tabPageLogging
            // 
            this.tabPageLogging.Controls.Add(this.loggingSettingsUserControl1);
            resources.ApplyResources(this.tabPageLogging, "tabPageLogging");
            this.tabPageLogging.Name = "tabPageLogging";
            this.tabPageLogging.UseVisualStyleBackColor = true;
            // 
            // loggingSettingsUserControl1
            // 
            resources.ApplyResources(this.loggingSettingsUserControl1, "loggingSettingsUserControl1");
            this.loggingSettingsUserControl1.Name = "loggingSettingsUserControl1";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.advancedSettingsUserControl1);
            resources.ApplyResources(this.tabPageSettings, "tabPageSettings");
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // advancedSettingsUserControl1
            // 
            resources.ApplyResources(this.advancedSettingsUserControl1, "advancedSettingsUserControl1");
            this.advancedSettingsUserControl1.Name = "advancedSettingsUserControl1";
            // 
            // tabControlRefresh
            // 
            resources.ApplyResources(this.tabControlRefresh, "tabControlRefresh");
            this.tabControlRefresh.Controls.Add(this.tabPageSettings);
            this.tabControlRefresh.Controls.Add(this.tabPageLogging);
            this.tabControlRefresh.Controls.Add(this.tabPageRefresh);
            this.tabControlRefresh.Controls.Add(this.tabPageVersion);
            this.tabControlRefresh.Controls.Add(this.tabPageEMail);
            this.tabControlRefresh.Name = "tabControlRefresh";
            this.tabControlRefresh.SelectedIndex = 0;
            // 
            // AdvancedSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.tabControlRefresh);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "AdvancedSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.AdvancedSettingsForm_Shown);
            this.tabPageEMail.ResumeLayout(false);
            this.tabPageVersion.ResumeLayout(false);
            this.tabPageRefresh.ResumeLayout(false);
            this.tabPageLogging.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabControlRefresh.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
