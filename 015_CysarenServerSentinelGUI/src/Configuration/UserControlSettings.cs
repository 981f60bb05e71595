/*
 * Presents the application's settings as a tab control with pages for general, database,
 * notification subject and body templates, mail, global status notifications, remote host and
 * service settings. LoadSettings runs on the Load event and fills the pages from Settings and the
 * child controls. SaveSettings writes them back and ends with Settings.Save, while RevertSettings
 * reloads the templates and refreshes the pages. ApplicationSettings.IsRemoteClient decides
 * whether the remote page or the service page is loaded and saved. Database changes follow their
 * own path: a validity flag fed by the database control's events decides whether the user is asked
 * to apply them, and a successful apply restarts the application through WatchDog.exe.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Cysaren.DataModel;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Utils;
using Cysaren.DevExpressComponents.Behaviors;
using Jam.Forms;
using Jam.Forms.TemplateEngine;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.GUI.Controls;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
  public class   UserControlSettings : UserControl
  {
    #region Events

    public event EventHandler MailSettingsActive;
    public event EventHandler MailSettingsDeactive;
    #endregion

    #region Fields
    /// <summary>
    /// Holds the last validity reported by the database control's SettingsChangedValid and
    /// SettingsChangedInvalid events. It starts false, so changed settings with no report yet count
    /// as invalid and only bring up the warning.
    /// </summary>
    private bool _databaseSettingsValid;
    private int _selectedTabIndex;
    /// <summary>
    /// Set when applying database settings fails and cleared just before a restart; exposed through
    /// SuppressClosing.
    /// </summary>
    private bool _supressClosing;

    /// <summary>
    /// Owns the tool tip created in InitializeComponent, so Dispose releases it with this
    /// container.
    /// </summary>
    private IContainer                              components;
    private ToolTip                                 toolTip;
    private SentinelHelpProvider                    helpProvider;
    private TabControl                              tabControlSettings;
    private UserControlGeneralSettings              userControlGeneralSettings;
    private TabPage                                 tabPageGeneralSettings;
    private UserControlDatabaseConfig               userControlDatabaseConfig;
    private TabPage                                 tabPageDatabaseConfig;
    private TextBox                                 textBoxDefaultSubject;
    private VariableTextEditor                      variableTextEditor;
    private Label                                   labelSubject;
    private Label                                   labelBody;
    private TableLayoutPanel                        tableLayoutPanelTmeplate;
    private TabPage                                 tabPageActionTemplate;
    private MailSettingsControl                     mailSettingsControl;
    private TabPage                                 tabPageMailSettings;
    private GlobalStatusNotificationSettingsControl globalStatusNotificationSettingsControl;
    private TabPage                                 globalNotificationsSettingsTabPage;
    private TabPage                                 tabPageRemoteSettings;
    private UserControlWcfHostEditor                userControlRemoteSettings;
    private TabPage                                 tabPageServiceSettings;
    private UserControlServiceSettings              userControlServiceSettings1;
    #endregion

    #region Constructors

    public          UserControlSettings()
      {
        InitializeComponent();
      }

    #endregion

    #region Properties

    protected bool DatabaseSettingsValid { get { return _databaseSettingsValid; } }

    public UserControlGeneralSettings GeneralSettingsControl { get { return userControlGeneralSettings; } }
    public MailSettingsControl        MailSettingsControl    { get { return mailSettingsControl; } }
    public UserControlWcfHostEditor   RemoteSettings         { get { return userControlRemoteSettings; } }
    public MailSettingsControl        MailSettings           { get { return mailSettingsControl; } }

    public int SelectedTabIndex
      {
        get { return tabControlSettings.SelectedIndex; }
        set
          {
            if ( tabControlSettings.SelectedIndex == value )
              return;
            _selectedTabIndex         = tabControlSettings.SelectedIndex;
            tabControlSettings.SelectedIndex = value;
          }
      }

    public bool SuppressClosing
      {
        get { return _supressClosing; }
        set { _supressClosing = value; }
      }

    #endregion

    #region Private methods

    /// <summary>
    /// Hands the restart to WatchDog.exe and then shuts the WPF application down.
    /// ApplicationRestarted is set and closing suppression and the on-close hint are cleared first.
    /// The control is disabled so no further edits can be made while the process ends.
    /// </summary>
    private void    RestartSentinel()
      {
        ConfiguredObjects.ApplicationRestarted = true;
        _supressClosing = false;
        ApplicationStatus.Instance.ShowOnCloseHint = false;
        this.Enabled = false;
        string parameter = string.Empty;
        string[] commandLineArgs = System.Environment.GetCommandLineArgs();
        // Starts at 1 to skip the executable path, and each argument gets a trailing space: the
        // arguments app.exe, -a and b give "-a b ".
        for ( int i=1; i < commandLineArgs.Length; i++ )
          parameter += commandLineArgs[ i ] + " ";
        try
          {
            int pid = Process.GetCurrentProcess().Id;
            ProcessStartInfo startInfo = new ProcessStartInfo( "WatchDog.exe" );
            // Quoted executable path, current process id, the service name and the original
            // arguments in that order; with pid 4242 and parameter "-a " this gives "\"<path>\"
            // 4242 ServerSentinelService -a ".
            startInfo.Arguments = "\"" + Application.ExecutablePath + "\" " + pid + " ServerSentinelService " + parameter;
            Process.Start( startInfo );
            // Pauses two seconds in total after starting the watchdog before shutting down.
            Thread.Sleep( 1000 );
            Thread.Sleep( 1000 );
            System.Windows.Application.Current.Shutdown();
          }
        catch ( System.ComponentModel.Win32Exception ex )
          {
            // Process.Start throws Win32Exception when the watchdog cannot be started, for example
            // when the file is missing. The restart flag and the control are restored and the
            // message is shown, so the application keeps running.
            ConfiguredObjects.ApplicationRestarted = false;
            this.Enabled = true;
            MessageBox.Show( this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
          }
      }

    /// <summary>
    /// Does nothing unless the database control reports changes. Valid changes are applied only
    /// after the user answers Yes, and answering No leaves them unapplied. A failed apply sets
    /// SuppressClosing and a successful one restarts the application. Invalid changes only produce
    /// a warning.
    /// </summary>
    private void    SaveDatabaseSettings()
      {
        if ( userControlDatabaseConfig.SettingsChanged )
          if ( DatabaseSettingsValid )
            {
              DialogResult result = MessageBox.Show( this,
                                                     Resources.WarningQuestionDatabaseAdaptation,
                                                     Resources.WarningQuestionDatabaseAdaptationTitle,
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question );
              if ( result == DialogResult.Yes )
                {
                  // The CursorSwitch stays alive for the apply and, on success, for the restart
                  // call as well.
                  using ( new CursorSwitch() )
                    if ( userControlDatabaseConfig.ApplySettings( true ) == false )
                      SuppressClosing = true;
                    else
                      RestartSentinel();
                }
            }
          else
            MessageBox.Show( this,
                             Resources.WarningDatabaseSettingsNotValid,
                             Resources.WarningDatabaseSettingsNotValidTitle,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Warning );
      }

    #endregion

    #region Public methods

    /// <summary>
    /// DesignMode and LicenseManager.UsageMode are both checked, so a designer hosting this control
    /// skips the whole body and never reads Settings.
    /// </summary>
    public void     LoadSettings()
      {
        if ( !DesignMode )
          if ( LicenseManager.UsageMode == LicenseUsageMode.Runtime )
            {
              // Builds the variable context for the body editor from the Sensor, SensorData and
              // ConditionRelation types, before the body text is assigned.
              variableTextEditor.TemplateVariableContext = (TemplateVariableContext)TemplateEngineWrapper.CreateTemplateContext( typeof( Sensor ),
                                                                                                                                 typeof( SensorData ),
                                                                                                                                 typeof( ConditionRelation ) );
              variableTextEditor.Text        = Settings.Template.NotificationBodyTemplate;
              textBoxDefaultSubject.Text     = Settings.Template.NotificationSubjectTemplate;
              // Only the page matching the client mode is loaded; the other page keeps its
              // designer values.
              if ( ApplicationSettings.IsRemoteClient )
                userControlRemoteSettings.LoadSettings();
              else
                userControlServiceSettings1.LoadSettings();
              userControlGeneralSettings.LoadSettings();
              mailSettingsControl.LoadSettings();
              globalStatusNotificationSettingsControl.LoadSettings();
            }
      }

    /// <summary>
    /// Handles database changes first, which may prompt the user or restart the application. It
    /// then copies the template texts into Settings.Template, lets each page save its own values,
    /// and finally persists everything with Settings.Save.
    /// </summary>
    public void     SaveSettings()
      {
        SaveDatabaseSettings();
        Settings.Template.NotificationSubjectTemplate = textBoxDefaultSubject.Text;
        Settings.Template.NotificationBodyTemplate    = variableTextEditor.Text;
        mailSettingsControl.SaveSettings();
        userControlGeneralSettings.SaveSettings();
        globalStatusNotificationSettingsControl.SaveSettings();
        if ( ApplicationSettings.IsRemoteClient )
          userControlRemoteSettings.SaveSettings();
        else
          userControlServiceSettings1.SaveSettings();
        Settings.Save();
      }

    public void     RevertSettings()
      {
        // Template.Reload runs before the text boxes are refilled, so they show the reloaded
        // values rather than the unsaved edits. The database page is not reverted by this method.
        Settings.Template.Reload();
        mailSettingsControl.LoadSettings();
        textBoxDefaultSubject.Text = Settings.Template.NotificationSubjectTemplate;
        variableTextEditor.Text    = Settings.Template.NotificationBodyTemplate;
        userControlGeneralSettings.LoadSettings();
        globalStatusNotificationSettingsControl.LoadSettings();
        if ( ApplicationSettings.IsRemoteClient )
          userControlRemoteSettings.LoadSettings();
        else
          userControlServiceSettings1.LoadSettings();
      }


    #endregion

    #region Events

    public event EventHandler FormCloseDisable;

    public event EventHandler FormCloseEnable;

    /// <summary>
    /// Subscriptions pass straight to the body editor's Enter event, so handlers receive the
    /// editor, not this control, as sender.
    /// </summary>
    public event EventHandler EnterTextBoxDefaultBody
      {
        add    { variableTextEditor.Enter += value; }
        remove { variableTextEditor.Enter -= value; }
      }

    /// <summary>
    /// Forwards like EnterTextBoxDefaultBody, but to the editor's Leave event.
    /// </summary>
    public event EventHandler LeaveTextBoxDefaultBody
      {
        add    { variableTextEditor.Leave += value; }
        remove { variableTextEditor.Leave -= value; }
      }

    #endregion

    #region Event handlers

    private void UserControlSettings_VisibleChanged(object sender, EventArgs e)
      {
      }

    private void userControlDatabaseConfig_SettingsChangedValid(object sender, SettingsChangedEventArgs e)
      {
        _databaseSettingsValid = true;
      }

    private void userControlDatabaseConfig_SettingsChangedInvalid(object sender, SettingsChangedEventArgs e)
      {
        _databaseSettingsValid = false;
      }

    protected virtual void OnFormCloseDisable()
      {
        if ( FormCloseDisable != null )
          FormCloseDisable( this, new EventArgs() );
      }

    protected virtual void OnFormCloseEnable()
      {
        if ( FormCloseEnable != null )
          FormCloseEnable( this, new EventArgs() );
      }

    private void tabControlSettings_SelectedIndexChanged(object sender, EventArgs e)
      {
        int index = tabControlSettings.TabPages.IndexOf( tabPageDatabaseConfig ); 
        if ( _selectedTabIndex == index )
          SaveDatabaseSettings();

        _selectedTabIndex        = tabControlSettings.SelectedIndex;
      }

    private void UserControlSettings_Load(object sender, EventArgs e)
      {
        LoadSettings();
      }

    protected void  OnMailSettingsActivate()
      {
        if ( MailSettingsActive != null )
          MailSettingsActive( this, new EventArgs() );
      }

    protected void  OnMailSettingsDeactivate()
      {
        if ( MailSettingsDeactive != null )
          MailSettingsDeactive( this, new EventArgs() );
      }

    /// <summary>
    /// Starts at -1, which matches no tab, so the first selection of the mail page counts as
    /// entering it.
    /// </summary>
    private int     lastSelectedTabIndex = -1;

    /// <summary>
    /// Raises an event only when the mail page is entered or left. With the mail page at index 3,
    /// moving from 0 to 3 activates, moving from 3 to 4 deactivates, and moving from 0 to 1 raises
    /// nothing. The mail page's index is looked up on each change.
    /// </summary>
    private void tabControlSettings_SelectedIndexChanged_1(object sender, EventArgs e)
      {
        int selectedTabIndex = tabControlSettings.SelectedIndex;
        int mailTabIndex     = tabControlSettings.TabPages.IndexOf( tabPageMailSettings );

        if ( lastSelectedTabIndex != mailTabIndex && selectedTabIndex == mailTabIndex )
          OnMailSettingsActivate();
        else if ( lastSelectedTabIndex == mailTabIndex && selectedTabIndex != mailTabIndex )
          OnMailSettingsDeactivate();

        lastSelectedTabIndex = selectedTabIndex;
      }
    #endregion

    #region Designer

    /// <summary>
    /// Disposes the components container, which holds the tool tip, before the base class releases
    /// the child controls.
    /// </summary>
    protected override void Dispose( bool disposing )
      {
        if ( disposing && ( components != null ) )
          components.Dispose();
        base.Dispose( disposing );
      }

    /// <summary>
    /// Adds the tab pages in the order general, database, template, mail, global notifications,
    /// remote and service, so their indices run from 0 to 6. Both the remote and the service pages
    /// are always added. It also wires the database control's validity events to the flag handlers
    /// and gives the mail and remote controls designer defaults such as port 25, server LOCALHOST
    /// and port 50200.
    /// </summary>
    private void InitializeComponent()
      {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager( typeof( UserControlSettings ) );
        toolTip                                 = new ToolTip( components );
        textBoxDefaultSubject                   = new TextBox();
        helpProvider                            = new SentinelHelpProvider();
        globalNotificationsSettingsTabPage      = new TabPage();
        globalStatusNotificationSettingsControl = new GlobalStatusNotificationSettingsControl();
        tabPageMailSettings                     = new TabPage();
        mailSettingsControl                     = new MailSettingsControl();
        tabPageActionTemplate                   = new TabPage();
        tableLayoutPanelTmeplate                = new TableLayoutPanel();
        labelBody                               = new Label();
        labelSubject                            = new Label();
        variableTextEditor                      = new VariableTextEditor();
        tabPageDatabaseConfig                   = new TabPage();
        userControlDatabaseConfig               = new UserControlDatabaseConfig();
        tabPageGeneralSettings                  = new TabPage();
        userControlGeneralSettings              = new UserControlGeneralSettings();
        tabControlSettings                      = new TabControl();
        tabPageRemoteSettings                   = new TabPage();
        userControlRemoteSettings               = new UserControlWcfHostEditor();
        tabPageServiceSettings                  = new TabPage();
        userControlServiceSettings1             = new UserControlServiceSettings();
        globalNotificationsSettingsTabPage.SuspendLayout();
        tabPageMailSettings.SuspendLayout();
        tabPageActionTemplate.SuspendLayout();
        tableLayoutPanelTmeplate.SuspendLayout();
        tabPageDatabaseConfig.SuspendLayout();
        tabPageGeneralSettings.SuspendLayout();
        tabControlSettings.SuspendLayout();
        tabPageRemoteSettings.SuspendLayout();
        tabPageServiceSettings.SuspendLayout();
        this.SuspendLayout();

        // textBoxDefaultSubject
        resources.ApplyResources( textBoxDefaultSubject, "textBoxDefaultSubject" );
        helpProvider.SetHelpKeyword( textBoxDefaultSubject, "Settings.html" );
        helpProvider.SetHelpNavigator( textBoxDefaultSubject, HelpNavigator.Topic );
        textBoxDefaultSubject.Name = "textBoxDefaultSubject";
        helpProvider.SetShowHelp( textBoxDefaultSubject, true );
        toolTip.SetToolTip( textBoxDefaultSubject, resources.GetString( "textBoxDefaultSubject.ToolTip" ) );

        // helpProvider
        helpProvider.HelpNamespace = "..\\..\\Help\\EN\\ServerSentinel.chm";

        // globalNotificationsSettingsTabPage
        globalNotificationsSettingsTabPage.Controls.Add( globalStatusNotificationSettingsControl );
        helpProvider.SetHelpKeyword( globalNotificationsSettingsTabPage, "Settings.html" );
        helpProvider.SetHelpNavigator( globalNotificationsSettingsTabPage, HelpNavigator.Topic );
        resources.ApplyResources( globalNotificationsSettingsTabPage, "globalNotificationsSettingsTabPage" );
        globalNotificationsSettingsTabPage.Name = "globalNotificationsSettingsTabPage";
        helpProvider.SetShowHelp( globalNotificationsSettingsTabPage, true );
        globalNotificationsSettingsTabPage.UseVisualStyleBackColor = true;

        // globalStatusNotificationSettingsControl
        resources.ApplyResources( globalStatusNotificationSettingsControl, "globalStatusNotificationSettingsControl" );
        helpProvider.SetHelpKeyword( globalStatusNotificationSettingsControl, "Settings.html" );
        helpProvider.SetHelpNavigator( globalStatusNotificationSettingsControl, HelpNavigator.Topic );
        globalStatusNotificationSettingsControl.Name = "globalStatusNotificationSettingsControl";
        helpProvider.SetShowHelp( globalStatusNotificationSettingsControl, true );

        // tabPageMailSettings
        tabPageMailSettings.Controls.Add( mailSettingsControl );
        helpProvider.SetHelpKeyword( tabPageMailSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageMailSettings, HelpNavigator.Topic );
        resources.ApplyResources( tabPageMailSettings, "tabPageMailSettings" );
        tabPageMailSettings.Name = "tabPageMailSettings";
        helpProvider.SetShowHelp( tabPageMailSettings, true );
        tabPageMailSettings.UseVisualStyleBackColor = true;

        // mailSettingsControl
        mailSettingsControl.Credential = null;
        resources.ApplyResources( mailSettingsControl, "mailSettingsControl" );
        helpProvider.SetHelpKeyword( mailSettingsControl, "Settings.html" );
        helpProvider.SetHelpNavigator( mailSettingsControl, HelpNavigator.Topic );
        mailSettingsControl.Name = "mailSettingsControl";
        mailSettingsControl.Port = 25M;
        mailSettingsControl.Sender = "";
        mailSettingsControl.Server = "LOCALHOST";
        helpProvider.SetShowHelp( mailSettingsControl, true );
        mailSettingsControl.UseSSL = false;
        mailSettingsControl.UseTLS = false;

        // tabPageActionTemplate
        tabPageActionTemplate.Controls.Add( tableLayoutPanelTmeplate );
        helpProvider.SetHelpKeyword( tabPageActionTemplate, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageActionTemplate, HelpNavigator.Topic );
        resources.ApplyResources( tabPageActionTemplate, "tabPageActionTemplate" );
        tabPageActionTemplate.Name = "tabPageActionTemplate";
        helpProvider.SetShowHelp( tabPageActionTemplate, true );
        tabPageActionTemplate.UseVisualStyleBackColor = true;

        // tableLayoutPanelTmeplate
        resources.ApplyResources( tableLayoutPanelTmeplate, "tableLayoutPanelTmeplate" );
        tableLayoutPanelTmeplate.Controls.Add( labelBody, 0, 1 );
        tableLayoutPanelTmeplate.Controls.Add( labelSubject, 0, 0 );
        tableLayoutPanelTmeplate.Controls.Add( variableTextEditor, 1, 1 );
        tableLayoutPanelTmeplate.Controls.Add( textBoxDefaultSubject, 1, 0 );
        helpProvider.SetHelpKeyword( tableLayoutPanelTmeplate, "Settings.html" );
        helpProvider.SetHelpNavigator( tableLayoutPanelTmeplate, HelpNavigator.Topic );
        tableLayoutPanelTmeplate.Name = "tableLayoutPanelTmeplate";
        helpProvider.SetShowHelp( tableLayoutPanelTmeplate, true );

        // labelBody
        labelBody.BackColor = Color.Transparent;
        resources.ApplyResources( labelBody, "labelBody" );
        helpProvider.SetHelpKeyword( labelBody, "Settings.html" );
        helpProvider.SetHelpNavigator( labelBody, HelpNavigator.Topic );
        labelBody.Name = "labelBody";
        helpProvider.SetShowHelp( labelBody, true );

        // labelSubject
        resources.ApplyResources( labelSubject, "labelSubject" );
        helpProvider.SetHelpKeyword( labelSubject, "Settings.html" );
        helpProvider.SetHelpNavigator( labelSubject, HelpNavigator.Topic );
        labelSubject.Name = "labelSubject";
        helpProvider.SetShowHelp( labelSubject, true );

        // variableTextEditor
        resources.ApplyResources( variableTextEditor, "variableTextEditor" );
        helpProvider.SetHelpKeyword( variableTextEditor, "Settings.html" );
        helpProvider.SetHelpNavigator( variableTextEditor, HelpNavigator.Topic );
        variableTextEditor.MultiLine = true;
        variableTextEditor.Name = "variableTextEditor";
        helpProvider.SetShowHelp( variableTextEditor, false );

        // tabPageDatabaseConfig
        tabPageDatabaseConfig.Controls.Add( userControlDatabaseConfig );
        helpProvider.SetHelpKeyword( tabPageDatabaseConfig, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageDatabaseConfig, HelpNavigator.Topic );
        resources.ApplyResources( tabPageDatabaseConfig, "tabPageDatabaseConfig" );
        tabPageDatabaseConfig.Name = "tabPageDatabaseConfig";
        helpProvider.SetShowHelp( tabPageDatabaseConfig, true );
        tabPageDatabaseConfig.UseVisualStyleBackColor = true;

        // userControlDatabaseConfig
        resources.ApplyResources( userControlDatabaseConfig, "userControlDatabaseConfig1" );
        helpProvider.SetHelpKeyword( userControlDatabaseConfig, "Database_Configuration.html" );
        helpProvider.SetHelpNavigator( userControlDatabaseConfig, HelpNavigator.Topic );
        userControlDatabaseConfig.Name = "userControlDatabaseConfig1";
        helpProvider.SetShowHelp( userControlDatabaseConfig, true );
        userControlDatabaseConfig.SettingsChangedValid   += new EventHandler<SettingsChangedEventArgs>( userControlDatabaseConfig_SettingsChangedValid );
        userControlDatabaseConfig.SettingsChangedInvalid += new EventHandler<SettingsChangedEventArgs>( userControlDatabaseConfig_SettingsChangedInvalid );

        // tabPageGeneralSettings
        tabPageGeneralSettings.BackColor = Color.Transparent;
        tabPageGeneralSettings.Controls.Add( userControlGeneralSettings );
        helpProvider.SetHelpKeyword( tabPageGeneralSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageGeneralSettings, HelpNavigator.Topic );
        resources.ApplyResources( tabPageGeneralSettings, "tabPageGeneralSettings" );
        tabPageGeneralSettings.Name = "tabPageGeneralSettings";
        helpProvider.SetShowHelp( tabPageGeneralSettings, true );
        tabPageGeneralSettings.UseVisualStyleBackColor = true;

        // userControlGeneralSettings
        userControlGeneralSettings.DefaultCloseOperation = CloseOperation.Close;
        resources.ApplyResources( userControlGeneralSettings, "userControlGeneralSettings" );
        helpProvider.SetHelpKeyword( userControlGeneralSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( userControlGeneralSettings, HelpNavigator.Topic );
        userControlGeneralSettings.MainWindowModel = null;
        userControlGeneralSettings.Name = "userControlGeneralSettings";
        helpProvider.SetShowHelp( userControlGeneralSettings, true );

        // tabControlSettings
        tabControlSettings.Controls.Add( tabPageGeneralSettings );
        tabControlSettings.Controls.Add( tabPageDatabaseConfig );
        tabControlSettings.Controls.Add( tabPageActionTemplate );
        tabControlSettings.Controls.Add( tabPageMailSettings );
        tabControlSettings.Controls.Add( globalNotificationsSettingsTabPage );
        tabControlSettings.Controls.Add( tabPageRemoteSettings );
        tabControlSettings.Controls.Add( tabPageServiceSettings );
        resources.ApplyResources( tabControlSettings, "tabControlSettings" );
        helpProvider.SetHelpKeyword( tabControlSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( tabControlSettings, HelpNavigator.Topic );
        tabControlSettings.Name = "tabControlSettings";
        tabControlSettings.SelectedIndex = 0;
        helpProvider.SetShowHelp( tabControlSettings, true );
        tabControlSettings.SelectedIndexChanged += new EventHandler( tabControlSettings_SelectedIndexChanged_1 );

        // tabPageRemoteSettings
        tabPageRemoteSettings.Controls.Add( userControlRemoteSettings );
        helpProvider.SetHelpKeyword( tabPageRemoteSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageRemoteSettings, HelpNavigator.Topic );
        resources.ApplyResources( tabPageRemoteSettings, "tabPageRemoteSettings" );
        tabPageRemoteSettings.Name = "tabPageRemoteSettings";
        helpProvider.SetShowHelp( tabPageRemoteSettings, true );
        tabPageRemoteSettings.UseVisualStyleBackColor = true;

        // userControlRemoteSettings
        userControlRemoteSettings.DataSource = new string[] {
          "host01.example", "host02.example", "host03.example", "host04.example", "host05.example",
          "host06.example", "host07.example", "host08.example", "host09.example", "host10.example",
          "host11.example", "host12.example", "host13.example", "host14.example", "host15.example",
          "host16.example", "host17.example", "host18.example", "host19.example", "host20.example",
          "host21.example", "host22.example", "host23.example", "host24.example", "host25.example",
          "host26.example", "host27.example", "host28.example", "host29.example", "host30.example",
          "host31.example", "host32.example", "host33.example", "host34.example", "host35.example",
          "host36.example", "host37.example", "host38.example", "host39.example", "host40.example",
          "host41.example", "host42.example", "host43.example", "host44.example", "host45.example",
          "host46.example", "host47.example", "host48.example", "host49.example", "host50.example",
          "host51.example", "host52.example", "host53.example", "host54.example", "host55.example",
          "host56.example", "host57.example", "host58.example", "host59.example", "host60.example",
          "host61.example", "host62.example", "host63.example", "host64.example", "host65.example",
          "host66.example", "host67.example", "host68.example", "host69.example", "host70.example",
          "host71.example", "host72.example", "host73.example", "host74.example", "host75.example",
          "host76.example", "host77.example", "host78.example", "host79.example", "host80.example",
          "host81.example", "host82.example", "host83.example", "host84.example", "host85.example" };
        helpProvider.SetHelpKeyword( userControlRemoteSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( userControlRemoteSettings, HelpNavigator.Topic );
        resources.ApplyResources( userControlRemoteSettings, "userControlRemoteSettings" );
        userControlRemoteSettings.Name = "userControlRemoteSettings";
        userControlRemoteSettings.Port = 50200;
        helpProvider.SetShowHelp( userControlRemoteSettings, true );

        // tabPageServiceSettings
        tabPageServiceSettings.Controls.Add( userControlServiceSettings1 );
        helpProvider.SetHelpKeyword( tabPageServiceSettings, "Settings.html" );
        helpProvider.SetHelpNavigator( tabPageServiceSettings, HelpNavigator.Topic );
        resources.ApplyResources( tabPageServiceSettings, "tabPageServiceSettings" );
        tabPageServiceSettings.Name = "tabPageServiceSettings";
        helpProvider.SetShowHelp( tabPageServiceSettings, true );
        tabPageServiceSettings.UseVisualStyleBackColor = true;

        // userControlServiceSettings1
        helpProvider.SetHelpKeyword( userControlServiceSettings1, "Settings.html" );
        helpProvider.SetHelpNavigator( userControlServiceSettings1, HelpNavigator.Topic );
        resources.ApplyResources( userControlServiceSettings1, "userControlServiceSettings1" );
        userControlServiceSettings1.Name = "userControlServiceSettings1";

        // UserControlSettings
        this.AutoScaleMode = AutoScaleMode.Inherit;
        this.Controls.Add( tabControlSettings );
        helpProvider.SetHelpNavigator( this, HelpNavigator.Topic );
        resources.ApplyResources( this, "$this" );
        this.Name = "UserControlSettings";
        helpProvider.SetShowHelp( this, true );
        this.Load           += new EventHandler( UserControlSettings_Load );
        this.VisibleChanged += new EventHandler( UserControlSettings_VisibleChanged );
        globalNotificationsSettingsTabPage.ResumeLayout( false );
        tabPageMailSettings.ResumeLayout( false );
        tabPageActionTemplate.ResumeLayout( false );
        tableLayoutPanelTmeplate.ResumeLayout( false );
        tableLayoutPanelTmeplate.PerformLayout();
        tabPageDatabaseConfig.ResumeLayout( false );
        tabPageGeneralSettings.ResumeLayout( false );
        tabControlSettings.ResumeLayout( false );
        tabPageRemoteSettings.ResumeLayout( false );
        tabPageServiceSettings.ResumeLayout( false );
        this.ResumeLayout( false );
      }

    #endregion
    }
}
