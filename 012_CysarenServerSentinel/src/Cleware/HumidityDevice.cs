/*
 * A temperature device that also reads humidity through the shared Cleware API instance; its own
 * type field overrides the one inherited from TemperatureDevice.
 */
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public class HumidityDevice : TemperatureDevice
	{
		[DataMember]
		private DeviceType m_DeviceType = DeviceType.HumidityDevice1;

		public override DeviceType Type => m_DeviceType;

		public HumidityDevice(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		public double ReadHumidity()
		{
			return ClewareApi.Instance.GetHumidityValue(this);
		}
	}
}
