// Stand-in for the maker's framework, Jam.Win32Wrapper.NvmeHealthInfoLog: the NVMe SMART / health
// information log page (log identifier 02h); the 128-bit counters are given by their low 64 bits.
using System;

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// The SMART / health information of an NVMe drive.
	/// </summary>
	public sealed class NvmeHealthInfoLog
	{
		internal NvmeHealthInfoLog(byte[] pPage)
		{
			if (pPage == null || pPage.Length < 512)
				throw new ArgumentException("The health log page has 512 bytes.", nameof(pPage));
			CriticalWarning = new NvmeCriticalWarning(pPage[0]);
			CompositeTemperatureCelsius = BitConverter.ToUInt16(pPage, 1) - 273;
			AvailableSpare = pPage[3];
			AvailableSpareThreshold = pPage[4];
			PercentageUsed = pPage[5];
			DataUnitsRead = BitConverter.ToUInt64(pPage, 32);
			DataUnitsWritten = BitConverter.ToUInt64(pPage, 48);
			HostReadCommands = BitConverter.ToUInt64(pPage, 64);
			HostWriteCommands = BitConverter.ToUInt64(pPage, 80);
			ControllerBusyTime = BitConverter.ToUInt64(pPage, 96);
			PowerCycles = BitConverter.ToUInt64(pPage, 112);
			PowerOnHours = BitConverter.ToUInt64(pPage, 128);
			UnsafeShutdowns = BitConverter.ToUInt64(pPage, 144);
			MediaErrors = BitConverter.ToUInt64(pPage, 160);
			ErrorInfoLogEntries = BitConverter.ToUInt64(pPage, 176);
		}

		public NvmeCriticalWarning CriticalWarning { get; private set; }
		public int CompositeTemperatureCelsius { get; private set; }
		public byte AvailableSpare { get; private set; }
		public byte AvailableSpareThreshold { get; private set; }
		public byte PercentageUsed { get; private set; }
		public ulong DataUnitsRead { get; private set; }
		public ulong DataUnitsWritten { get; private set; }
		public ulong HostReadCommands { get; private set; }
		public ulong HostWriteCommands { get; private set; }
		public ulong ControllerBusyTime { get; private set; }
		public ulong PowerCycles { get; private set; }
		public ulong PowerOnHours { get; private set; }
		public ulong UnsafeShutdowns { get; private set; }
		public ulong MediaErrors { get; private set; }
		public ulong ErrorInfoLogEntries { get; private set; }
	}
}
