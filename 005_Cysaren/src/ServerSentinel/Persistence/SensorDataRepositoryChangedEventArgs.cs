using System.Collections.Generic;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the sensor data repository.
	/// </summary>
	public class SensorDataRepositoryChangedEventArgs : RepositoryChangedEventArgs<SensorDataRepository, SensorData>
	{
		public SensorDataRepositoryChangedEventArgs(SensorDataRepository pRepository, RepositoryChangedAction pAction, IEnumerable<SensorData> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
