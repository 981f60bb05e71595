/*
 * Switches the outlets of a Cleware switch device. Execute always applies the operation set for
 * socket 0, and applies sockets 1 and 2 only on a ClewareMultiSwitchDevice. A ClewareException
 * from switching becomes a failed ActionResult. The device is held both as an object and as a
 * Guid: NHibernate reaches it through DeviceInternal, and XML serialization through DeviceGuid.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// This class implements the action to control Cleware PowerSockets.
	/// </summary>
	[DataContract]
	[JoinedSubclass(ExtendsType = typeof (Action))]
	[Key(1, Column = "Action_Id")]
	[TypeCategory(Group.ActionCategory.Hardware)]
	[SentinelObject(HelpUrl = "Actions_UsbSwitchablePowerSocketControlling.html")]
	public class ActionSwitchableSocket : Action, IHasDevice<IClewareSwitchDevice>
	{
		#region fields

		private static readonly ILog _log = LogManager.GetLogger(typeof (ActionSwitchableSocket));

		private IClewareSwitchDevice _device;
		
		/// <summary>
		/// The Device setter keeps this in step with the device. Because Device is XmlIgnore, this
		/// Guid is what XML serialization writes.
		/// </summary>
		private Guid? _deviceGuid;

		#endregion - fields

		[XmlIgnore]
		[DataMember]
		public virtual IClewareSwitchDevice Device
		{
			get { return _device; }
			set
			{
				_device = value;
				// Assigning null clears the Guid. A non-null device must implement IGuid, or the
				// cast throws.
				DeviceGuid = value == null ? (Guid?) null : ((IGuid) value).Guid;
			}
		}

		[ManyToOne(0, Lazy = Laziness.Proxy, Column = "Device")]
		[XmlIgnore]
		protected virtual ClewareDeviceBase DeviceInternal
		{
			// A device that is not a ClewareDeviceBase reads as null here.
			get { return Device as ClewareDeviceBase; }
			set { Device = value as IClewareSwitchDevice; }
		}

		[XmlElement("Device")]
		[Browsable(false)]
		public virtual Guid? DeviceGuid
		{
			get { return _deviceGuid; }
			// Setting this leaves Device unchanged.
			set { _deviceGuid = value; }
		}

		public override string ExecuteDescription
		{
			// Only socket 0's operation appears in the description, even on a multi-socket device.
			get { return ActionSwitchableSocketResources.String_ExecuteDescription.FormatString(PowerSocket0); }
		}

		[Property(TypeType = typeof (NHibernate.Type.EnumStringType<SwitchPowerOperations>))]
		[TypeConverter(typeof (EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket0 { get; set; }

		[Property(TypeType = typeof (NHibernate.Type.EnumStringType<SwitchPowerOperations>))]
		[TypeConverter(typeof (EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket1 { get; set; }

		[Property(TypeType = typeof (NHibernate.Type.EnumStringType<SwitchPowerOperations>))]
		[TypeConverter(typeof (EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket2 { get; set; }

		[Property]
		[DataMember]
		public virtual int InterruptDelay { get; set; } = 1;

		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			base.Execute(pSensor, pCondition);
			try
			{
				SwitchIt(SwitchId.Switch0, PowerSocket0);
				// Sockets are switched in the order 0, 1, 2. An exception on one socket skips the
				// sockets after it.
				if (Device is ClewareMultiSwitchDevice)
				{
					SwitchIt(SwitchId.Switch1, PowerSocket1);
					SwitchIt(SwitchId.Switch2, PowerSocket2);
				}
			}
			catch (ClewareException ex)
			{
				// Only ClewareException is turned into a result; other exceptions propagate to the
				// caller.
				return ActionResult.Failed(ex.Message, ex);
			}
			return ActionResult.Successful();
		}

		private void SwitchIt(SwitchId switchId, SwitchPowerOperations operation)
		{
			switch (operation)
			{
				case SwitchPowerOperations.On:
					Device.SwitchOn(switchId);
					break;
				case SwitchPowerOperations.Off:
					Device.SwitchOff(switchId);
					break;
				case SwitchPowerOperations.Interrupt:
					if (Device.GetSwitchState(switchId) == SwitchState.On)
					{
						// The task is not awaited. Execute reports success before the socket is on
						// again, and an exception inside the task never reaches the catch in
						// Execute.
						Task.Run(() => SwitchOffInterrupt(switchId));
					}
					else
					{
						_log.Debug(
							"SwitchAction will not be executed, cause state is already off and operation is interrupt, so nothing to do");
					}
					break;
				// None, and any value not listed here, leaves the socket as it is.
				case SwitchPowerOperations.None:
					return;
			}
		}

		private async Task SwitchOffInterrupt(SwitchId switchId)
		{
			// Turns the socket off, waits InterruptDelay seconds, then turns it on again. For
			// example, 3 keeps it off for 3000 ms.
			Device.SwitchOff(switchId);
			await Task.Delay(InterruptDelay*1000);
			Device.SwitchOn(switchId);
		}
	}
}
