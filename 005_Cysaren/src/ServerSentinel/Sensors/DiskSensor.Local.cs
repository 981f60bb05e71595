using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;

namespace Cysaren.ServerSentinel.Sensors
{
	public partial class DiskSensor
	{
		/// <summary>
		/// Checks the free space of a drive of the (remote) host through WMI: the logical disk whose
		/// device id is the drive letter of Path (e.g. "C:") is read with the sensor's credential.
		/// An unreachable host throws SocketException, missing rights UnauthorizedAccessException and
		/// WMI failures ManagementException; Check turns them into results.
		/// </summary>
		/// <returns>The result of the check.</returns>
		private CheckResult CheckDiskLocal()
		{
			DiskSensorData sensorData = this.SensorData as DiskSensorData;
			string deviceId = Path.Substring(0, 1).ToUpperInvariant() + ":";

			var session = new WmiSession(Host, Credential);
			Win32_LogicalDisk disk = session.Query<Win32_LogicalDisk>()
			                                .Select(d => d.DeviceID, d => d.FreeSpace, d => d.Size)
			                                .Where(d => d.DeviceID == deviceId)
			                                .FirstOrDefault();

			if (disk == null) {
				sensorData.Status = string.Format(CultureInfo.CurrentCulture, Properties.Resources.PathNotFound, Path);
				return new CheckResult(sensorData.Status, SensorStatus.ERROR);
			}

			long totalBytes = (long)disk.Size;
			long freeBytes = (long)disk.FreeSpace;
			sensorData.FreeBytes = freeBytes;
			sensorData.UsedBytes = totalBytes - freeBytes;
			sensorData.TotalBytes = totalBytes;
			return new CheckResult(SensorStatus.OK);
		}

		private static class NativeMethods
		{
			/// <summary>
			/// Free and total bytes of the disk holding the directory (a drive root or a UNC share,
			/// with a trailing backslash).
			/// </summary>
			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			[return: MarshalAs(UnmanagedType.Bool)]
			internal static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out long lpFreeBytesAvailable, out long lpTotalNumberOfBytes, out long lpTotalNumberOfFreeBytes);
		}
	}
}
