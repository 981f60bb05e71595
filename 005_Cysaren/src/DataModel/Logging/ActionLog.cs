using System;
using System.ComponentModel;

using NHibernate.Mapping.Attributes;

using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Actions;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Database;

namespace Cysaren.DataModel.Logging
{
    /// <summary>
    /// This class represents an entry in the ActionLog
    /// </summary>
    [Class]
    public class ActionLog : IActivatable, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets or sets the entry's id
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        public virtual long Id { get; set; } = -1;

        /// <summary>
        /// Gets or sets the <see cref="Jam.ServerSentinel.Sensors.Sensor"/>'s name
        /// </summary>
        [Property(Length = 255)]
        public virtual string SensorName
        {
            get { return (m_SensorName); }
            // Truncate keeps the value within the 255 character column; the same pattern guards
            // every string property here against overlong database writes.
            set { m_SensorName = value.Truncate(255); }
        }
        private string m_SensorName;

        /// <summary>
        /// Gets or sets the <see cref="Condition"/>'s name
        /// </summary>
        [Property(Length = 255)]
        public virtual string TriggerCondition
        {
            get { return (m_TriggerCondition); }
            set { m_TriggerCondition = value.Truncate(255); }
        }
        private string m_TriggerCondition;

        /// <summary>
        /// Gets or sets the date that the entry was written
        /// </summary>
        [Property(Type = "datetime")]
        public virtual DateTime? CreationTime
        {
            get { return (m_CreationTime); }
            set { m_CreationTime = value; }
        }
        private DateTime? m_CreationTime;

        /// <summary>
        /// Gets or sets the action's name
        /// </summary>
        [Property(Length = 255)]
        public virtual string ActionName
        {
            get { return (m_ActionName); }
            set { m_ActionName = value.Truncate(255); }
        }
        private string m_ActionName;

        /// <summary>
        /// Gets or sets the action's description
        /// </summary>
        [Property(Length = 1024)]
        public virtual string ActionDescription
        {
            get { return (m_ActionDescription); }
            set { m_ActionDescription = value.Truncate(1024); }
        }
        private string m_ActionDescription;

        /// <summary>
        /// Gets or sets the type name of the action
        /// </summary>
        [Property(Length = 255)]
        public virtual string ActionType
        {
            get { return (m_ActionType); }
            set { m_ActionType = value.Truncate(255); }
        }
        private string m_ActionType;

        /// <summary>
        /// Gets or sets possible <see cref="System.Exception"/> message
        /// </summary>
        [Property(Length = 512)]
        public virtual string ErrorMessage
        {
            get { return (m_ErrorMessage); }
            // Messages longer than the 512 character column are cut off rather than rejected.
            set { m_ErrorMessage = value.Truncate(512); }
        }
        private string m_ErrorMessage;

        /// <summary>
        /// Gets or sets possible <see cref="System.Exception"/> stack trace
        /// </summary>
        [Property(Length = 512)]
        public virtual string StackTrace
        {
            get { return (m_StackTrace); }
            set { m_StackTrace = value.Truncate(512); }
        }
        private string m_StackTrace;

        /// <summary>
        /// Gets or sets the type of the action's result
        /// </summary>
        [Property()]
        public virtual ActionResultTypes ResultType { get; set; }

        /// <summary>
        /// Gets or sets the id of the executed <see cref="Jam.ServerSentinel.Actions.Action"/>
        /// </summary>
        [Property()]
        public virtual long ActionId { get; set; }

        /// <summary>
        /// Gets or sets the id of the <see cref="Jam.ServerSentinel.Sensors.Sensor"/>
        /// </summary>
        [Property()]
        public virtual long SensorId { get; set; }

        /// <summary>
        /// See <see cref="Jam.DataModel.Interfaces.IActivatable.Active"/>
        /// </summary>
        public virtual bool Active { set { } get { return (false); } }
        #endregion Properties

        #region Events
        /// <summary>
        /// See <see cref="INotifyPropertyChanged"/>
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;
        #endregion Events

        #region Methods

        /// <summary>
        /// Creates an entry in the underlying <see cref="ActionLog"/>
        /// </summary>
        public static void CreateActionLogEntry(Sensor pSensor, Condition pCondition, Cysaren.ServerSentinel.Actions.Action pAction, ActionResult pActionResult)
        {
            // Actions flagged this way leave no trace in the log at all, not even when they fail.
            if (pAction.DisableActionLogging)
                return;

            ActionLog entry = new ActionLog();

            entry.SensorName = pSensor.Name;
            // A condition without a name is logged by its human readable description instead,
            // formatted for the type of the sensor's data.
            entry.TriggerCondition = pCondition.Name.IsNotNullOrEmpty() ? pCondition.Name : pCondition.GetHumanReadableDescription("ServerSentinel.DataModel.Logging.ActionLog.TriggerSensorConditionFormat".GetDisplayName(), pSensor.SensorData.GetType());

            entry.ActionId = pAction.Id;

            // Local time, not UTC, is stored as the entry's creation time.
            entry.CreationTime = DateTime.Now;
            entry.ActionName = pAction.Name;
            // The result's message is stored as the error message whether or not an exception
            // occurred.
            entry.ErrorMessage = pActionResult.Message;
            entry.ActionDescription = pAction.ExecuteDescription;
            entry.ActionType = pAction.GetType().GetDisplayName();
            entry.SensorId = pSensor.Id;

            // Only a failing result with an exception carries a stack trace; otherwise the column
            // stays null.
            if (pActionResult.Exception != null)
                entry.StackTrace = pActionResult.Exception.StackTrace;

            entry.ResultType = pActionResult.Type;

            // Each entry is saved through its own session, opened and disposed here, so no session
            // is shared with the caller.
            var operation = new DatabaseOperationSaveActionLog(entry);
            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                operation.PerformOperation(session);
            }
        }

        #endregion Methods
    }
}
