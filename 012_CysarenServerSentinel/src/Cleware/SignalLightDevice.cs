/*
 * Exposes a three-lamp signal light as flag combinations, mapping red, yellow and green to
 * switches 0, 1 and 2.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public class SignalLightDevice : SwitchDeviceBase
	{
		[DataMember]
		private DeviceType m_DeviceType = DeviceType.SwitchDevice1;
		public override DeviceType Type => m_DeviceType;

		public AmpelStates State
		{
			get
			{
				// Reads each switch separately and ORs in its color; with switches 0 and 2 on, the
				// result is Red | Green.
				AmpelStates lState = AmpelStates.None;

				if (GetSwitch(SwitchId.Switch0) == SwitchState.On)
				{
					lState |= AmpelStates.Red;
				}

				if (GetSwitch(SwitchId.Switch1) == SwitchState.On)
				{
					lState |= AmpelStates.Yellow;
				}

				if (GetSwitch(SwitchId.Switch2) == SwitchState.On)
				{
					lState |= AmpelStates.Green;
				}

				return lState;
			}
			set
			{
				// Every switch is written, so colors missing from the value are switched off, and
				// None turns all three off.
				SetSwitch(SwitchId.Switch0, value.HasFlag(AmpelStates.Red) ? SwitchState.On : SwitchState.Off);
				SetSwitch(SwitchId.Switch1, value.HasFlag(AmpelStates.Yellow) ? SwitchState.On : SwitchState.Off);
				SetSwitch(SwitchId.Switch2, value.HasFlag(AmpelStates.Green) ? SwitchState.On : SwitchState.Off);
			}
		}

		public SignalLightDevice(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}
	}
}
