/*
 * Runs the setup wizard as a Windows Forms dialog whose pages run in this order: selection,
 * database, service configuration, remote client WCF, then progress. Each page's ShowFromNext and
 * ShowFromBack handlers may skip the page at once by calling wizard.Next or wizard.Back, based on
 * the silent flag, the remote-client setting, the database radio choice and whether the service is
 * already installed. CloseFromNext handlers validate input and set e.Page to keep the user on a
 * page with bad input. Choices stay in the controls and in m_useADUserLocalSystem until the
 * progress page turns them into InstallSettings and awaits the Installer.
 */
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Jam.Forms.ActiveDirectory;
using Jam.Forms.Wizard;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel;
using System;
using System.Drawing;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.InstallationWizard
{
  public sealed partial class InstallationWizardForm : System.Windows.Forms.Form
  {
    private static readonly ILog s_log = LogManager.GetLogger(typeof(InstallationWizardForm));
    private const string FORM_TITLE = "Setup - {0}";

    private readonly bool m_silent;
    /// <summary>
    /// Read once when the form is built, so later changes to ApplicationSettings do not change how
    /// pages are skipped.
    /// </summary>
    private readonly bool m_isRemoteClient = ApplicationSettings.IsRemoteClient;
    /// <summary>
    /// Set to true only by the service configuration page when the service is already installed or
    /// this is a remote client. It then makes CreateArguments return only backup settings and makes
    /// that page's CloseFromNext skip account validation.
    /// </summary>
    private bool m_useADUserLocalSystem = false;

    private readonly Task<string> m_taskGetADDomainName;

 
    public InstallationWizardForm(bool pSilent)
    {
      this.InitializeComponent();
      
      m_silent = pSilent;

      // Started on the thread pool so the domain lookup overlaps the user's time on earlier pages.
      // Its result is read only on the service configuration page.
      m_taskGetADDomainName = Task.Run(() => Jam.ActiveDirectory.ADUtils.GetUserDomainName());

      if (m_isRemoteClient)
      {
        //  Load current configurations.
        this.userControlWcfHostEditor.LoadSettings();
      }

      // Gives every wizard page the product icon in its header.
      this.wizard.Pages.ForEach<WizardPage>(page => page.Header.Image = Resources.Installation.ProductIcon);
      this.Text = FORM_TITLE.FormatString("ServerSentinel");
      // The header descriptions come from resources with a placeholder, which is filled here once
      // per form instance.
      this.databaseWizardPage.HeaderDescription = this.databaseWizardPage.HeaderDescription.FormatString("ServerSentinel");
      this.serviceConfigurationWizardPage.HeaderDescription = this.serviceConfigurationWizardPage.HeaderDescription.FormatString("ServerSentinel");
      this.remoteClientWcfWizardPage.HeaderDescription = this.remoteClientWcfWizardPage.HeaderDescription.FormatString("ServerSentinel");
    }

    /// <summary>
    /// Called once, when the progress page is shown. Besides building the arguments, it saves the
    /// WCF host settings for remote clients and stores the backup path in the service settings, so
    /// these happen even if installation later fails.
    /// </summary>
    private InstallSettings CreateArguments()
    {
      InstallSettings arguments = new InstallSettings
      {
        CreateBackup = this.backupConfigurationCheckBox.Checked,
        BackupEmbeddedDatabase = this.backupEmbeddedDatabaseCheckBox.Checked,
        BackupPath = this.backupDirectoryPathEdit.Path
      };

      if (m_isRemoteClient)
      {
        //  Store the settings to be "grabbed" at the next app start.
        this.userControlWcfHostEditor.SaveSettings();
      }

      Settings.Service.General.BackupDirectoryPath = this.backupDirectoryPathEdit.Path;

      // Here only the three backup values are set, and the account and port fields keep their
      // defaults.
      if (m_useADUserLocalSystem)
      {
        return arguments;
      }

      arguments.UseRemoteDatabase = true;

      switch (this.adUserControl1.UserOption)
      {
        case ADUserDialogOption.UseLocalSystem:
          arguments.ServicePassword = ServiceAccount.LocalSystem.ToString();
          break;
        case ADUserDialogOption.UseWithAD:
        case ADUserDialogOption.UseWithoutAD:
          // UseWithAD and UseWithoutAD share this branch: a picked directory object wins, and the
          // typed credentials are used otherwise.
          if (this.adUserControl1.ADObject != null)
          {
            // Prefixes the machine's DNS domain, so domain "corp" and logon "svc" give "corp\svc".
            arguments.ServiceUserName = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName + @"\" + this.adUserControl1.ADObject.LogonName;
            arguments.ServicePassword = this.adUserControl1.ADObject.Password;
          }
          else
          {
            arguments.ServiceUserName = this.adUserControl1.UsernameWithoutAD;
            arguments.ServicePassword = this.adUserControl1.PasswordWithoutAD;
          }
          break;
      }

      // The numeric control is limited to 0..65535 and starts at 50200, so the cast to int cannot
      // overflow.
      arguments.TcpPort = (int)this.serviceConfigurationNumericUpDown.Value;

      return arguments;
    }

    /// <summary>
    /// The wizard does not raise ShowFromNext for its first page by itself, so this runs the
    /// selection page's logic, including its auto-advance in silent or remote mode.
    /// </summary>
    private void form_Shown(object pSender, EventArgs pEventArgs)
    {
      //  Go to the first page directly.
      this.wizard.Pages[0].OnShowFromNext(this.wizard);
    }

    private void selectionWizardPage_ShowFromNext(object sender, System.EventArgs e)
    {
      double backupFileSizeMB = 0;

      // Falls back to a Backups folder under the common application data path when no backup
      // directory was saved.
      this.backupDirectoryPathEdit.Path = Settings.Service.General.BackupDirectoryPath.IsNotNullOrEmpty() ? Settings.Service.General.BackupDirectoryPath : System.IO.Path.Combine(ApplicationSettings.CommonApplicationDataPath, "Backups");

      string dbConfigFile = System.IO.Path.GetFullPath(Cysaren.ServerSentinel.Persistence.PersistenceProvider.ConfigurationPath);

      if (System.IO.File.Exists(dbConfigFile))
      {
        var dbconfig = DataModel.DbSettings.ConfigurationFactory.CreateConfigurator(dbConfigFile);

        //  Calculate database size in megabytes.
        DataModel.DbSettings.ConfigurationFirebird fbConfig;
        DataModel.DbSettings.ConfigurationSQLite sqliteConfig;

        if ((sqliteConfig = dbconfig as DataModel.DbSettings.ConfigurationSQLite) != null && System.IO.File.Exists(sqliteConfig.Filename))
        {
          // Bytes are divided by 1024 twice and rounded to two places, so 1,572,864 bytes gives
          // 1.5, which is written into the checkbox text.
          backupFileSizeMB = Math.Round(new System.IO.FileInfo(sqliteConfig.Filename).Length / 1024F / 1024F, 2);
          this.backupEmbeddedDatabaseCheckBox.Text = this.backupEmbeddedDatabaseCheckBox.Text.FormatString(backupFileSizeMB);
        }
        else if ((fbConfig = dbconfig as DataModel.DbSettings.ConfigurationFirebird) != null && System.IO.File.Exists(fbConfig.DatabaseFile))
        {
          backupFileSizeMB = Math.Round(new System.IO.FileInfo(fbConfig.DatabaseFile).Length / 1024F / 1024F, 2);
          this.backupEmbeddedDatabaseCheckBox.Text = this.backupEmbeddedDatabaseCheckBox.Text.FormatString(backupFileSizeMB);
        }
        else
        {
          this.backupEmbeddedDatabaseCheckBox.Visible = false;
          this.backupEmbeddedDatabaseCheckBox.Checked = false;
        }
      }
      else
      {
        // With no database configuration file there is nothing to back up, so the whole backup
        // group is hidden and both boxes are cleared.
        this.backupConfigurationGroupBox.Visible = false;
        this.backupConfigurationCheckBox.Checked = false;
        this.backupEmbeddedDatabaseCheckBox.Checked = false;
      }

      if (m_silent || m_isRemoteClient)
      {
        this.wizard.Next();
      }
    }

    private void selectionWizardPage_ShowFromBack(object sender, System.EventArgs e)
    {
      if (m_isRemoteClient)
      {
        this.wizard.Next();
      }
    }

    private void selectionWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
      string dbConfigFile = System.IO.Path.GetFullPath(Cysaren.ServerSentinel.Persistence.PersistenceProvider.ConfigurationPath);
      // A remote client with no database configuration must set one up, so the configure option is
      // forced, and the database page will not be skipped.
      if (!System.IO.File.Exists(dbConfigFile) && m_isRemoteClient)
      {
        this.databaseConfigureRadioButton.Checked = true;
      }

      var dbconfig = DataModel.DbSettings.ConfigurationFactory.CreateConfigurator(dbConfigFile);

      if (this.databaseConfigureRadioButton.Checked || m_isRemoteClient)
      {
        this.userControlDatabaseConfig.CurrentConfiguration = dbconfig;
      }
    }

    private void databaseWizardPage_ShowFromNext(object sender, System.EventArgs e)
    {
      // The default option skips this page forward. A remote client that is configuring has Back
      // disabled until CloseFromNext applies its settings.
      bool useDefault = this.databaseDefaultRadioButton.Checked;

      if (useDefault)
      {
        this.wizard.Next();
      }
      else if (m_isRemoteClient)
      {
        this.wizard.BackEnabled = false;
      }
    }

    private void databaseWizardPage_ShowFromBack(object sender, System.EventArgs e)
    {
      bool useDefault = this.databaseDefaultRadioButton.Checked;

      if (useDefault)
      {
        this.wizard.Back();
      }
      else if (m_isRemoteClient)
      {
        this.wizard.BackEnabled = false;
      }
    }

    private void databaseWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
      bool useDefault = this.databaseDefaultRadioButton.Checked;

      if (!this.userControlDatabaseConfig.SettingsChanged || useDefault)
      {
        return;
      }

      using (CursorSwitch cursorSwitch = new CursorSwitch())
      {
        // When applying the settings fails, setting e.Page keeps the wizard on this page so the
        // user can correct them.
        if (!this.userControlDatabaseConfig.ApplySettings(false))
        {
          e.Page = this.databaseWizardPage;
        }
      }

      this.wizard.BackEnabled = true;
    }


    private void serviceConfigurationWizardPage_ShowFromNext(object sender, System.EventArgs e)
    {
      // An installed service or a remote client needs no service account. The flag records this
      // for CreateArguments and CloseFromNext before the page is skipped.
      if (Jam.ServiceProcess.Service.IsServiceInstalled("ServerSentinelService") || m_isRemoteClient)
      {
        m_useADUserLocalSystem = true;
        this.wizard.Next();
      }
      else if (m_silent)
      {
        this.adUserControl1.UserOption = ADUserDialogOption.UseLocalSystem;
        this.wizard.Next();
      }
      else if(string.IsNullOrEmpty(m_taskGetADDomainName.Result))
      {
        this.adUserControl1.AccessibleAD = false;
      }
    }

    private void serviceConfigurationWizardPage_ShowFromBack(object sender, System.EventArgs e)
    {
      if (m_isRemoteClient)
      {
        this.wizard.Back();
      }
    }

    private void serviceConfigurationWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (m_useADUserLocalSystem)
      {
        return;
      }
      else if (!this.adUserControl1.ValidateData())
      {
        e.Page = this.serviceConfigurationWizardPage;

        return;
      }
    }

    //  Perform the installation.
    private async void progressWizardPage_ShowFromNext(object sender, System.EventArgs e)
    {
      // Arguments are built before the buttons are disabled, and its side effects on the settings
      // happen here.
      InstallSettings arguments = this.CreateArguments();

      this.wizard.BackEnabled = false;
      this.wizard.NextEnabled = false;
      this.wizard.CancelEnabled = false;

      Progress<DetailedProgress> progress = new Progress<DetailedProgress>();
      progress.ProgressChanged += this.installer_ProgressChanged;

      try
      {
        // Progress<T> was created on the UI thread, so ProgressChanged runs there and may touch
        // labels and the progress bar directly; a failure is logged and shown, leaving Back and
        // Next disabled and Cancel enabled.
        await new Installer(arguments).InstallAsync(progress);
      }
      catch (Exception ex)
      {
        s_log.Error("Error during installation.", ex);
        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.wizard.CancelEnabled = true;
        return;
      }

      // Reached only after InstallAsync completes without throwing, after which the form closes.
      this.wizard.NextEnabled = true;
      this.Close();
    }

    private void installer_ProgressChanged(object pSender, DetailedProgress pProgress)
    {
      // A report carrying a description only changes the label. A report without one advances the
      // bar by one step, and the bar's maximum is 8.
      if (!string.IsNullOrEmpty(pProgress.Description))
      {
        this.progressStatusLabel.Text = pProgress.Description;
      }
      else
      {
        this.progressBar.PerformStep();
      }
    }

    private async void remoteClientWcfWizardPage_ShowFromNext(object sender, EventArgs e)
    {
      if (!m_isRemoteClient)
      {
        this.wizard.Next();
        return;
      }

      using (CursorSwitch cursorSwitch = new CursorSwitch())
      {
        // Waits for the editor to finish loading before the user works with it, without blocking
        // the UI thread.
        await this.userControlWcfHostEditor.InitialisationTask;
      }
    }

    private void remoteClientWcfWizardPage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (!m_isRemoteClient)
      {
        return;
      }

      // Verify URL/Port.
      try
      {
        // ValidateUri reports a bad URL or port by throwing UriFormatException, which is shown as
        // a message, and the user stays on this page.
        this.userControlWcfHostEditor.ValidateUri();
      }
      catch (UriFormatException ex)
      {
        MessageBox.Show(ex.Message, Resources.Installation.SetupRemoteSettingsUriInvalid, MessageBoxButtons.OK, MessageBoxIcon.Information);
        e.Page = this.remoteClientWcfWizardPage;
      }
    }
  }
}
