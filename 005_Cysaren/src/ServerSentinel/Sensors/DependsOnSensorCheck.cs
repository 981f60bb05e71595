using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// A sensor runs only while the sensor it depends on is active and its last check was neither an
	/// error nor a warning. Holds no state, so one instance serves all sensors.
	/// </summary>
	public class DependsOnSensorCheck : IDependsOnSensorCheck
	{
		#region Public functions

		/// <summary>   Query if pParentSensor is parent sensor ok; a sensor without parent always is. </summary>
		public bool IsParentSensorOk(Sensor pParentSensor)
		{
			if (pParentSensor == null)
				return true;

			// The repository's instance carries the last status of the running service.
			var lRepository = WatchConfig.Instance.SensorRepository;
			Sensor lParent = lRepository != null && lRepository.ContainsGuid(pParentSensor.Guid) ? lRepository[pParentSensor.Guid] : pParentSensor;

			if (lParent.State != SensorState.Activated)
				return false;

			return lParent.LastStatus != SensorStatus.ERROR && lParent.LastStatus != SensorStatus.WARNING;
		}

		#endregion
	}
}
