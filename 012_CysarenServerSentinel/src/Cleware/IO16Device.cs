/*
 * Two contact-reading devices that query switch states through the shared Cleware API: a
 * multi-contact device that reads one contact or all of them at once, and a single-contact device
 * that reads switch 0.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public class IO16Device : SwitchDeviceBase
	{
		[DataMember]
		private readonly DeviceType m_DeviceType = DeviceType.ContactDevice15;

		public override DeviceType Type => m_DeviceType;

		public IO16Device(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		public ContactState ReadState(ContactId pContactId)
		{
			// Casts between the contact and switch enums, so each ContactId and ContactState must
			// share its underlying value with the matching switch value.
			return (ContactState)ClewareApi.Instance.GetSwitchState(this, (SwitchId)pContactId);
		}

		public BitArray ReadStates()
		{
			return ClewareApi.Instance.GetSwitchStates(this);
		}
	}

	[DataContract]
	public class ContactDevice : SwitchDeviceBase
	{
		[DataMember]
		private DeviceType m_DeviceType = DeviceType.ContactDevice00;

		public override DeviceType Type => m_DeviceType;

		public ContactDevice(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		public ContactState ReadState()
		{
			return (ContactState)ClewareApi.Instance.GetSwitchState(this, SwitchId.Switch0);
		}
	}
}
