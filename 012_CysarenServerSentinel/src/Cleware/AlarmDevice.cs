using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	/// <summary>
	/// The Cleware USB alarm: a switch device (FCWIsAlarm) whose switch 0 drives the alarm.
	/// </summary>
	[DataContract]
	public class AlarmDevice : SwitchDeviceBase
	{
		[DataMember]
		private readonly DeviceType m_DeviceType = DeviceType.SwitchDevice1;

		public override DeviceType Type => m_DeviceType;

		public AlarmDevice(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		/// <summary>
		/// Starts the alarm by switching on switch 0.
		/// </summary>
		public void Start()
		{
			SwitchOn(SwitchId.Switch0);
		}
	}
}
