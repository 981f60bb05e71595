using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Utils;

namespace Cysaren.ServerSentinel.Sensors
{
	public static class SensorDataExtensions
	{
		/// <summary>
		///   Creates a copy of the data object that is of the type that is the base type of the result of the sensor.
		/// </summary>
		/// <param name="pSensorData"> The data object to be copied. </param>
		/// <returns> A copy of the data object with all properties shallow copied to the base type. </returns>
		public static SensorData ConvertToBaseType(this ICompilerServiceGenerated pSensorData)
		{
			// The runtime type is expected to be a generated subclass, so its direct base type is
			// the concrete sensor data type to copy into.
			var sensorBaseType = pSensorData.GetType().BaseType;
			// The new instance must be assignable to SensorData, or the cast inside the call
			// fails.
			var sensorBaseData = DataOperation.InstantiateType<SensorData>(sensorBaseType);

			//we can only copy back to the base object type, all props there are auto complete in the IDE
			DataOperation.ShallowCopyObjectToBaseType((SensorData)pSensorData, sensorBaseData);

			// Only properties declared on the base type are carried over, and the copy is shallow,
			// so reference values are shared with the original.
			return sensorBaseData;
		}
	}
}
