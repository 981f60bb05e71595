/*
 * Sets up first-run monitoring defaults and adds them to the shared WatchConfig repositories. Each
 * property builds its object on first read, keeps it in a static field and returns that same
 * instance afterwards, so values copied from Settings.Template are fixed at that first read. The
 * objects are chained: the disk sensor's only rule is the free-space condition, and that
 * condition's associated action is the size-warning mail. CreateDefaultConfiguration runs the
 * setup only while no mail recipients are configured. It shows the mail settings dialog, then on a
 * non-remote client adds the mail actions and disk sensor if the dialog returned OK, and adds the
 * two non-editable set-status actions if they are missing.
 */
namespace Cysaren.ServerSentinel.Configuration
{
    using Cysaren.DataModel.Logging;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Service;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Actions;
    using Cysaren.ServerSentinel.Conditions;
    using Cysaren.ServerSentinel.Logging;
    using Cysaren.ServerSentinel.Net;
    using Cysaren.ServerSentinel.Properties;
    using Cysaren.ServerSentinel.Sensors;
    using Jam.Utils;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;



    /// <summary>
    /// This class has properties that return default configuration values.
    /// </summary>
    public static class DefaultConfiguration
    {
        const string CreatedDefaultMailToAdmin = "CreatedDefaultMailToAdmin";

        /// <summary>
        /// Free space in percent below which the default condition of a disk sensor fires.
        /// </summary>
        public const int MinimumFreeDiskSpace = 10;

        #region Properties

        /// <summary>
        /// Cached instance behind SetStatusWarningAction. It stays null until the getter first runs
        /// and is never reset here.
        /// </summary>
        static ActionSetStatus __SetStatusWarningAction;
        /// <summary>
        /// Gets the set status warning action.
        /// </summary>
        public static ActionSetStatus SetStatusWarningAction
        {
            get
            {
                if (__SetStatusWarningAction == null)
                {
                    // NonEditable marks this as the built-in action that
                    // ContainsDefaultSetStatusAction looks for.
                    __SetStatusWarningAction = new ActionSetStatus()
                        {
                            Description = string.Empty,
                            Name = Resources.ActionSetStatusWarningAction_Name,
                            StatusToSet = SensorStatus.WARNING,
                            NonEditable = true
                        };
                }
                
                return __SetStatusWarningAction;
            }
        }

        static ActionSetStatus __SetStatusErrorAction;
        /// <summary>
        /// Gets the set status error action.
        /// </summary>
        public static ActionSetStatus SetStatusErrorAction
        {
            get
            {
                // Same lazy pattern as the warning action. Even a plain read of StatusToSet in
                // CreateDefaultConfiguration creates this instance.
                if (__SetStatusErrorAction == null)
                {
                    __SetStatusErrorAction = new ActionSetStatus()
                        {
                            Description = string.Empty,
                            Name = Resources.ActionSetStatusErrorAction_Name,
                            StatusToSet = SensorStatus.ERROR,
                            NonEditable = true
                        };
                }
                
                return __SetStatusErrorAction;
            }
        }

        static DiskSensor __DiskSensor;
        /// <summary>
        /// Gets the disk sensor.
        /// </summary>
        public static DiskSensor DiskSensor
        {
            get
            {
                // Built only once, so later changes to the rule or trigger setup below apply only
                // if the field is still null.
                if (__DiskSensor == null)
                {
                    __DiskSensor = new DiskSensor()
                        {
                            State = SensorState.Activated,
                            Description = string.Empty,
                            Name = Resources.Configuration_DefaultConfiguration_DiskSensor_Name
                        };

                    #region Triggers
                    // With a 30 minute interval the sensor is checked 48 times per day.
                    __DiskSensor.Triggers.Add(new IntervalTrigger(TimeSpan.FromMinutes(30)));
                    #endregion Triggers

                    #region Rules
                    // Adding ConditionSize also builds MailActionSizeWarning, because the
                    // condition getter attaches it.
                    __DiskSensor.Rules.Add(ConditionSize);
                    #endregion Rules

                    // SetupInitialValues runs only after the trigger and rule are in place. The
                    // root group lookup that follows uses Single, so it throws unless exactly one
                    // group in the repository has the root GUID.
                    __DiskSensor.SetupInitialValues();

                    // Put it on root group
                    __DiskSensor.ParentGroup = WatchConfig.Instance.GroupRepository.Single(o => o.Guid == Cysaren.ServerSentinel.Group.SensorGroup.RootGuid);
                }

                return __DiskSensor;
            }
        }

