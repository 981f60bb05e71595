using System;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Editors
{
	public partial class EditSensorDisk
	{
		/// <summary>
		/// Fills the drive list with the fixed disks of the sensor's host (read through WMI). When
		/// the host cannot be read the list is emptied; with pShowErrors the reason is shown to the
		/// user, otherwise (e.g. while a sensor is loaded) it is passed over silently.
		/// </summary>
		private void UpdateDriveList(bool pShowErrors)
		{
			DiskSensor _Sensor = SentinelObject as DiskSensor;
			if (_Sensor == null || string.IsNullOrEmpty(_Sensor.Host))
				return;

			Cursor _PreviousCursor = Cursor;
			Cursor = Cursors.WaitCursor;
			inDrive.BeginUpdate();
			try
			{
				inDrive.Items.Clear();
				inDrive.Items.AddRange(FetchVolumes(_Sensor).Cast<object>().ToArray());
			}
			catch (Exception _Exception)
			{
				if (pShowErrors)
					MessageBox.Show(this, _Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				inDrive.EndUpdate();
				Cursor = _PreviousCursor;
			}
		}
	}
}
