using System;
using System.IO;
using System.Linq;
using System.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    // Module Path: root\CIMV2
    [Namespace(@"root\CIMV2")]
    public class Win32_PerfRawData_PerfDisk_PhysicalDisk : WmiWrapperBase
    {
        /// <summary>
        /// The values here are raw counter samples, not rates or averages. A usable figure needs
        /// two samples and a difference: for example, (value2 - value1) / (base2 - base1), or
        /// divided by the timestamp delta over a frequency.
        /// </summary>
        public Win32_PerfRawData_PerfDisk_PhysicalDisk(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>avgdiskbytes/read is the average number of bytes transferred from the disk during read operations.</summary>
        public UInt64 AvgDiskBytesPerRead { get { return (UInt64)GetValue("AvgDiskBytesPerRead"); } }

        /// <summary>
        /// Denominator for AvgDiskBytesPerRead. If 1,000,000 bytes are read across 250 reads
        /// between two samples, the average is 1,000,000 / 250 = 4000 bytes per read. A zero base
        /// delta means no reads happened, and dividing by it must be avoided.
        /// </summary>
        public UInt32 AvgDiskBytesPerRead_Base { get { return (UInt32)GetValue("AvgDiskBytesPerRead_Base"); } }

        /// <summary>
        /// Raw numerator of the average bytes per transfer (reads plus writes); it is meaningless
        /// on its own without AvgDiskBytesPerTransfer_Base.
        /// </summary>
        public UInt64 AvgDiskBytesPerTransfer { get { return (UInt64)GetValue("AvgDiskBytesPerTransfer"); } }

        /// <summary>
        /// Count of transfers used to divide the AvgDiskBytesPerTransfer delta; the same zero-delta
        /// caution applies.
        /// </summary>
        public UInt32 AvgDiskBytesPerTransfer_Base { get { return (UInt32)GetValue("AvgDiskBytesPerTransfer_Base"); } }

        /// <summary>avgdiskbytes/write is the average number of bytes transferred to the disk during write operations.</summary>
        public UInt64 AvgDiskBytesPerWrite { get { return (UInt64)GetValue("AvgDiskBytesPerWrite"); } }

        /// <summary>
        /// Divisor for the AvgDiskBytesPerWrite delta, in the same pattern as the read base.
        /// </summary>
        public UInt32 AvgDiskBytesPerWrite_Base { get { return (UInt32)GetValue("AvgDiskBytesPerWrite_Base"); } }

        /// <summary>
        /// Accumulated queue-length figure; divide its delta by the elapsed time taken from
        /// Timestamp_Sys100NS to get the average queue length.
        /// </summary>
        public UInt64 AvgDiskQueueLength { get { return (UInt64)GetValue("AvgDiskQueueLength"); } }

        /// <summary>avgdiskqueuelength/read is the average number of read requests that were queued for the selected disk during the sample interval</summary>
        public UInt64 AvgDiskReadQueueLength { get { return (UInt64)GetValue("AvgDiskReadQueueLength"); } }

        /// <summary>avgdisksec/read is the average time, in seconds, of a disk read.</summary>
        public UInt32 AvgDisksecPerRead { get { return (UInt32)GetValue("AvgDisksecPerRead"); } }

        /// <summary>
        /// Count of reads for AvgDisksecPerRead. Divide the tick delta by this delta, then by
        /// Frequency_PerfTime, to get seconds; the numerator is only 32-bit here, so it may wrap
        /// between samples.
        /// </summary>
        public UInt32 AvgDisksecPerRead_Base { get { return (UInt32)GetValue("AvgDisksecPerRead_Base"); } }

        /// <summary>
        /// Raw tick sum over all transfers; it is turned into seconds the same way as
        /// AvgDisksecPerRead.
        /// </summary>
        public UInt32 AvgDisksecPerTransfer { get { return (UInt32)GetValue("AvgDisksecPerTransfer"); } }

        /// <summary>
        /// Transfer count used to divide the AvgDisksecPerTransfer delta.
        /// </summary>
        public UInt32 AvgDisksecPerTransfer_Base { get { return (UInt32)GetValue("AvgDisksecPerTransfer_Base"); } }

        /// <summary>avgdisksec/write is the average time, in seconds, of a disk write.</summary>
        public UInt32 AvgDisksecPerWrite { get { return (UInt32)GetValue("AvgDisksecPerWrite"); } }

        /// <summary>
        /// Write count used to divide the AvgDisksecPerWrite delta.
        /// </summary>
        public UInt32 AvgDisksecPerWrite_Base { get { return (UInt32)GetValue("AvgDisksecPerWrite_Base"); } }

        /// <summary>avgdiskqueuelength/write is the average number of write requests that were queued for the selected disk during the sample interval</summary>
        public UInt64 AvgDiskWriteQueueLength { get { return (UInt64)GetValue("AvgDiskWriteQueueLength"); } }

        /// <summary>Short description of the object - a one-line string.</summary>
        public String Caption { get { return (String)GetValue("Caption"); } }

        /// <summary>currentdiskqueue is the number of requests outstanding in the disk at the time the performance data is collected. This includes requests in service at the time of the snapshot, as well as requests queued for the disk. A sustained queue length greater than 2 during peak usage can indicate a disk bottleneck</summary>
        public UInt32 CurrentDiskQueueLength { get { return (UInt32)GetValue("CurrentDiskQueueLength"); } }

        /// <summary>Description of the object.</summary>
        public String Description { get { return (String)GetValue("Description"); } }

        /// <summary>diskbytes/sec is the rate bytes are transferred to or from the disk during write or read operations.</summary>
        public UInt64 DiskBytesPersec { get { return (UInt64)GetValue("DiskBytesPersec"); } }

        /// <summary>diskbytes/read is the rate bytes are transferred from the disk during read operations.</summary>
        public UInt64 DiskReadBytesPersec { get { return (UInt64)GetValue("DiskReadBytesPersec"); } }

        /// <summary>Is the rate of read operations on the disk.</summary>
        public UInt32 DiskReadsPersec { get { return (UInt32)GetValue("DiskReadsPersec"); } }

        /// <summary>Is the rate of disk writes and reads per second.</summary>
        public UInt32 DiskTransfersPersec { get { return (UInt32)GetValue("DiskTransfersPersec"); } }

        /// <summary>diskbytes/write is the rate bytes are transferred to the disk during write operations</summary>
        public UInt64 DiskWriteBytesPersec { get { return (UInt64)GetValue("DiskWriteBytesPersec"); } }

        /// <summary>diskwrite/sec is the rate of write operations on the disk</summary>
        public UInt32 DiskWritesPersec { get { return (UInt32)GetValue("DiskWritesPersec"); } }

        /// <summary>
        /// Ticks per second for Timestamp_Object; it pairs only with that timestamp.
        /// </summary>
        public UInt64 Frequency_Object { get { return (UInt64)GetValue("Frequency_Object"); } }

        /// <summary>
        /// Ticks per second for Timestamp_PerfTime and for the disk-time tick counters. For
        /// example, a delta of 20,000 ticks at 10,000,000 per second equals 2 ms.
        /// </summary>
        public UInt64 Frequency_PerfTime { get { return (UInt64)GetValue("Frequency_PerfTime"); } }

        /// <summary>
        /// Ticks per second for Timestamp_Sys100NS; since that clock counts 100 ns units, this is
        /// normally 10,000,000.
        /// </summary>
        public UInt64 Frequency_Sys100NS { get { return (UInt64)GetValue("Frequency_Sys100NS"); } }

        /// <summary>The name of the object is the instance number of the physical disk being monitored.</summary>
        [Key]
        public String Name { get { return (String)GetValue("Name"); } }

        /// <summary>percentdisktime/read is the percentage of elapsed time that the selected disk drive is busy servicing read requests.</summary>
        public UInt64 PercentDiskReadTime { get { return (UInt64)GetValue("PercentDiskReadTime"); } }

        /// <summary>
        /// Elapsed-time base for PercentDiskReadTime. The percentage is 100 × the counter delta
        /// divided by this delta.
        /// </summary>
        public UInt64 PercentDiskReadTime_Base { get { return (UInt64)GetValue("PercentDiskReadTime_Base"); } }

        /// <summary>
        /// Raw busy-time counter; combine it with PercentDiskTime_Base to get a percentage, which
        /// can go above 100 on multi-spindle devices.
        /// </summary>
        public UInt64 PercentDiskTime { get { return (UInt64)GetValue("PercentDiskTime"); } }

        /// <summary>
        /// Divisor for the PercentDiskTime delta.
        /// </summary>
        public UInt64 PercentDiskTime_Base { get { return (UInt64)GetValue("PercentDiskTime_Base"); } }

        /// <summary>percentdisktime/write is the percentage of elapsed time that the selected disk drive is busy servicing write requests</summary>
        public UInt64 PercentDiskWriteTime { get { return (UInt64)GetValue("PercentDiskWriteTime"); } }

        /// <summary>
        /// Divisor for the PercentDiskWriteTime delta.
        /// </summary>
        public UInt64 PercentDiskWriteTime_Base { get { return (UInt64)GetValue("PercentDiskWriteTime_Base"); } }

        /// <summary>percentidletime is the percentage of time during the sample interval that the disk was idle</summary>
        public UInt64 PercentIdleTime { get { return (UInt64)GetValue("PercentIdleTime"); } }

        /// <summary>
        /// Divisor for the PercentIdleTime delta; 100 × idle delta / base delta gives the
        /// percentage idle.
        /// </summary>
        public UInt64 PercentIdleTime_Base { get { return (UInt64)GetValue("PercentIdleTime_Base"); } }

        /// <summary>Number of logical I/O divided into multiple physical I/O. For example, a 256 Kb I/O might be divided into 64 Kb requests because of controller limitations. This counter does not refer to file system I/O.</summary>
        public UInt32 SplitIOPerSec { get { return (UInt32)GetValue("SplitIOPerSec"); } }

        /// <summary>Is the sample time stamp in units of the object's timebase.</summary>
        public UInt64 Timestamp_Object { get { return (UInt64)GetValue("Timestamp_Object"); } }

        /// <summary>Performance Timestamp</summary>
        public UInt64 Timestamp_PerfTime { get { return (UInt64)GetValue("Timestamp_PerfTime"); } }

        /// <summary>Is the sample time in 100 nanosecond units</summary>
        public UInt64 Timestamp_Sys100NS { get { return (UInt64)GetValue("Timestamp_Sys100NS"); } }
    }
}
