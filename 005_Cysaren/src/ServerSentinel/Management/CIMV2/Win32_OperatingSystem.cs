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
    [SingletonAttribute]
    public class Win32_OperatingSystem : WmiWrapperBase
    {
        /// <summary>
        /// Marked Singleton because WMI exposes one operating-system instance per machine; the
        /// wrapper keeps the session so that the instance methods below can be invoked through it.
        /// </summary>
        public Win32_OperatingSystem(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>Name of the disk drive from which the operating system starts</summary>
        public String BootDevice { get { return (String)GetValue("BootDevice"); } }

        /// <summary>Build number</summary>
        public String BuildNumber { get { return (String)GetValue("BuildNumber"); } }

        /// <summary>Build Type</summary>
        public String BuildType { get { return (String)GetValue("BuildType"); } }

        /// <summary>Short description of the object (a one-line string)</summary>
        public String Caption { get { return (String)GetValue("Caption"); } }

        /// <summary>Code set</summary>
        public String CodeSet { get { return (String)GetValue("CodeSet"); } }

        /// <summary>Country code</summary>
        public String CountryCode { get { return (String)GetValue("CountryCode"); } }

        /// <summary>Name of the first concrete class in the inheritance chain used to create the instance</summary>
        public String CreationClassName { get { return (String)GetValue("CreationClassName"); } }

        /// <summary>Creation class name of the scoping computer system</summary>
        public String CSCreationClassName { get { return (String)GetValue("CSCreationClassName"); } }

        /// <summary>Version of the CSD installed</summary>
        public String CSDVersion { get { return (String)GetValue("CSDVersion"); } }

        /// <summary>Name of the Scoping Computer</summary>
        public String CSName { get { return (String)GetValue("CSName"); } }

        /// <summary>Offset from GMT Time</summary>
        public short CurrentTimeZone { get { return (short)GetValue("CurrentTimeZone"); } }

        /// <summary>Boolean indicating whether data execution prevention (DEP) is enabled for 32-bit applications on a 64-bit Windows system</summary>
        public Boolean DataExecutionPrevention_32BitApplications { get { return (Boolean)GetValue("DataExecutionPrevention_32BitApplications"); } }

        /// <summary>Boolean indicating if data execution prevention is available</summary>
        public Boolean DataExecutionPrevention_Available { get { return (Boolean)GetValue("DataExecutionPrevention_Available"); } }

        /// <summary>Boolean indicating that driver based data execution prevention is enabled on this system</summary>
        public Boolean DataExecutionPrevention_Drivers { get { return (Boolean)GetValue("DataExecutionPrevention_Drivers"); } }

        /// <summary>DEP support policy (hardware core only). Possible values: 0 (Opt-In), 1 (Opt-Out), 2 (Always On), 3 (Always Off)</summary>
        public byte DataExecutionPrevention_SupportPolicy { get { return (byte)GetValue("DataExecutionPrevention_SupportPolicy"); } }

        /// <summary>Indicates whether the operating system is a checked (debug) build</summary>
        public Boolean Debug { get { return (Boolean)GetValue("Debug"); } }

        /// <summary>Description of the object</summary>
        public String Description { get { return (String)GetValue("Description"); } }

        /// <summary>Indicates whether an operating system is distributed across several computer system nodes. If so these nodes should be grouped as a cluster</summary>
        public Boolean Distributed { get { return (Boolean)GetValue("Distributed"); } }

        /// <summary>Level of encryption supported by operating system</summary>
        public UInt32 EncryptionLevel { get { return (UInt32)GetValue("EncryptionLevel"); } }

        /// <summary>Current priority boost level (0-4) for the foreground application. 0=Windows Server 2003, Windows XP, and Windows 2000 behavior; 1, 2, 3=incrementally more boost over behavior 0 Applications; 4=boosted equal to the foreground processes.</summary>
        public byte ForegroundApplicationBoost { get { return (byte)GetValue("ForegroundApplicationBoost"); } }

        /// <summary>Number, in kilobytes, of physical memory currently unused and available</summary>
        public UInt64 FreePhysicalMemory { get { return (UInt64)GetValue("FreePhysicalMemory"); } }

        /// <summary>Number, in kilobytes, that can be mapped into the operating system paging files without causing any other pages to be swapped out</summary>
        public UInt64 FreeSpaceInPagingFiles { get { return (UInt64)GetValue("FreeSpaceInPagingFiles"); } }

        /// <summary>Number, in kilobytes, of virtual memory currently unused and available</summary>
        public UInt64 FreeVirtualMemory { get { return (UInt64)GetValue("FreeVirtualMemory"); } }

        /// <summary>Date when the operating system was installed</summary>
        public DateTime InstallDate { get { return (DateTime)GetValue("InstallDate"); } }

        /// <summary>Size of the system-memory cache as a number of kilobytes</summary>
        public UInt32 LargeSystemCache { get { return (UInt32)GetValue("LargeSystemCache"); } }

        /// <summary>Date and time the operating system most recently restarted</summary>
        public DateTime LastBootUpTime { get { return (DateTime)GetValue("LastBootUpTime"); } }

        /// <summary>Local date and time of the computer</summary>
        public DateTime LocalDateTime { get { return (DateTime)GetValue("LocalDateTime"); } }

        /// <summary>Language identifier used by the operating system.</summary>
        public String Locale { get { return (String)GetValue("Locale"); } }

        /// <summary>Name of the operating system manufacturer</summary>
        public String Manufacturer { get { return (String)GetValue("Manufacturer"); } }

        /// <summary>Maximum number of processes that the operating system can support</summary>
        public UInt32 MaxNumberOfProcesses { get { return (UInt32)GetValue("MaxNumberOfProcesses"); } }

        /// <summary>Maximum number of kilobytes of memory that can be allocated to a process</summary>
        public UInt64 MaxProcessMemorySize { get { return (UInt64)GetValue("MaxProcessMemorySize"); } }

        /// <summary>An array that contains the installed MUI language or languages. This property is used by Windows Vista and Windows Server 2008.</summary>
        public IEnumerable<String> MUILanguages { get { return new ReadOnlyCollection<String>((String[])GetValue("MUILanguages")); } }

        /// <summary>Label by which the object is known</summary>
        public String Name { get { return (String)GetValue("Name"); } }

        /// <summary>Number of user licenses for the operating system. If unlimited, enter 0.</summary>
        public UInt32 NumberOfLicensedUsers { get { return (UInt32)GetValue("NumberOfLicensedUsers"); } }

        /// <summary>Number of process contexts currently loaded or running on the operating system</summary>
        public UInt32 NumberOfProcesses { get { return (UInt32)GetValue("NumberOfProcesses"); } }

        /// <summary>Number of user sessions for which the operating system is storing state information currently</summary>
        public UInt32 NumberOfUsers { get { return (UInt32)GetValue("NumberOfUsers"); } }

        /// <summary>Stock-keeping Unit (SKU) number for the operating system</summary>
        public UInt32 OperatingSystemSKU { get { return (UInt32)GetValue("OperatingSystemSKU"); } }

        /// <summary>Name of the registered organization</summary>
        public String Organization { get { return (String)GetValue("Organization"); } }

        /// <summary>Architecture associated with the operating system, for example "64-bit" or "32-bit"</summary>
        public String OSArchitecture { get { return (String)GetValue("OSArchitecture"); } }

        /// <summary>Language version of the operating system installed</summary>
        public UInt32 OSLanguage { get { return (UInt32)GetValue("OSLanguage"); } }

        /// <summary>Product suites available on the operating system.</summary>
        public UInt32 OSProductSuite { get { return (UInt32)GetValue("OSProductSuite"); } }

        /// <summary>Type of the operating system.</summary>
        public UInt16 OSType { get { return (UInt16)GetValue("OSType"); } }

        /// <summary>Additional description for the current operating system version. This parameter is only used if “Other” (1) is selected for the “OSType” parameter</summary>
        public String OtherTypeDescription { get { return (String)GetValue("OtherTypeDescription"); } }

        /// <summary>Boolean indicating whether Physical Address Extensions is enabled</summary>
        public Boolean PAEEnabled { get { return (Boolean)GetValue("PAEEnabled"); } }

        /// <summary>Primary product identifier of the retail edition of the operating system</summary>
        public String PlusProductID { get { return (String)GetValue("PlusProductID"); } }

        /// <summary>Version number of the retail edition of the operating system</summary>
        public String PlusVersionNumber { get { return (String)GetValue("PlusVersionNumber"); } }

        /// <summary>Boolean indicating if the operating system is designed to run from external storage devices</summary>
        public Boolean PortableOperatingSystem { get { return (Boolean)GetValue("PortableOperatingSystem"); } }

        /// <summary>Boolean indicating whether this is the primary operating system</summary>
        public Boolean Primary { get { return (Boolean)GetValue("Primary"); } }

        /// <summary>Additional system information</summary>
        public ProductType ProductType { get { return (ProductType)(UInt32)GetValue("ProductType"); } }

        /// <summary>Name of the registered user of the operating system</summary>
        public String RegisteredUser { get { return (String)GetValue("RegisteredUser"); } }

        /// <summary>Product serial number of the operating system</summary>
        public String SerialNumber { get { return (String)GetValue("SerialNumber"); } }

        /// <summary>Major version of service pack installed, if any</summary>
        public UInt16 ServicePackMajorVersion { get { return (UInt16)GetValue("ServicePackMajorVersion"); } }

        /// <summary>Minor version of service pack installed, if any</summary>
        public UInt16 ServicePackMinorVersion { get { return (UInt16)GetValue("ServicePackMinorVersion"); } }

        /// <summary>Total swap space in kilobytes that might be used for mapping paging files. It may not be a equal to the actual system paging file size</summary>
        public UInt64 SizeStoredInPagingFiles { get { return (UInt64)GetValue("SizeStoredInPagingFiles"); } }

        /// <summary>Current status of the object.</summary>
        public String Status { get { return (String)GetValue("Status"); } }

        /// <summary>Product suites installed on the operating system. The mask is recommended over OSProductSuite.</summary>
        public UInt32 SuiteMask { get { return (UInt32)GetValue("SuiteMask"); } }

        /// <summary>Boot device name</summary>
        public String SystemDevice { get { return (String)GetValue("SystemDevice"); } }

        /// <summary>System directory</summary>
        public String SystemDirectory { get { return (String)GetValue("SystemDirectory"); } }

        /// <summary>System drive</summary>
        public String SystemDrive { get { return (String)GetValue("SystemDrive"); } }

        /// <summary>Total swap space in kilobytes that might be used for virtual memory</summary>
        public UInt64 TotalSwapSpaceSize { get { return (UInt64)GetValue("TotalSwapSpaceSize"); } }

        /// <summary>Number, in kilobytes, of virtual memory</summary>
        public UInt64 TotalVirtualMemorySize { get { return (UInt64)GetValue("TotalVirtualMemorySize"); } }

        /// <summary>Number, in kilobytes, of physical memory available to the operating system</summary>
        public UInt64 TotalVisibleMemorySize { get { return (UInt64)GetValue("TotalVisibleMemorySize"); } }

        /// <summary>Version number of the operating system</summary>
        public String Version { get { return (String)GetValue("Version"); } }

        /// <summary>Name of the Windows installation directory</summary>
        public String WindowsDirectory { get { return (String)GetValue("WindowsDirectory"); } }

        /// <summary>Reboots a computer running any version of Windows.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa393918(v=vs.85).aspx"/>
        public UInt32 Reboot()
        {
            // Reboot has no parameters, so null is passed. The provider may refuse without the
            // shutdown privilege being enabled on the session, and that refusal arrives only as a
            // nonzero ReturnValue.
            var lReturnStatus = Session.InvokeMethod<Win32_OperatingSystem>(this, "Reboot", null);

            // A nonzero result is returned, not thrown, unlike Win32Shutdown below.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Shuts down the computer and turns off the computer power afterward.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa393960(v=vs.85).aspx"/>
        public UInt32 Shutdown()
        {
            // Shutdown also powers the machine off, so after a zero result the target can no
            // longer be reached through this session.
            var lReturnStatus = Session.InvokeMethod<Win32_OperatingSystem>(this, "Shutdown", null);

            // Same return convention as Reboot: the caller gets the raw code and must check it.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Shuts down, restarts or logs off the computer according to the given flags.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394057(v=vs.85).aspx"/>
        public void Win32Shutdown(ShutdownFlags pFlags)
        {
            // Flags is sent as Int32 because the WMI method takes a signed integer, so the enum is
            // cast explicitly rather than boxed as the enum type.
            var lReturnStatus = Session.InvokeMethod<Win32_OperatingSystem>(this, "Win32Shutdown",
                new Dictionary<String, Object>
                {
                    {"Flags", (Int32)pFlags}
                });

            // This is the only method here that raises on a failed call instead of returning the
            // code; its void signature depends on that, so a caller that wraps it must catch
            // exceptions rather than test a result.
            WmiWrapperBase.ThrowExceptionOnError(lReturnStatus);
        }

        /// <summary>Performs an orderly shutdown to restart, log off, or standby on a computer.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394101(v=vs.85).aspx"/>
        public UInt32 Win32ShutdownTracker(String pComment, Int32 pFlags, UInt32 pReasonCode, UInt32 pTimeout)
        {
            // Flags is a plain Int32 here, not ShutdownFlags, so the caller passes the raw value.
            // Timeout is passed through without a range check, and Comment may be null; how the
            // provider treats these is up to it.
            var lReturnStatus = Session.InvokeMethod<Win32_OperatingSystem>(this, "Win32ShutdownTracker",
                new Dictionary<String, Object>
                {
                    {"Comment", pComment},
                    {"Flags", pFlags},
                    {"ReasonCode", pReasonCode},
                    {"Timeout", pTimeout}
                });

            // Returned as-is; a zero result may come back before the machine has actually
            // restarted or logged off.
            return (UInt32)lReturnStatus["ReturnValue"];
        }

        /// <summary>Modifies the date and time of the computer.</summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/windows/desktop/aa394104(v=vs.85).aspx"/>
        public UInt32 SetDateTime(DateTime pLocalDateTime)
        {
            // The value is the computer's local time, not UTC; any conversion of DateTime.Kind is
            // left to the session, so callers should pass local time.
            var lReturnStatus = Session.InvokeMethod<Win32_OperatingSystem>(this, "SetDateTime",
                new Dictionary<String, Object>
                {
                    {"LocalDateTime", pLocalDateTime}
                });

            // The new clock setting is reported only through this code; a nonzero value means the
            // clock was not changed.
            return (UInt32)lReturnStatus["ReturnValue"];
        }
    }
}
