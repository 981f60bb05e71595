/*
 * Defines an alarm action for a USB alarm device, along with its editor metadata and display
 * resources. The action keeps the device as a lazily loaded persistent reference and, for XML, as
 * the device's Guid. When executed, it starts the device and reports success or failure. The
 * metadata requires a device to be chosen. The resource mapping supplies the type's name,
 * description and icons, and the Device property's labels.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Attributes;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Actions
{
	[SentinelObject(HelpUrl = "Actions_UsbAlarm.htlm")]
	[TypeCategory(ActionCategory.Hardware)]
	[JoinedSubclass(0, ExtendsType = typeof(Action))]
	[Key(1, Column = nameof(Action) + "_Id")]
	[DataContract]
	public class ActionAlarm : Action, IHasDevice<ClewareAlarmDevice>
	{
		private ClewareAlarmDevice m_Device;
		private Guid? m_DeviceGuid;

		public override string ExecuteDescription => "[Description]";

		[DataMember]
		[XmlIgnore]
		[ManyToOne(0, Lazy = Laziness.Proxy)]
		public virtual ClewareAlarmDevice Device
		{
			get => m_Device;
			set
			{
				m_Device = value;
				// Keeps DeviceGuid in step with the device so that XML output, which ignores
				// Device, still records the chosen device; clearing the device clears the Guid.
				DeviceGuid = value == null ? null : (Guid?)value.Guid;
			}
		}

		[XmlElement("Device")]
		[Browsable(false)]
		public virtual Guid? DeviceGuid
		{
			// Setting DeviceGuid alone neither loads nor changes Device.
			get => m_DeviceGuid;
			set => m_DeviceGuid = value;
		}

		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			// The base implementation runs first; only a ClewareException from starting the device
			// becomes a failed result, and any other exception propagates to the caller.
			base.Execute(pSensor, pCondition);

			try
			{
				Device.Start();
			}
			catch (ClewareException pException)
			{
				return ActionResult.Failed(pException.Message, pException);
			}

			return ActionResult.Successful();
		}
	}
	
	public class ActionAlarmMetadata : ActionMetadata<ActionAlarm>
	{
		public ActionAlarmMetadata(ActionAlarm pAction) : base(pAction)
		{
			Group(ActionAlarmResources.Group_AlarmSettings, o =>
			{
				o.Property(y => y.Device, p => p.AddValidation(v => v != null,
					ActionAlarmResources.Validation_Device_NotNull));
			});
		}
	}
	
    public class ActionAlarmResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionAlarm>
    {
		public ActionAlarmResourceMapping() : base()
		{
			DisplayName = ActionAlarmResources.Type_DisplayName;
			Description = ActionAlarmResources.Type_Description;

			AddIcon(ActionAlarmResources.Type_Icon_16x);
			AddIcon(ActionAlarmResources.Type_Icon_32x);
			AddIcon(ActionAlarmResources.Type_Icon_48x);

			Member(x => x.Device, r =>
			{
				r.DisplayName = ActionAlarmResources.Property_Device_DisplayName;
				r.Description = ActionAlarmResources.Property_Device_Description;
			});
		}
    }
}