        /// <summary>
        /// Unlike most of the defaults here, this cache can be replaced through the setter. A later
        /// read then returns the assigned object, or rebuilds a new one if null was assigned.
        /// </summary>
        static ConditionRelation __ConditionSize;
        /// <summary>
        /// Gets the condition size.
        /// </summary>
        public static ConditionRelation ConditionSize
        {
            get
            {
                if (__ConditionSize == null)
                {
                    // Value is a string compared against FreeSpaceMegaBytes with LESSER_EQUAL.
                    // With a reading of 100 the condition matches, and with 101 it does not.
                    __ConditionSize = new ConditionRelation()
                        {
                            ConsecutiveMatches = -1,
                            PropertyName = "FreeSpaceMegaBytes",
                            Operator = ConditionOperator.LESSER_EQUAL,
                            Value = "100",
                            Active = true
                        };

                    // This is the same cached mail instance that CreateDefaultConfiguration adds
                    // to the action repository, so the rule and the repository share one object.
                    __ConditionSize.AssociatedActions.Add(MailActionSizeWarning);
                }

                return __ConditionSize;
            }
            set { __ConditionSize = value; }
        }

        static ActionNotificationEmail __DefaultMailAction;
        /// <summary>
        /// Gets the default mail action.
        /// </summary>
        public static ActionNotificationEmail DefaultMailAction
        {
            get
            {
                if (__DefaultMailAction == null)
                {
                    // The default mail action is found by its InternalId, which
                    // CreateDefaultMailAction also assigns. If nothing matches, or the match is
                    // not an ActionNotificationEmail, the field stays null and the repository is
                    // searched again on the next read.
                    __DefaultMailAction = WatchConfig.Instance.ActionRepository.FirstOrDefault(o => o.InternalId == "jsae") as ActionNotificationEmail;
                }

                return __DefaultMailAction;
            }
            set { __DefaultMailAction = value; }
        }

