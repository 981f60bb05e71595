using System.Collections.Generic;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the sensor repository.
	/// </summary>
	public class SensorRepositoryChangedEventArgs : RepositoryChangedEventArgs<ISensorRepository, Sensor>
	{
		public SensorRepositoryChangedEventArgs(ISensorRepository pRepository, RepositoryChangedAction pAction, IEnumerable<Sensor> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
