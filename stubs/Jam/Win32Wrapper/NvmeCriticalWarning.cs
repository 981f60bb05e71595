// Stand-in for the maker's framework, Jam.Win32Wrapper.NvmeCriticalWarning: the critical warning byte
// of the NVMe SMART / health information log.

namespace Jam.Win32Wrapper
{
	/// <summary>
	/// The critical warnings an NVMe controller reports.
	/// </summary>
	public struct NvmeCriticalWarning
	{
		private readonly byte mValue;

		/// <summary>
		/// The warnings of the byte <paramref name="pValue"/>.
		/// </summary>
		public NvmeCriticalWarning(byte pValue)
		{
			mValue = pValue;
		}

		/// <summary>Whether any warning is set.</summary>
		public bool HasCriticalWarning { get { return (mValue & 0x1F) != 0; } }

		/// <summary>The available spare space is below its threshold (bit 0).</summary>
		public bool AvailableSpaceLow { get { return (mValue & 0x01) != 0; } }

		/// <summary>A temperature is above or below its threshold (bit 1).</summary>
		public bool TemperatureThreshold { get { return (mValue & 0x02) != 0; } }

		/// <summary>Reliability is degraded by media errors (bit 2).</summary>
		public bool ReliabilityDegraded { get { return (mValue & 0x04) != 0; } }

		/// <summary>The media is read-only (bit 3).</summary>
		public bool ReadOnly { get { return (mValue & 0x08) != 0; } }

		/// <summary>The volatile memory backup device failed (bit 4).</summary>
		public bool VolatileMemoryBackupDeviceFailed { get { return (mValue & 0x10) != 0; } }

		public override string ToString()
		{
			return "0x" + mValue.ToString("X2");
		}
	}
}
