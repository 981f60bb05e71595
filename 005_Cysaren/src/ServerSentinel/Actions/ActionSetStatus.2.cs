using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// This action sets the status of a sensor. 
    /// This action is system internal.
    /// </summary>
    
    [JoinedSubclass(ExtendsType=typeof(Cysaren.ServerSentinel.Actions.Action))]
    [Key(Column="Action_Id")]
    [TypeCategory(ActionCategory.Internal)]
    [SentinelSince(Version="1.2.0.0")]
    [SentinelObject(HelpUrl="Actions_SetStatus.html",TestButtonEnabled=false)]
    [DataContract]
    public class ActionSetStatus : Action
    {
        /// <summary>
        /// Property name of StatusToSet
        /// </summary>
        public const string cPropertyStatusToSet = "StatusToSet";

        #region Content of an action of the activity log

        /// <summary>
        /// A localized short description of the action
        /// </summary>
        /// <value>A string representation like 'Set status to ERROR'. The status value is the configured value</value>
        public override string ExecuteDescription
        {
            get
            {
                // The configured status, not the sensor's current one, is formatted into the
                // localized text, so the log shows the status this action will set.
                return ActionSetStatusResources.String_ExecuteDescription.FormatString(mStatusToSet);
            }

        }

        #endregion

        #region Action notification (Notification Center) item

        /// <summary>
        /// The content for the notification center
        /// </summary>
        /// <returns>A NotificationItem object representing the content for the notification center</returns>
        public override NotificationItem NotificationItem
        {
            get
            {
                // an empty content - action ist not shown in the notifications center
                NotificationItem aItem = new NotificationItem(string.Empty, string.Empty);
                // Along with the empty title and text, suppressing the balloon tip keeps this
                // internal action out of the notification center entirely.
                aItem.ShowBalloonTip = false;
                return aItem;
            }
        }

        #endregion

        #region Action properties
        //a converter for dropdownlist
        private SensorStatus mStatusToSet = SensorStatus.ERROR;

        /// <summary>
        /// The status to set
        /// </summary>
        [TypeConverter(typeof(SensorStatusFlagToStringConverter))]
        [Property(TypeType = typeof(EnumStringType<SensorStatus>))]
        [DataMember]
        public virtual SensorStatus StatusToSet
        {
            get { return mStatusToSet; }
            // Any SensorStatus value is accepted as-is. The default is ERROR when none is
            // configured or stored.
            set { mStatusToSet = value; }
        }

        #endregion

        #region Execute
        /// <summary>
        /// Set the configured status.
        /// </summary>
        /// <returns></returns>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            // The base action runs first, before the sensor's status is overwritten.
            base.Execute(pSensor, pActionCondition);

            // The sensor's previous status is replaced outright, whatever it was.
            pSensor.SensorData.StatusFlag = StatusToSet;

            // There is no failure path here, so a run that returns always reports success.
            return ActionResult.Successful();
        }
        #endregion
    }
}