        static ActionNotificationEmail __MailActionSizeWarning;
        /// <summary>
        /// Gets the disk Mail actions.
        /// </summary>
        public static ActionNotificationEmail MailActionSizeWarning
        {
            get
            {
                if (__MailActionSizeWarning == null)
                {
                    // The message body is built in this local variable and only assigned to the
                    // action at the end.
                    string tMessageTemplate = string.Empty;

                    // SMTP server, port and encryption are copied from Settings.Template at first
                    // read and are not refreshed afterwards.
                    __MailActionSizeWarning = new ActionNotificationEmail()
                        {
                            Description = Resources.DefaultConfiguration_MailFullDiskDescription,
                            Name = Resources.Configuration_DefaultConfiguration_SensorProcessNotOK,
                            SMTPServer = Settings.Template.SmtpServer,
                            SMTPPort = Settings.Template.SmtpPort,
                            Encryption = Settings.Template.SmtpEncryptionMode
                        };
                    if (Settings.Template.SmtpCredentialId != null)
                    {
                        // SingleOrDefault throws if more than one credential has this Id. When
                        // there is no match, the cast of null leaves Credential null.
                        __MailActionSizeWarning.Credential = (Credential)WatchConfig.Instance.CredentialRepository.SingleOrDefault(o => o.Id == Settings.Template.SmtpCredentialId);
                    }
                    __MailActionSizeWarning.Recipients = Settings.Template.EmailRecipients;
                    __MailActionSizeWarning.MailFrom = Settings.Template.EmailFrom;
                    __MailActionSizeWarning.SubjectTemplate = string.Format(CultureInfo.CurrentCulture, Resources.DefaultConfiguration_SizeWarning_Subject);

                    #region Body
                    // The literal text "MATCH.SensorGroup.Name" is passed as the format argument
                    // of the title resource, so it appears as text in the template.
                    tMessageTemplate += string.Format(CultureInfo.CurrentCulture, Resources.DefaultConfiguration_MessageTitle, "MATCH.SensorGroup.Name");
                    tMessageTemplate += Environment.NewLine + Environment.NewLine;
                    tMessageTemplate += Resources.DefaultConfiguration_SizeWarning_Body1 + Environment.NewLine;
                    tMessageTemplate += Resources.DefaultConfiguration_SizeWarning_Body2 + Environment.NewLine + Environment.NewLine;
                    tMessageTemplate += Resources.DefaultConfiguration_SizeWarning_Body3;
                    #endregion

                    // The template is set to empty, the message is marked fixed, and only then is
                    // the built text assigned.
                    __MailActionSizeWarning.MessageTemplate = string.Empty;
                    __MailActionSizeWarning.FixedDefinedMessage = true;
                    __MailActionSizeWarning.MessageTemplate = tMessageTemplate;
                }

                return __MailActionSizeWarning;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the default configuration.
        /// </summary>
        /// <param name="pOwner">The WinForm owner to be used by MailSettingsForm to load the right
        /// window to the parent form.</param>
        public static void CreateDefaultConfiguration(IWin32Window pOwner = null)
        {
            // Configured recipients count as an existing setup, so no dialog is shown and nothing
            // is added.
            if (!string.IsNullOrEmpty(Settings.Template.EmailRecipients))
            {
                return;
            }

            // Actions
            var tActionRepository = WatchConfig.Instance.ActionRepository;

            DialogResult tResult;
            // The dialog is modal and owned by pOwner when one is given. The form is disposed
            // before any repository changes are made.
            using (var tForm = new MailSettingsForm())
            {
                tResult = tForm.ShowDialog(pOwner);
            }

            // On a remote client the method returns after the dialog, so no actions or sensors are
            // added locally, including the set-status actions.
            if (ApplicationSettings.IsRemoteClient)
            {
                return;
            }

            // The mail actions and the disk sensor are added only when the dialog returns OK. Any
            // other result skips straight to the set-status checks.
            if (tResult == DialogResult.OK)
            {
                tActionRepository.Add(MailActionSizeWarning);
                
                // A previous run may already have stored the default mail action. The getter finds
                // it by InternalId, and in that case it is not added a second time.
                if (DefaultMailAction == null)
                {
                    // The backing field is assigned directly because the property getter would
                    // only search the repository. The next line then reads the new instance back
                    // through the getter.
                    __DefaultMailAction = CreateDefaultMailAction();
                    tActionRepository.Add(DefaultMailAction);
                }

                // Sensors
                WatchConfig.Instance.SensorRepository.Add(DiskSensor);
            }

            // These checks run whatever the dialog returned. Each status is added only when no
            // non-editable ActionSetStatus for it exists yet.
            if (!ContainsDefaultSetStatusAction(SetStatusErrorAction.StatusToSet))
            {
                tActionRepository.Add(SetStatusErrorAction);
            }

            if (!ContainsDefaultSetStatusAction(SetStatusWarningAction.StatusToSet))
            {
                tActionRepository.Add(SetStatusWarningAction);
            }
        }

        /// <summary>
        /// Determines whether a non-editable set status action for the given status exists.
        /// </summary>
        /// <param name="pStatus">The status to look for.</param>
        /// <returns><c>true</c> if such an action exists; otherwise <c>false</c>.</returns>
        static bool ContainsDefaultSetStatusAction(SensorStatus pStatus)
        {
            foreach (var tAction in WatchConfig.Instance.ActionRepository)
            {
                // The type check is exact, so subclasses of ActionSetStatus are skipped, as are
                // editable actions, even when their status matches.
                if (tAction.GetType() != typeof(ActionSetStatus) || !tAction.NonEditable)
                {
                    continue;
                }

                if (((ActionSetStatus)tAction).StatusToSet == pStatus)
                {
                    return true;
                }
            }

            // An empty repository, or one with no matching action, reaches this line.
            return false;
        }

        static ActionNotificationEmail CreateDefaultMailAction()
        {
            var rTemplateAction = new ActionNotificationEmail();
            rTemplateAction.Description = Resources.DefaultConfiguration_Email_Description;
            rTemplateAction.Name = Resources.Configuration_DefaultConfiguration_DefaultMailName;
            // Setting this InternalId is what lets the DefaultMailAction getter find this action
            // in the repository later.
            rTemplateAction.InternalId = "jsae";

            rTemplateAction.SMTPServer = Settings.Template.SmtpServer;
            rTemplateAction.SMTPPort = Settings.Template.SmtpPort;
            rTemplateAction.Encryption = Settings.Template.SmtpEncryptionMode;
            rTemplateAction.Recipients = Settings.Template.EmailRecipients;
            rTemplateAction.MailFrom = Settings.Template.EmailFrom;
            // Unlike the size-warning mail, the subject and body here come directly from the
            // template settings.
            rTemplateAction.SubjectTemplate = Settings.Template.NotificationSubjectTemplate;
            rTemplateAction.MessageTemplate = Settings.Template.NotificationBodyTemplate;

            if (Settings.Template.SmtpCredentialId != null)
            {
                // This lookup uses FirstOrDefault, so duplicate credential Ids pick the first
                // match instead of throwing.
                rTemplateAction.Credential = (Credential)WatchConfig.Instance.CredentialRepository.FirstOrDefault(o => o.Id == Settings.Template.SmtpCredentialId);
            }

            return rTemplateAction;
        }
        #endregion Methods
    }
}
