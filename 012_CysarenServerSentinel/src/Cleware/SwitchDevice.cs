/*
 * Two switch devices that only fix their reported type and inherit all switching from
 * SwitchDeviceBase.
 */
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public class MultiSwitchDevice : SwitchDeviceBase
	{
		/// <summary>
		/// Both classes report SwitchDevice1, so with equal serials only the object Equals, which
		/// checks the runtime class, tells them apart.
		/// </summary>
		[DataMember]
		private DeviceType m_DeviceType = DeviceType.SwitchDevice1;

		public override DeviceType Type => m_DeviceType;

		public MultiSwitchDevice(long pSerialNumber, int? pVersion = null) : base (pSerialNumber, pVersion)
		{
		}
	}

	[DataContract]
	public class SwitchDevice : SwitchDeviceBase
	{
		[DataMember]
		private readonly DeviceType m_DeviceType = DeviceType.SwitchDevice1;
		public override DeviceType Type => m_DeviceType;

		public SwitchDevice(long pSerialNumber, int? pVersion = null) : base (pSerialNumber, pVersion)
		{
		}
	}
}
