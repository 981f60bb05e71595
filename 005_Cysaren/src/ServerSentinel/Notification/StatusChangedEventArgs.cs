using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Notification
{
	/// <summary>
	/// Carries one sensor's status transition; OldStatus is null when there was no earlier status
	/// to compare with.
	/// </summary>
	public class StatusChangedEventArgs : EventArgs
	{
		#region Properties and Indexers
		///<summary>
		///  Gets the new status.
		///</summary>
		///<value>
		///  The new status.
		///</value>
		public SensorStatus NewStatus { get; }

		///<summary>
		///  Gets the old status.
		///</summary>
		///<value>
		///  The old status.
		///</value>
		public SensorStatus? OldStatus { get; }

		///<summary>
		///  Gets the sensor that notifies us of its status change.
		///</summary>
		///<value>
		///  The sensor.
		///</value>
		public Sensor Sensor { get; }
		#endregion

		///<summary>
		///  Initializes a new instance of the <see cref="StatusChangedEventArgs" /> class.
		///</summary>
		///<param name="pSensor">The sensor.</param>
		///<param name="pOldStatus">The old status.</param>
		///<param name="pNewStatus">The new status.</param>
		public StatusChangedEventArgs(Sensor pSensor, SensorStatus? pOldStatus, SensorStatus pNewStatus)
		{
			Sensor = pSensor;
			OldStatus = pOldStatus;
			NewStatus = pNewStatus;
		}
	}
}
