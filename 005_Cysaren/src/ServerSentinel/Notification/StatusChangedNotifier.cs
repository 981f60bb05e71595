using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Notification
{
	public static class StatusChangedNotifier
	{
		///<summary>
		///  Is raised when the status of a sensor is detected to have changed.
		///</summary>
		public static event EventHandler<StatusChangedEventArgs> StatusChanged;

		///<summary>
		///  Notify event listeners of a status change.
		///</summary>
		public static void Notify(Sensor pSensor, SensorStatus? pOldStatus, SensorStatus pNewStatus)
		{
			var handler = StatusChanged;
			// The handler is copied first so an unsubscribe on another thread between the check
			// and the call can't cause a null reference; the sensor is passed as sender.
			handler?.Invoke(pSensor, new StatusChangedEventArgs(pSensor, pOldStatus, pNewStatus));
		}
	}
}
