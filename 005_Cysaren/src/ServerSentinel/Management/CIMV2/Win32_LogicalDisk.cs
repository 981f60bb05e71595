using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    // Module Path: ROOT\CIMV2
    [Namespace(@"ROOT\CIMV2")]
    public class Win32_LogicalDisk : WmiWrapperBase
    {
        /// <summary>
        /// Wraps one Win32_LogicalDisk instance and the session it came from; every property reads
        /// the wrapped object by name and casts it, so a property the provider leaves null makes
        /// the value-type casts fail rather than return a default.
        /// </summary>
        public Win32_LogicalDisk(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>Indicates that the logical disk has read, write, and delete rights. Access restrictions were read from information provided by the disk driver.
        /// Share rights are provided if the type of disk is a logical disk (for example, a component of a fault-tolerant system).
        /// If the type of disk is a logical disk that has physical disks as components, by default, read-only access is available.</summary>
        public UInt16 Access { get { return (UInt16)GetValue("Access"); } }

        /// <summary>Current status of the device.</summary>
        public UInt16 Availability { get { return (UInt16)GetValue("Availability"); } }

        /// <summary>Block size of the volume in bytes. The Availability qualifier must have the value "Not Available" (1)
        /// for this property to be valid</summary>
        public UInt64 BlockSize { get { return (UInt64)GetValue("BlockSize"); } }

        /// <summary>Short description of the object - a one-line string.</summary>
        public String Caption { get { return (String)GetValue("Caption"); } }

        /// <summary>Whether the volume is compressed.</summary>
        public Boolean Compressed { get { return (Boolean)GetValue("Compressed"); } }

        /// <summary>Error code that the Win32 ConfigManager returns when it tries to connect a device to the computer.</summary>
        public UInt32 ConfigManagerErrorCode { get { return (UInt32)GetValue("ConfigManagerErrorCode"); } }

        /// <summary>Whether the drive is using the machine or user ConfigManager values.</summary>
        public Boolean ConfigManagerUserConfig { get { return (Boolean)GetValue("ConfigManagerUserConfig"); } }

        /// <summary>Name of the first concrete class to appear in the inheritance chain used in the creation of an instance. When used with other key properties of the class, the property allows all instances of this class and its subclasses to be uniquely identified.</summary>
        public String CreationClassName { get { return (String)GetValue("CreationClassName"); } }

        /// <summary>Description of the object.</summary>
        public String Description { get { return (String)GetValue("Description"); } }

        /// <summary>Drive letter that identifies the logical disk. It can only be a single letter, a colon, and a backslash (for example, "A:").</summary>
        [Key]
        public String DeviceID { get { return (String)GetValue("DeviceID"); } }

        /// <summary>Type of drive that this logical disk represents.</summary>
        public DriveType DriveType { get { return (DriveType)GetValue("DriveType"); } }

        /// <summary>True if the error reported in LastErrorCode is now cleared.</summary>
        public Boolean ErrorCleared { get { return (Boolean)GetValue("ErrorCleared"); } }

        /// <summary>More information about the error recorded in LastErrorCode, and information about any corrective actions that may be taken.</summary>
        public String ErrorDescription { get { return (String)GetValue("ErrorDescription"); } }

        /// <summary>Types of error-checking that are used on this drive.</summary>
        public String ErrorMethodology { get { return (String)GetValue("ErrorMethodology"); } }

        /// <summary>File system on the logical disk.</summary>
        public String FileSystem { get { return (String)GetValue("FileSystem"); } }

        /// <summary>Free space (in bytes) available on the logical disk. This is calculated from the free cluster count multiplied by the sector count per cluster multiplied by the bytes per sector obtained from the Win32 GetDiskFreeSpace function.</summary>
        public UInt64 FreeSpace { get { return (UInt64)GetValue("FreeSpace"); } }

        /// <summary>Date that this object was installed.</summary>
        public DateTime InstallDate { get { return (DateTime)GetValue("InstallDate"); } }

        /// <summary>Last error code reported by the logical device.</summary>
        public UInt32 LastErrorCode { get { return (UInt32)GetValue("LastErrorCode"); } }

        /// <summary>Maximum length of a component (for example, a directory or a file name) on the volume.</summary>
        public UInt32 MaximumComponentLength { get { return (UInt32)GetValue("MaximumComponentLength"); } }

        /// <summary>Type of media used or accessed by a device.</summary>
        public UInt32 MediaType { get { return (UInt32)GetValue("MediaType"); } }

        /// <summary>Name of the volume.</summary>
        public String Name { get { return (String)GetValue("Name"); } }

        /// <summary>Total number of blocks used on the volume. The Availability qualifier must have the value "Not Available" (1).</summary>
        public UInt64 NumberOfBlocks { get { return (UInt64)GetValue("NumberOfBlocks"); } }

        /// <summary>Plug and Play device identifier of the logical disk.</summary>
        public String PNPDeviceID { get { return (String)GetValue("PNPDeviceID"); } }

        /// <summary>List of the power management capabilities of this logical device, as defined in the Win32 Device Driver Kit(DDK).</summary>
        public IEnumerable<PowerManagementCapability> PowerManagementCapabilities { get { return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue("PowerManagementCapabilities")); } }

        /// <summary>Whether the device can be power-managed (can be put into suspend mode, and so on). The property does not indicate that power management features are enabled currently, just that the logical device is capable of power management.</summary>
        public Boolean PowerManagementSupported { get { return (Boolean)GetValue("PowerManagementSupported"); } }

        /// <summary>Provider name for a network drive. For example if the logical disk shown in "Name" is a network drive, this is the name of the computer that provides access to it.</summary>
        public String ProviderName { get { return (String)GetValue("ProviderName"); } }

        /// <summary>Purpose of the disk. This includes hidden disks or default drives with special purposes.</summary>
        public String Purpose { get { return (String)GetValue("Purpose"); } }

        /// <summary>Whether the disk drive ignores disk quotas.</summary>
        public Boolean QuotasDisabled { get { return (Boolean)GetValue("QuotasDisabled"); } }

        /// <summary>If true, the quota information for a volume is incomplete.</summary>
        public Boolean QuotasIncomplete { get { return (Boolean)GetValue("QuotasIncomplete"); } }

        /// <summary>Whether disk quotas are being rebuilt on the logical disk. If true, file system activity is monitored to gather updated quota information. Changes take place.</summary>
        public Boolean QuotasRebuilding { get { return (Boolean)GetValue("QuotasRebuilding"); } }

        /// <summary>Total size (in bytes) of the logical disk. This is calculated by multiplying the total number of clusters by the number of sectors in a cluster, then multiplying that result by the number of bytes per sector.</summary>
        public UInt64 Size { get { return (UInt64)GetValue("Size"); } }

        /// <summary>Current status of the object.</summary>
        public String Status { get { return (String)GetValue("Status"); } }

        /// <summary>Information about the current capabilities and status of a logical disk. This property has been deprecated in favor of the Availability property.</summary>
        public UInt16 StatusInfo { get { return (UInt16)GetValue("StatusInfo"); } }

        /// <summary>Whether the drive supports disk quotas.</summary>
        public Boolean SupportsDiskQuotas { get { return (Boolean)GetValue("SupportsDiskQuotas"); } }

        /// <summary>Whether file system compression is supported on this logical disk.</summary>
        public Boolean SupportsFileBasedCompression { get { return (Boolean)GetValue("SupportsFileBasedCompression"); } }

        /// <summary>Creation class name of the scoping computer system.</summary>
        public String SystemCreationClassName { get { return (String)GetValue("SystemCreationClassName"); } }

        /// <summary>Name of the scoping computer system.</summary>
        public String SystemName { get { return (String)GetValue("SystemName"); } }

        /// <summary>If TRUE, the disk contains errors.</summary>
        public Boolean VolumeDirty { get { return (Boolean)GetValue("VolumeDirty"); } }

        /// <summary>Label assigned to the logical disk.</summary>
        public String VolumeName { get { return (String)GetValue("VolumeName"); } }

        /// <summary>Volume serial number of the logical disk, if there is one. If the volume does not have a serial number, VolumeSerialNumber will be NULL.</summary>
        public String VolumeSerialNumber { get { return (String)GetValue("VolumeSerialNumber"); } }

        /// <summary>Sets the power state of a logical disk drive and the time at which such a drive changes its power state.
        /// The drive logical device must support SetPowerState.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394439(v=vs.85).aspx"/>
        public UInt32 SetPowerState(PowerState pPowerState, DateTime pTime)
        {
            // PowerState is passed as UInt16 because the enum itself is not a WMI type; the time
            // goes through as a DateTime and any conversion to the WMI date format is left to the
            // session.
            var lReturnStatus = Session.InvokeMethod<Win32_LogicalDisk>(this, "SetPowerState", new Dictionary<String, Object>
                {
                    {"PowerState", (UInt16)pPowerState},
                    { "Time", pTime}
                });

            // The provider's return code is passed back unchanged instead of being thrown, so
            // callers must check it themselves; zero is success by the usual WMI convention, and
            // any other value is a code from the provider.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Performs a reset on the logical disk drive, excluding drives with file system compression and volume sets.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394157(v=vs.85).aspx"/>
        public UInt32 Reset()
        {
            // Reset takes no arguments, so null is passed for the parameter dictionary instead of
            // an empty one.
            var lReturnStatus = Session.InvokeMethod<Win32_LogicalDisk>(this, "Reset", null);
            // As with SetPowerState, a nonzero ReturnValue is returned to the caller, not raised
            // as an exception.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Performs a check of file system and file system metadata consistency on a logical disk.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394147(v=vs.85).aspx"/>
        public UInt32 Chkdsk(Boolean pFixErrors, Boolean pForceDismount, Boolean pOkToRunAtBootUp,
            Boolean pRecoverBadSectors, Boolean pSkipFolderCycle, Boolean pVigorousIndexCheck)
        {
            // All six flags are always sent, even when false, so the provider never falls back to
            // its own defaults for any of them. ForceDismount can dismount the volume while it is
            // in use, and OkToRunAtBootUp lets the provider schedule the check for the next boot
            // when the volume is locked now.
            var lReturnStatus = Session.InvokeMethod<Win32_LogicalDisk>(this, "Chkdsk",
                new Dictionary<string, object>
                {
                    {"FixErrors", pFixErrors},
                    {"ForceDismount", pForceDismount},
                    {"OkToRunAtBootUp", pOkToRunAtBootUp},
                    {"RecoverBadSectors", pRecoverBadSectors},
                    {"SkipFolderCycle", pSkipFolderCycle},
                    {"VigorousIndexCheck", pVigorousIndexCheck}
                });

            // The result code tells whether the check ran, was scheduled for boot, or failed; it
            // is returned without interpretation.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Schedules periodic checking of the disk drive at system startup.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394173(v=vs.85).aspx"/>
        public static UInt32 ScheduleAutoChk(WmiSession pWmiSession, String[] pLogicalDisk)
        {
            // This is a class-level (static) WMI method, so it goes through the session rather
            // than an instance. The whole array is sent in one call as a single LogicalDisk
            // argument.
            var lReturnStatus = pWmiSession.InvokeStaticMethod<Win32_LogicalDisk>("ScheduleAutoChk",
                new Dictionary<string, object>
                {
                    {"LogicalDisk", pLogicalDisk}
                });

            // One code covers the whole array, so callers cannot tell from it which drive, if any,
            // caused a failure.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Excludes a disk drive from periodic checking at system startup.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394145(v=vs.85).aspx"/>
        public static UInt32 ExcludeFromAutochk(WmiSession pWmiSession, String[] pLogicalDisk)
        {
            // Mirrors ScheduleAutoChk: it is static, takes one array argument holding all drives,
            // and returns one code.
            var lReturnStatus = pWmiSession.InvokeStaticMethod<Win32_LogicalDisk>("ExcludeFromAutochk",
                new Dictionary<string, object>
                {
                    {"LogicalDisk", pLogicalDisk}
                });

            // Returned unchanged; callers decide what a nonzero value means.
            return (UInt32)lReturnStatus["ReturnValue"];
        }
    }
}
