/*
 * Writes a message built from the notification template into the Windows event log on the local
 * machine or on a remote host named by UncHost. The template is expanded against the sensor and
 * condition, and when the program is not running as a service the text is wrapped in a precaution
 * resource string first. The entry always uses the source "ServerSentinel" and the configured
 * entry type. Only IOException is turned into a failed result.
 */
using System.Diagnostics;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// ”мее действие отвечает за запись в лог сообщени¤.
	/// </summary>
	[JoinedSubclass(ExtendsType = typeof(ActionNotification))]
	[Key(Column = "Action_Id")]
	[TypeCategory(ActionCategory.Notification)]
	[SentinelObject(HelpUrl = "Actions_WindowsEventLog.html")]
	[System.Runtime.Serialization.DataContract]
	public class ActionWriteEventLog : ActionNotification
	{
		/// <summary>
		/// Property name passed to OnPropertyChanged when the host changes.
		/// </summary>
		private const string eventActionHost = "EventActionHost";

		/// <summary>
		/// Defaults to the local machine.
		/// </summary>
		string fEventActionHost = "localhost";
		/// <summary>
		/// New actions write Error entries unless another type is set.
		/// </summary>
		private EventLogEntryType fEventLogEntryType = EventLogEntryType.Error;

		/// <summary>
		/// ѕараметр указывает тип сообщени¤, записываемого в лог-файл событий.
		/// </summary>
		[Property(TypeType = typeof(NHibernate.Type.EnumStringType<EventLogEntryType>))]
		[System.ComponentModel.Category("3 ActionWriteEventLog")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.TypeConverter(typeof (Cysaren.DataModel.Attributes.EnumLocalizationConverter))]
		[System.Runtime.Serialization.DataMember]
		public virtual EventLogEntryType EventLogEntryType
		{
			get { return fEventLogEntryType; }
			set { fEventLogEntryType = value; }
		}

		[Property(Length = 255)]
		[System.Runtime.Serialization.DataMember]
		public virtual string UncHost
		{
			get { return fEventActionHost; }
			set
			{
				// Truncated to match the 255-length column, then listeners are notified under the
				// EventActionHost name.
				fEventActionHost = value.Truncate(255);
				OnPropertyChanged(eventActionHost);
			}
		}

		public override string ExecuteDescription
		{
			get { return ActionWriteEventLogResources.String_ExecuteDescription.FormatString(fEventActionHost, MessageTemplate); }
		}

		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			base.Execute(pSensor, pCondition);

			// Expands the macros in MessageTemplate for this sensor and condition before anything
			// is written.
			string messageTemplate = PrepareTemplate(pSensor, pCondition, MessageTemplate, this);

			string _EventActionHost = UncHost;

			if (! WatchConfig.IsService)
			{
				// When running outside the service, the expanded text is inserted into the
				// precaution string, so the entry shows that it came from the GUI.
				messageTemplate = Properties.Resources.Precaution_GUI_WriteEventLog.FormatString(messageTemplate);
			}

			// A name that Network.IsLocalHost accepts for this machine gets the local log; any
			// other name makes a remote EventLog for that machine. The using block disposes the
			// log even when the catch returns early.
			using (EventLog eventLog = Network.IsLocalHost(_EventActionHost, true) ? new EventLog(string.Empty) : new EventLog(string.Empty, _EventActionHost))
			{
				// The source must be set before WriteEntry; it is fixed rather than configurable.
				eventLog.Source = "ServerSentinel";

				try
				{
					eventLog.WriteEntry(messageTemplate, EventLogEntryType);
				}
				catch (System.IO.IOException ex1)
				{
					// Only I/O failures are reported as a failed result; other exceptions from
					// WriteEntry propagate to the caller.
					return ActionResult.Failed(ex1);
				}
			}
			return ActionResult.Successful();
		}

	}
}
