/*
 * A Cleware device that reports the TemperatureDevice type and reads its temperature through the
 * shared API instance; subclasses can report another type by overriding Type.
 */
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public class TemperatureDevice : ClewareDevice
	{
		[DataMember]
		private DeviceType m_DeviceType = DeviceType.TemperatureDevice;

		public override DeviceType Type => m_DeviceType;

		public TemperatureDevice(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		public double ReadTemperature()
		{
			return ClewareApi.Instance.GetTemperatureValue(this);
		}
	}
}
