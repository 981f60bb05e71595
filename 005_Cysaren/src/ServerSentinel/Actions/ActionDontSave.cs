/*
 * Defines an internal action that stops the sensor that ran it from persisting its next check
 * result. Execute hooks a one-shot handler onto the sensor's BeforePersist event. That handler
 * sets PersistResult to false and then unhooks itself, so each execution skips one persist.
 */
using System;
using System.Runtime.Serialization;

using NHibernate.Mapping.Attributes;

using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;

using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;

namespace Cysaren.ServerSentinel.Actions
{
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [DataContract]

    [SentinelObject(HelpUrl = "Actions_DontSave.html",
                          TestButtonEnabled = false)]
    [TypeCategory(ActionCategory.Internal)]
    public class ActionDontSave
        : Action
    {
        public override string ExecuteDescription
        {
            get
            {
                return ActionDontSaveResources.String_ExecuteDescription;
            }
        }

        /// <summary>
        /// Returns a notification item with empty texts and the balloon tip turned off.
        /// </summary>
        public override DataModel.Management.NotificationItem NotificationItem
        {
            get
            {
                var lNotificationItem = new DataModel.Management.NotificationItem(string.Empty, string.Empty);
                lNotificationItem.ShowBalloonTip = false;
                return lNotificationItem;
            }
        }


        public override DataModel.Actions.ActionResult Execute( Sensor pSensor, Condition pActionCondition )
        {
            var lResult = base.Execute( pSensor, pActionCondition );
            // An inactive action subscribes nothing but still reports success. Each call adds one
            // subscription, so two executions before a persist add two handlers, and each handler
            // removes one when it fires.
            if ( Active )
                pSensor.BeforePersist += OnBeforePersist;
            return Cysaren.DataModel.Actions.ActionResult.Successful();
        }

        private void OnBeforePersist( object pSender, Cysaren.DataModel.Sensors.CheckEventArgs pE )
        {
            // Clearing PersistResult asks that this check result not be persisted. Removing the
            // handler straight after keeps later checks from being affected.
            pE.PersistResult = false;
            pE.Sensor.BeforePersist -= OnBeforePersist;
        }
    }
}
