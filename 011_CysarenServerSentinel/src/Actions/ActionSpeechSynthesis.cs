/*
 * Defines a notification action that NHibernate persists as a joined subclass of
 * ActionNotification, keyed on NotificationAction_Id. It stores a voice name and a balloon-tip
 * flag next to the inherited message template. Those three values feed the speech notification
 * item, and Test executes the action and then raises that item itself.
 */
namespace Cysaren.ServerSentinel.Actions
{
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using NHibernate.Mapping.Attributes;
    using Cysaren.Data;
    using Cysaren.ServerSentinel.Attributes;
    using Cysaren.ExtensionMethods;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Actions;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.ServerSentinel.Sensors;
    using Cysaren.ServerSentinel.Conditions;

    [JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
    [Key(1, Column = "NotificationAction_Id")]
    [SentinelObject(HelpUrl = "Actions_SpeechSynthesizing.html")]
    [TypeCategory(Group.ActionCategory.Notification)]
    [DataContract]
    public class ActionSpeechSynthesis : ActionNotification, IImplementNotification
    {
        public override string ExecuteDescription => ActionSpeechSynthesisResources.String_ExecuteDescription.FormatString(MessageTemplate);
        /// <summary>
        /// A new NotificationItemSpeechSynthesis is built on every read, so it always reflects the
        /// current MessageTemplate, VoiceName and ShowBalloonTip.
        /// </summary>
        public override NotificationItem NotificationItem => new NotificationItemSpeechSynthesis(MessageTemplate, VoiceName, ShowBalloonTip);

        [TypeConverter(typeof(BooleanToStringConverter))]
        [Property]
        [DefaultValue(true)]
        [DataMember]
        public virtual bool ShowBalloonTip { get; set; } = true;

        /// <summary>
        /// Browsable(false) hides this from property grids; the setter passes the value through
        /// Truncate(255) to match the mapped Length of 255.
        /// </summary>
        [TypeConverter(typeof(VoiceNameConverter))]
        [Property(Length = 255)]
        [Browsable(false)]
        [DataMember]
        public virtual string VoiceName { get { return _voiceName; } set { _voiceName = value.Truncate(255); } }
        private string _voiceName;

        /// <summary>
        /// Execute runs first, then a freshly built item is notified here, so the out flag is set
        /// to false.
        /// </summary>
        public override ActionResult Test(Sensor pSensor, Condition pCondition, out bool pHandleNotificationItem)
        {
            Execute(pSensor, pCondition);
            NotificationItem.Notify();
            pHandleNotificationItem = false;
            return ActionResult.Successful();
        }
    }
}
