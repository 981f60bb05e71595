/*
 * Base for switching devices: protected helpers forward switch reads and writes to the shared
 * Cleware API instance, and the public virtual methods build on those helpers.
 */
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public abstract class SwitchDeviceBase : ClewareDevice
	{
		protected SwitchDeviceBase(long pSerialNumber, int? pVersion = null) : base(pSerialNumber, pVersion)
		{
		}

		protected SwitchState GetSwitch(SwitchId pSwitchId)
		{
			return ClewareApi.Instance.GetSwitchState(this, pSwitchId);
		}

		protected void SetSwitch(SwitchId pSwitchId, SwitchState pState)
		{
			ClewareApi.Instance.SetSwitchState(this, pSwitchId, pState);
		}

		/// <summary>
		/// Defaults to switch 0 so that single-switch devices can omit the id; subclasses may
		/// override.
		/// </summary>
		public virtual void SwitchOff(SwitchId pSwitchId = SwitchId.Switch0)
		{
			SetSwitch(pSwitchId, SwitchState.Off);
		}

		public virtual void SwitchOn(SwitchId pSwitchId = SwitchId.Switch0)
		{
			SetSwitch(pSwitchId, SwitchState.On);
		}

		public virtual SwitchState GetSwitchState(SwitchId pSwitchId = SwitchId.Switch0)
		{
			return GetSwitch(pSwitchId);
		}
	}
}
