/*
 * Wraps three WMI raw performance classes from root\CIMV2 (memory, per-processor and per-process
 * counters) as typed C# objects. Each class takes a ManagementBaseObject and a WmiSession, passes
 * both to WmiWrapperBase, and exposes every counter as a read-only property that fetches the value
 * by its WMI property name through GetValue and casts it to a CLR type. The values are raw
 * counters, not rates or percentages. Callers must take two samples of the same instance and
 * combine the counter deltas with the Frequency_ and Timestamp_ properties to get rates.
 */
using System.ComponentModel;
using System.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// The attribute names the WMI namespace this class is found in, so it must match the namespace
    /// where Windows registers Win32_PerfRawData_PerfOS_Memory.
    /// </summary>
    [Namespace("root\\CIMV2")]
    public class Win32_PerfRawData_PerfOS_Memory : WmiWrapperBase
    {
        /// <summary>
        /// Holds no state of its own; every getter below reads through the base class from the
        /// object passed in here, so this wrapper reflects one sample taken when that object was
        /// retrieved.
        /// </summary>
        public Win32_PerfRawData_PerfOS_Memory(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }

        /// <summary>
        /// Each getter looks its value up by name on every access, and the cast type has to match
        /// the property's CIM type: uint64 counters unbox as ulong and uint32 counters as uint.
        /// </summary>
        public ulong AvailableBytes { get { return ((ulong)this.GetValue("AvailableBytes")); } }
        public ulong AvailableKBytes { get { return ((ulong)this.GetValue("AvailableKBytes")); } }
        public ulong AvailableMBytes { get { return ((ulong)this.GetValue("AvailableMBytes")); } }
        public ulong CacheBytes { get { return ((ulong)this.GetValue("CacheBytes")); } }
        public ulong CacheBytesPeak { get { return ((ulong)this.GetValue("CacheBytesPeak")); } }
        /// <summary>
        /// Per-second counters here are running totals: with PageFaultsPersec at 1000 then 1500 and
        /// Timestamp_PerfTime advancing by exactly one Frequency_PerfTime, the rate is (1500 -
        /// 1000) / 1 = 500 per second.
        /// </summary>
        public uint CacheFaultsPersec { get { return ((uint)this.GetValue("CacheFaultsPersec")); } }
        public string Caption { get { return ((string)this.GetValue("Caption")); } }
        public ulong CommitLimit { get { return ((ulong)this.GetValue("CommitLimit")); } }
        public ulong CommittedBytes { get { return ((ulong)this.GetValue("CommittedBytes")); } }
        public uint DemandZeroFaultsPersec { get { return ((uint)this.GetValue("DemandZeroFaultsPersec")); } }
        public string Description { get { return ((string)this.GetValue("Description")); } }
        public ulong FreeAndZeroPageListBytes { get { return ((ulong)this.GetValue("FreeAndZeroPageListBytes")); } }
        public uint FreeSystemPageTableEntries { get { return ((uint)this.GetValue("FreeSystemPageTableEntries")); } }
        /// <summary>
        /// Frequency_ and Timestamp_ properties supply the time bases for turning raw deltas into
        /// rates. PerfTime is the high-resolution counter, Sys100NS counts 100-nanosecond ticks,
        /// and Object belongs to the counter object itself.
        /// </summary>
        public ulong Frequency_Object { get { return ((ulong)this.GetValue("Frequency_Object")); } }
        public ulong Frequency_PerfTime { get { return ((ulong)this.GetValue("Frequency_PerfTime")); } }
        public ulong Frequency_Sys100NS { get { return ((ulong)this.GetValue("Frequency_Sys100NS")); } }
        public uint LongTermAverageStandbyCacheLifetimes { get { return ((uint)this.GetValue("LongTermAverageStandbyCacheLifetimes")); } }
        public ulong ModifiedPageListBytes { get { return ((ulong)this.GetValue("ModifiedPageListBytes")); } }
        /// <summary>
        /// Name has no Key attribute in this class, unlike the processor and process wrappers
        /// below, because WMI exposes this memory class as a single instance.
        /// </summary>
        public string Name { get { return ((string)this.GetValue("Name")); } }
        public uint PageFaultsPersec { get { return ((uint)this.GetValue("PageFaultsPersec")); } }
        public uint PageReadsPersec { get { return ((uint)this.GetValue("PageReadsPersec")); } }
        public uint PagesInputPersec { get { return ((uint)this.GetValue("PagesInputPersec")); } }
        public uint PagesOutputPersec { get { return ((uint)this.GetValue("PagesOutputPersec")); } }
        public uint PagesPersec { get { return ((uint)this.GetValue("PagesPersec")); } }
        public uint PageWritesPersec { get { return ((uint)this.GetValue("PageWritesPersec")); } }
        /// <summary>
        /// This counter is a raw fraction that is only meaningful divided by
        /// PercentCommittedBytesInUse_Base. For example, 3,000 over a base of 12,000 gives 3,000 /
        /// 12,000 * 100 = 25 percent.
        /// </summary>
        public uint PercentCommittedBytesInUse { get { return ((uint)this.GetValue("PercentCommittedBytesInUse")); } }
        public uint PercentCommittedBytesInUse_Base { get { return ((uint)this.GetValue("PercentCommittedBytesInUse_Base")); } }
        public uint PoolNonpagedAllocs { get { return ((uint)this.GetValue("PoolNonpagedAllocs")); } }
        public ulong PoolNonpagedBytes { get { return ((ulong)this.GetValue("PoolNonpagedBytes")); } }
        public uint PoolPagedAllocs { get { return ((uint)this.GetValue("PoolPagedAllocs")); } }
        public ulong PoolPagedBytes { get { return ((ulong)this.GetValue("PoolPagedBytes")); } }
        public ulong PoolPagedResidentBytes { get { return ((ulong)this.GetValue("PoolPagedResidentBytes")); } }
        public ulong StandbyCacheCoreBytes { get { return ((ulong)this.GetValue("StandbyCacheCoreBytes")); } }
        public ulong StandbyCacheNormalPriorityBytes { get { return ((ulong)this.GetValue("StandbyCacheNormalPriorityBytes")); } }
        public ulong StandbyCacheReserveBytes { get { return ((ulong)this.GetValue("StandbyCacheReserveBytes")); } }
        public ulong SystemCacheResidentBytes { get { return ((ulong)this.GetValue("SystemCacheResidentBytes")); } }
        public ulong SystemCodeResidentBytes { get { return ((ulong)this.GetValue("SystemCodeResidentBytes")); } }
        public ulong SystemCodeTotalBytes { get { return ((ulong)this.GetValue("SystemCodeTotalBytes")); } }
        public ulong SystemDriverResidentBytes { get { return ((ulong)this.GetValue("SystemDriverResidentBytes")); } }
        public ulong SystemDriverTotalBytes { get { return ((ulong)this.GetValue("SystemDriverTotalBytes")); } }
        /// <summary>
        /// These timestamps pair with the matching Frequency_ properties and are the denominators
        /// for any rate computed between two samples of this class.
        /// </summary>
        public ulong Timestamp_Object { get { return ((ulong)this.GetValue("Timestamp_Object")); } }
        public ulong Timestamp_PerfTime { get { return ((ulong)this.GetValue("Timestamp_PerfTime")); } }
        public ulong Timestamp_Sys100NS { get { return ((ulong)this.GetValue("Timestamp_Sys100NS")); } }
        public uint TransitionFaultsPersec { get { return ((uint)this.GetValue("TransitionFaultsPersec")); } }
        public uint TransitionPagesRePurposedPersec { get { return ((uint)this.GetValue("TransitionPagesRePurposedPersec")); } }
        public uint WriteCopiesPersec { get { return ((uint)this.GetValue("WriteCopiesPersec")); } }
    }

    /// <summary>
    /// Wraps one processor instance. WMI returns one row per logical processor plus an aggregate
    /// row, so a query through this class can yield several wrappers that differ by Name.
    /// </summary>
    [Namespace("root\\CIMV2")]
    public class Win32_PerfRawData_PerfOS_Processor : WmiWrapperBase
    {
        /// <summary>
        /// Like the memory wrapper, this only forwards the sampled object and session to
        /// WmiWrapperBase; the properties read from that same sample.
        /// </summary>
        public Win32_PerfRawData_PerfOS_Processor(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }

        /// <summary>
        /// C-state transition counts grow cumulatively, so a per-second figure needs two samples
        /// divided by the elapsed Timestamp_PerfTime over Frequency_PerfTime.
        /// </summary>
        public ulong C1TransitionsPersec { get { return ((ulong)this.GetValue("C1TransitionsPersec")); } }
        public ulong C2TransitionsPersec { get { return ((ulong)this.GetValue("C2TransitionsPersec")); } }
        public ulong C3TransitionsPersec { get { return ((ulong)this.GetValue("C3TransitionsPersec")); } }
        public string Caption { get { return ((string)this.GetValue("Caption")); } }
        public string Description { get { return ((string)this.GetValue("Description")); } }
        public uint DPCRate { get { return ((uint)this.GetValue("DPCRate")); } }
        public uint DPCsQueuedPersec { get { return ((uint)this.GetValue("DPCsQueuedPersec")); } }
        public ulong Frequency_Object { get { return ((ulong)this.GetValue("Frequency_Object")); } }
        public ulong Frequency_PerfTime { get { return ((ulong)this.GetValue("Frequency_PerfTime")); } }
        public ulong Frequency_Sys100NS { get { return ((ulong)this.GetValue("Frequency_Sys100NS")); } }
        public uint InterruptsPersec { get { return ((uint)this.GetValue("InterruptsPersec")); } }

        /// <summary>
        /// Name is the WMI key of this class, so it is what tells one processor row apart from
        /// another and lets samples taken at different times be paired for delta calculations.
        /// </summary>
        [Key()] public string Name { get { return ((string)this.GetValue("Name")); } }

        /// <summary>
        /// The Percent properties are accumulated 100-nanosecond tick counts, not percentages. They
        /// become percentages only when their change between two samples is compared with the
        /// change in Timestamp_Sys100NS.
        /// </summary>
        public ulong PercentC1Time { get { return ((ulong)this.GetValue("PercentC1Time")); } }
        public ulong PercentC2Time { get { return ((ulong)this.GetValue("PercentC2Time")); } }
        public ulong PercentC3Time { get { return ((ulong)this.GetValue("PercentC3Time")); } }
        public ulong PercentDPCTime { get { return ((ulong)this.GetValue("PercentDPCTime")); } }
        public ulong PercentIdleTime { get { return ((ulong)this.GetValue("PercentIdleTime")); } }
        public ulong PercentInterruptTime { get { return ((ulong)this.GetValue("PercentInterruptTime")); } }
        public ulong PercentPrivilegedTime { get { return ((ulong)this.GetValue("PercentPrivilegedTime")); } }
        /// <summary>
        /// Declared as ulong to hold the 64-bit tick count; reading it alone, without a second
        /// sample, yields an ever-growing number rather than a value between 0 and 100.
        /// </summary>
        public ulong PercentProcessorTime { get { return ((ulong)this.GetValue("PercentProcessorTime")); } }
        public ulong PercentUserTime { get { return ((ulong)this.GetValue("PercentUserTime")); } }
        public ulong Timestamp_Object { get { return ((ulong)this.GetValue("Timestamp_Object")); } }
        public ulong Timestamp_PerfTime { get { return ((ulong)this.GetValue("Timestamp_PerfTime")); } }
        public ulong Timestamp_Sys100NS { get { return ((ulong)this.GetValue("Timestamp_Sys100NS")); } }
    }
 
    /// <summary>
    /// Wraps one process instance from the PerfProc provider, with one row per running process and
    /// aggregate rows, each keyed by Name.
    /// </summary>
    [Namespace("root\\CIMV2")]
    public class Win32_PerfRawData_PerfProc_Process : WmiWrapperBase
    {
        /// <summary>
        /// Forwards the sampled object and session unchanged; as in the other wrappers, the values
        /// never refresh on their own.
        /// </summary>
        public Win32_PerfRawData_PerfProc_Process(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }

        public string Caption { get { return ((string)this.GetValue("Caption")); } }
        /// <summary>
        /// CreatingProcessID and IDProcess are plain uint32 identifiers, not counters, so they can
        /// be read directly from a single sample.
        /// </summary>
        public uint CreatingProcessID { get { return ((uint)this.GetValue("CreatingProcessID")); } }
        public string Description { get { return ((string)this.GetValue("Description")); } }
        /// <summary>
        /// ElapsedTime is a start timestamp in the Timestamp_Object time base. The age is
        /// (Timestamp_Object - ElapsedTime) / Frequency_Object, so 5,000,000,000 minus
        /// 4,000,000,000 at 10,000,000 per second gives 100 seconds.
        /// </summary>
        public ulong ElapsedTime { get { return ((ulong)this.GetValue("ElapsedTime")); } }
        public ulong Frequency_Object { get { return ((ulong)this.GetValue("Frequency_Object")); } }
        public ulong Frequency_PerfTime { get { return ((ulong)this.GetValue("Frequency_PerfTime")); } }
        public ulong Frequency_Sys100NS { get { return ((ulong)this.GetValue("Frequency_Sys100NS")); } }
        public uint HandleCount { get { return ((uint)this.GetValue("HandleCount")); } }
        public uint IDProcess { get { return ((uint)this.GetValue("IDProcess")); } }
        /// <summary>
        /// The IO counters are cumulative 64-bit totals of operations or bytes; rates come from
        /// deltas between two samples of the same Name.
        /// </summary>
        public ulong IODataBytesPersec { get { return ((ulong)this.GetValue("IODataBytesPersec")); } }
        public ulong IODataOperationsPersec { get { return ((ulong)this.GetValue("IODataOperationsPersec")); } }
        public ulong IOOtherBytesPersec { get { return ((ulong)this.GetValue("IOOtherBytesPersec")); } }
        public ulong IOOtherOperationsPersec { get { return ((ulong)this.GetValue("IOOtherOperationsPersec")); } }
        public ulong IOReadBytesPersec { get { return ((ulong)this.GetValue("IOReadBytesPersec")); } }
        public ulong IOReadOperationsPersec { get { return ((ulong)this.GetValue("IOReadOperationsPersec")); } }
        public ulong IOWriteBytesPersec { get { return ((ulong)this.GetValue("IOWriteBytesPersec")); } }
        public ulong IOWriteOperationsPersec { get { return ((ulong)this.GetValue("IOWriteOperationsPersec")); } }

        /// <summary>
        /// Name is this class's WMI key. Processes that share an executable name appear with
        /// distinct Name values, so IDProcess is needed to map a row to a specific process.
        /// </summary>
        [Key()] public string Name { get { return ((string)this.GetValue("Name")); } }

        public uint PageFaultsPersec { get { return ((uint)this.GetValue("PageFaultsPersec")); } }
        /// <summary>
        /// Byte-sized values such as PageFileBytes, PrivateBytes and VirtualBytes are current
        /// gauges, not running totals, so a single sample is enough to read them.
        /// </summary>
        public ulong PageFileBytes { get { return ((ulong)this.GetValue("PageFileBytes")); } }
        public ulong PageFileBytesPeak { get { return ((ulong)this.GetValue("PageFileBytesPeak")); } }
        public ulong PercentPrivilegedTime { get { return ((ulong)this.GetValue("PercentPrivilegedTime")); } }
        public ulong PercentProcessorTime { get { return ((ulong)this.GetValue("PercentProcessorTime")); } }
        public ulong PercentUserTime { get { return ((ulong)this.GetValue("PercentUserTime")); } }
        /// <summary>
        /// Here the pool sizes are uint, while the memory wrapper declares its pool byte counts as
        /// ulong; each cast follows the CIM type its own class reports, so the two are not
        /// interchangeable.
        /// </summary>
        public uint PoolNonpagedBytes { get { return ((uint)this.GetValue("PoolNonpagedBytes")); } }
        public uint PoolPagedBytes { get { return ((uint)this.GetValue("PoolPagedBytes")); } }
        public uint PriorityBase { get { return ((uint)this.GetValue("PriorityBase")); } }
        public ulong PrivateBytes { get { return ((ulong)this.GetValue("PrivateBytes")); } }
        public uint ThreadCount { get { return ((uint)this.GetValue("ThreadCount")); } }
        /// <summary>
        /// These timestamps give the time base for this process's rate and percent counters,
        /// including the Timestamp_Object used with ElapsedTime.
        /// </summary>
        public ulong Timestamp_Object { get { return ((ulong)this.GetValue("Timestamp_Object")); } }
        public ulong Timestamp_PerfTime { get { return ((ulong)this.GetValue("Timestamp_PerfTime")); } }
        public ulong Timestamp_Sys100NS { get { return ((ulong)this.GetValue("Timestamp_Sys100NS")); } }
        public ulong VirtualBytes { get { return ((ulong)this.GetValue("VirtualBytes")); } }
        public ulong VirtualBytesPeak { get { return ((ulong)this.GetValue("VirtualBytesPeak")); } }
        /// <summary>
        /// Working-set values are gauges of current or peak size in bytes and need no second
        /// sample, unlike the Persec and Percent properties above.
        /// </summary>
        public ulong WorkingSet { get { return ((ulong)this.GetValue("WorkingSet")); } }
        public ulong WorkingSetPeak { get { return ((ulong)this.GetValue("WorkingSetPeak")); } }
        public ulong WorkingSetPrivate { get { return ((ulong)this.GetValue("WorkingSetPrivate")); } }
    }

}
