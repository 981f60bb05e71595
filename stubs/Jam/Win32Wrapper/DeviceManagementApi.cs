// Stand-in for the maker's framework, Jam.Win32Wrapper.DeviceManagementApi. Windows asks the storage
// driver for the NVMe health log; the nearest thing this system does is the NVMe admin command
// Get Log Page (02h) through the Linux NVMe driver (ioctl NVME_IOCTL_ADMIN_CMD on /dev/nvmeN, which
// needs the rights to open the device).
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// Queries of storage devices.
	/// </summary>
	public static class DeviceManagementApi
	{
		private const uint NvmeIoctlAdminCommand = 0xC0484E41;
		private const byte GetLogPage = 0x02;
		private const uint HealthInformationLog = 0x02;
		private const int LogPageSize = 512;
		private const int O_RDONLY = 0;

		[StructLayout(LayoutKind.Sequential)]
		private struct NvmeAdminCommand
		{
			public byte Opcode;
			public byte Flags;
			public ushort Reserved1;
			public uint NamespaceId;
			public uint Cdw2;
			public uint Cdw3;
			public ulong Metadata;
			public ulong Address;
			public uint MetadataLength;
			public uint DataLength;
			public uint Cdw10;
			public uint Cdw11;
			public uint Cdw12;
			public uint Cdw13;
			public uint Cdw14;
			public uint Cdw15;
			public uint TimeoutMs;
			public uint Result;
		}

		/// <summary>
		/// Reads the SMART / health log of the NVMe drive <paramref name="pDeviceId"/>: a device path
		/// (/dev/nvme0, /dev/nvme0n1) or a Windows id \\.\PHYSICALDRIVEn, taken as the n-th NVMe controller.
		/// </summary>
		/// <exception cref="Win32Exception">The device could not be opened or read.</exception>
		/// <exception cref="PlatformNotSupportedException">The system has no such query.</exception>
		public static NvmeHealthInfoLog ReadSmartFromNvme(string pDeviceId)
		{
			if (Environment.OSVersion.Platform != PlatformID.Unix)
				throw new PlatformNotSupportedException("The NVMe health log is read through the Linux NVMe driver.");
			string lDevice = ToDevicePath(pDeviceId);
			int lHandle = open(lDevice, O_RDONLY);
			if (lHandle < 0)
				throw new Win32Exception(Marshal.GetLastWin32Error(), "Could not open " + lDevice + ".");
			IntPtr lBuffer = Marshal.AllocHGlobal(LogPageSize);
			try
			{
				var lCommand = new NvmeAdminCommand
				{
					Opcode = GetLogPage,
					NamespaceId = 0xFFFFFFFF,
					Address = (ulong)lBuffer.ToInt64(),
					DataLength = LogPageSize,
					Cdw10 = HealthInformationLog | ((LogPageSize / 4 - 1) << 16)
				};
				if (ioctl(lHandle, new UIntPtr(NvmeIoctlAdminCommand), ref lCommand) < 0)
					throw new Win32Exception(Marshal.GetLastWin32Error(), "Could not read the health log of " + lDevice + ".");
				var lPage = new byte[LogPageSize];
				Marshal.Copy(lBuffer, lPage, 0, LogPageSize);
				return new NvmeHealthInfoLog(lPage);
			}
			finally
			{
				Marshal.FreeHGlobal(lBuffer);
				close(lHandle);
			}
		}

		private static string ToDevicePath(string pDeviceId)
		{
			if (string.IsNullOrEmpty(pDeviceId))
				throw new ArgumentException("No device given.", nameof(pDeviceId));
			if (pDeviceId.StartsWith("/dev/", StringComparison.Ordinal))
				return pDeviceId;
			Match lMatch = Regex.Match(pDeviceId, @"PHYSICALDRIVE(\d+)$", RegexOptions.IgnoreCase);
			if (lMatch.Success)
				return "/dev/nvme" + lMatch.Groups[1].Value;
			throw new ArgumentException("Unknown device " + pDeviceId + ".", nameof(pDeviceId));
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string pPath, int pFlags);

		[DllImport("libc", SetLastError = true)]
		private static extern int close(int pHandle);

		[DllImport("libc", SetLastError = true)]
		private static extern int ioctl(int pHandle, UIntPtr pRequest, ref NvmeAdminCommand pCommand);
	}
}
