/*
 * Creates a task on an Exchange server when this action runs for a sensor and condition. The
 * subject and HTML body come from PrepareTemplate, and the dates are set relative to the current
 * UTC date. Priority, an optional reminder and an optional target mailbox's Tasks folder are also
 * applied. The caller's default credentials are used unless a Credential is linked. Service
 * request and web errors are logged at debug level and returned as a failed ActionResult; other
 * exceptions reach the caller.
 */
using Independentsoft.Exchange;

using Cysaren.Data;
using Cysaren.DataModel.Actions;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.DataModel.Attributes;
using Jam.Xml.Serialization;

using NHibernate.Mapping.Attributes;
using NHibernate.Type;

using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Actions
{
    [JoinedSubclass(ExtendsType = typeof(ActionNotification))]
    [Key(1, Column = "NotificationAction_Id")]
    [SentinelObject(HelpUrl = "Actions_CreateOutlookTask.html")]
    [TypeCategory(Group.ActionCategory.Notification)]
    [DataContract]
    public class OutlookTaskAction : ActionNotification, IHasCredential
    {
        #region Fields (3) 

        private static readonly ILog _Logger = LogManager.GetLogger(typeof (OutlookTaskAction));

        /// <summary>
        /// Starts at Normal, so a new action has normal importance until the user picks another.
        /// </summary>
        private Importance _Priority = Importance.Normal;
        private Credential _Credential;
        #endregion Fields 

        #region Constructors (1)

        public OutlookTaskAction()
        {
        }

        #endregion Constructors 

        #region  IHasCredential Members

        [ManyToOne(Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
        [Visibility(Visibility.Design)]
        [XmlIgnore]
        [DataMember]
        public virtual Credential Credential
        {
            get { return _Credential; }
            set
            {
                _Credential = value;
                // Keeps CredentialGuid in step with the object, because the Guid is what XML
                // serialization writes while Credential itself is XmlIgnore. Setting null clears
                // both. Setting CredentialGuid directly does not change Credential.
                CredentialGuid = value == null ? (Guid?)null : value.Guid;
            }
        }
        [XmlElement("Credential")]
        [Browsable(false)]
        public virtual Guid? CredentialGuid { get; set; }

        #endregion 

        #region Properties (10)

        /// <summary>
        /// Days added to today's UTC date to get the task's DueDate. For example, 3 gives midnight
        /// UTC three days from now.
        /// </summary>
        [Property]
        [DataMember]
        public virtual int DueInXDays { get; set; }
        public override string ExecuteDescription
        {
            get { return "[Description]"; }
        }

        [Property(Length = 255)]
        [DataMember]
        public virtual string ExchangeServer { get; set; }
        [Property]
        [DataMember]
        [TypeConverter(typeof(BooleanToStringConverter))]
        public virtual Boolean IsReminderEnabled { get; set; }

        [Property(TypeType = typeof(EnumStringType<Importance>))]
        [DataMember]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual Importance Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
        [Property]
        [DataMember]
        public virtual int RemindInXDays { get; set; }
        /// <summary>
        /// Time of day added to the reminder date. With RemindInXDays 1 and 09:00, the reminder is
        /// due at 09:00 on tomorrow's UTC date.
        /// </summary>
        [Property]
        [XmlElement(Type = typeof(XmlTimeSpan))]
        [DataMember]
        public virtual TimeSpan ReminderTime { get; set; }
        [Property]
        [DataMember]
        public virtual int StartInXDays { get; set; }
        [Property]
        [DataMember]
        public virtual String SubjectTemplate { get; set; }
        [Property(Length = 255)]
        [DataMember]
        public virtual String TargetMailbox { get; set; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        public override ActionResult Execute(Sensor pSensor, Conditions.Condition pCondition)
        {
            Service lService;
            String lSubject;
            ActionResult lResult;

            ICredentials lCredential;
            // With no linked credential, the process default credentials authenticate the call,
            // and the task Owner is left empty below.
            if (Credential == null)
                lCredential = CredentialCache.DefaultCredentials;
            else
                lCredential = Credential.ToNetworkCredential();

            // The subject is built before the try block, so template failures here are not turned
            // into a failed result.
            lSubject = PrepareTemplate(pSensor, pCondition, SubjectTemplate, this);
            // ExchangeServer is inserted as the host of a fixed HTTPS path, so it must be a bare
            // host name without a scheme or path.
            lService = new Service("https://{0}/ews/Exchange.asmx".FormatStringInv(ExchangeServer), lCredential);

            String lBody = PrepareTemplate(pSensor, pCondition, MessageTemplate, this, true);
            try
            {
                Task lTask = new Task();
                lTask.Subject = lSubject;
                lTask.Body = new Body(lBody, BodyType.HTML);
                lTask.Owner = Credential != null ? Credential.Username : String.Empty;
                // Dates start at midnight of the current UTC date plus the offset. A negative
                // offset gives a date in the past.
                lTask.StartDate = DateTime.UtcNow.Date.AddDays(StartInXDays);
                lTask.DueDate = DateTime.UtcNow.Date.AddDays(DueInXDays);
                lTask.Importance = Priority;

                // RemindInXDays and ReminderTime are read only when reminders are enabled;
                // otherwise the reminder fields stay unset.
                if (IsReminderEnabled)
                {
                    lTask.ReminderDueBy = DateTime.UtcNow.Date.AddDays(RemindInXDays).Add(ReminderTime);
                    lTask.ReminderIsSet = true;
                }

                // Stays null when no target mailbox is set and is passed to CreateItem as is.
                FolderId lDestination = null;

                if (TargetMailbox.IsNotNullOrEmpty())
                {
                    Mailbox lMailbox = new Mailbox(TargetMailbox);
                    lDestination = new StandardFolderId(StandardFolder.Tasks, lMailbox);
                }
                lService.CreateItem(lTask, lDestination);
                lResult = ActionResult.Successful();
            }
            catch (Independentsoft.Exchange.ServiceRequestException se)
            {
                _Logger.Debug("Error: " + se.Message);
                _Logger.Debug("ErrorXML: " + se.XmlMessage);
                lResult = ActionResult.Failed(se);
            }
            catch (WebException we)
            {
                _Logger.Debug("Error: " + we.Message);
                lResult = ActionResult.Failed(we);

            }

            return lResult;
        }
        #endregion Methods 
    }
}
