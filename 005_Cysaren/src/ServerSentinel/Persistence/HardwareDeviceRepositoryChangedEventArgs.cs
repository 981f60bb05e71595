using System.Collections.Generic;
using Cysaren.ServerSentinel.Devices;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the hardware device repository.
	/// </summary>
	public class HardwareDeviceRepositoryChangedEventArgs : RepositoryChangedEventArgs<IHardwareDeviceRepository, IDevice>
	{
		public HardwareDeviceRepositoryChangedEventArgs(IHardwareDeviceRepository pRepository, RepositoryChangedAction pAction, IEnumerable<IDevice> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
