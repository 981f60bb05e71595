/*
 * Wraps a Win32_Volume instance from the ROOT\CIMV2 namespace, named by the Namespace attribute,
 * as typed read-only properties and callable methods. Each property reads one value by its WMI
 * property name through the base class's GetValue and casts it to a CLR type, so each name string
 * must match the WMI name exactly. Instance methods put their arguments into a dictionary keyed by
 * WMI parameter name, pass it with this object to the session's InvokeMethod, and unbox the
 * returned ReturnValue entry as a uint status code. The two static methods follow the same path
 * through InvokeStaticMethod, because they act on the class and not on one volume.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    [Namespace(@"ROOT\CIMV2")]
    public class Win32_Volume : WmiWrapperBase
    {
        /// <summary>
        /// Hands the fetched object and the session to the base class; the instance methods below
        /// reach that session again through Session.
        /// </summary>
        public Win32_Volume(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>
        /// Value-typed getters like this one unbox with an exact-type cast, so a null value throws
        /// NullReferenceException, and a value boxed as another numeric type, such as an int here,
        /// throws InvalidCastException rather than being converted.
        /// </summary>
        public ushort Access
        {
            get { return (ushort)GetValue(@"Access"); }
        }

        public bool Automount
        {
            get { return (bool)GetValue(@"Automount"); }
        }

        public ushort Availability
        {
            get { return (ushort)GetValue(@"Availability"); }
        }

        public ulong BlockSize
        {
            get { return (ulong)GetValue(@"BlockSize"); }
        }

        public bool BootVolume
        {
            get { return (bool)GetValue(@"BootVolume"); }
        }

        public ulong Capacity
        {
            get { return (ulong)GetValue(@"Capacity"); }
        }

        public string Caption
        {
            get { return (string)GetValue(@"Caption"); }
        }

        public bool Compressed
        {
            get { return (bool)GetValue(@"Compressed"); }
        }

        public uint ConfigManagerErrorCode
        {
            get { return (uint)GetValue(@"ConfigManagerErrorCode"); }
        }

        public bool ConfigManagerUserConfig
        {
            get { return (bool)GetValue(@"ConfigManagerUserConfig"); }
        }

        public string CreationClassName
        {
            get { return (string)GetValue(@"CreationClassName"); }
        }

        public string Description
        {
            get { return (string)GetValue(@"Description"); }
        }

        /// <summary>
        /// DeviceID is the only property of this class marked Key, so it is the one value here that
        /// identifies the volume.
        /// </summary>
        [Key]
        public string DeviceID
        {
            get { return (string)GetValue(@"DeviceID"); }
        }

        public bool DirtyBitSet
        {
            get { return (bool)GetValue(@"DirtyBitSet"); }
        }

        /// <summary>
        /// Reference-typed getters like this one cast null to null, so a missing value comes back
        /// as null instead of throwing.
        /// </summary>
        public string DriveLetter
        {
            get { return (string)GetValue(@"DriveLetter"); }
        }

        /// <summary>
        /// The value is unboxed straight into System.IO.DriveType, which works only when GetValue
        /// yields that enum or its underlying int; any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        public DriveType DriveType
        {
            get { return (DriveType)GetValue(@"DriveType"); }
        }

        public bool ErrorCleared
        {
            get { return (bool)GetValue(@"ErrorCleared"); }
        }

        public string ErrorDescription
        {
            get { return (string)GetValue(@"ErrorDescription"); }
        }

        public string ErrorMethodology
        {
            get { return (string)GetValue(@"ErrorMethodology"); }
        }

        public string FileSystem
        {
            get { return (string)GetValue(@"FileSystem"); }
        }

        public ulong FreeSpace
        {
            get { return (ulong)GetValue(@"FreeSpace"); }
        }

        public bool IndexingEnabled
        {
            get { return (bool)GetValue(@"IndexingEnabled"); }
        }

        /// <summary>
        /// A plain unboxing cast, so this works only if GetValue already returns a boxed DateTime;
        /// a null value throws.
        /// </summary>
        public DateTime InstallDate
        {
            get { return (DateTime)GetValue(@"InstallDate"); }
        }

        public string Label
        {
            get { return (string)GetValue(@"Label"); }
        }

        public uint LastErrorCode
        {
            get { return (uint)GetValue(@"LastErrorCode"); }
        }

        public uint MaximumFileNameLength
        {
            get { return (uint)GetValue(@"MaximumFileNameLength"); }
        }

        public string Name
        {
            get { return (string)GetValue(@"Name"); }
        }

        public ulong NumberOfBlocks
        {
            get { return (ulong)GetValue(@"NumberOfBlocks"); }
        }

        public bool PageFilePresent
        {
            get { return (bool)GetValue(@"PageFilePresent"); }
        }

        public string PNPDeviceID
        {
            get { return (string)GetValue(@"PNPDeviceID"); }
        }

        public IEnumerable<PowerManagementCapability> PowerManagementCapabilities
        {
            get
            {
                // The array cast passes null through, but the ReadOnlyCollection constructor then
                // throws ArgumentNullException. Each get builds a new wrapper around the array
                // without copying it, so callers cannot change it through this interface.
                return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue(@"PowerManagementCapabilities"));
            }
        }

        public bool PowerManagementSupported
        {
            get { return (bool)GetValue(@"PowerManagementSupported"); }
        }

        public string Purpose
        {
            get { return (string)GetValue(@"Purpose"); }
        }

        public bool QuotasEnabled
        {
            get { return (bool)GetValue(@"QuotasEnabled"); }
        }

        public bool QuotasIncomplete
        {
            get { return (bool)GetValue(@"QuotasIncomplete"); }
        }
        
        public bool QuotasRebuilding
        {
            get { return (bool)GetValue(@"QuotasRebuilding"); }
        }

        public uint SerialNumber
        {
            get { return (uint)GetValue(@"SerialNumber"); }
        }

        public string Status
        {
            get { return (string)GetValue(@"Status"); }
        }

        public ushort StatusInfo
        {
            get { return (ushort)GetValue(@"StatusInfo"); }
        }

        public bool SupportsDiskQuotas
        {
            get { return (bool)GetValue(@"SupportsDiskQuotas"); }
        }

        public bool SupportsFileBasedCompression
        {
            get { return (bool)GetValue(@"SupportsFileBasedCompression"); }
        }

        public string SystemCreationClassName
        {
            get { return (string)GetValue(@"SystemCreationClassName"); }
        }

        public string SystemName
        {
            get { return (string)GetValue(@"SystemName"); }
        }

        public bool SystemVolume
        {
            get { return (bool)GetValue(@"SystemVolume"); }
        }

        #region Class Methods

        /// <summary>
        /// Dictionary keys are the WMI parameter names, so a C# parameter can be renamed freely,
        /// but changing a key string breaks the call. The returned status code is passed back
        /// unchecked, and any meaning it has comes from the provider.
        /// </summary>
        public uint SetPowerState(ushort pPowerState, DateTime pTime)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"PowerState", pPowerState);
            lInParams.Add(@"Time", pTime);
            var lOutParams = Session.InvokeMethod(this, @"SetPowerState", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        public uint Reset()
        {
            // Passes null as the input, since the method takes no arguments.
            var lOutParams = Session.InvokeMethod(this, @"Reset", null);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// All six flags travel keyed by name, so the order of the Add calls carries no meaning.
        /// The keys are distinct literals, so Dictionary.Add never meets a duplicate here.
        /// </summary>
        public uint Chkdsk(bool pFixErrors, bool pForceDismount, bool pOkToRunAtBootUp, bool pRecoverBadSectors, bool pSkipFolderCycle, bool pVigorousIndexCheck)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"FixErrors", pFixErrors);
            lInParams.Add(@"ForceDismount", pForceDismount);
            lInParams.Add(@"OkToRunAtBootUp", pOkToRunAtBootUp);
            lInParams.Add(@"RecoverBadSectors", pRecoverBadSectors);
            lInParams.Add(@"SkipFolderCycle", pSkipFolderCycle);
            lInParams.Add(@"VigorousIndexCheck", pVigorousIndexCheck);
            var lOutParams = Session.InvokeMethod(this, @"Chkdsk", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// Static because it acts on the class, so the caller must supply the session. The whole
        /// array goes in under the single Volume key; for example, two volume names are sent as one
        /// two-element array argument.
        /// </summary>
        public static uint ScheduleAutoChk(WmiSession pWmiSession, string[] pVolume)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"Volume", pVolume);
            var lOutParams = pWmiSession.InvokeStaticMethod<Win32_Volume>(@"ScheduleAutoChk", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// Same shape as ScheduleAutoChk; only the invoked method name differs.
        /// </summary>
        public static uint ExcludeFromAutoChk(WmiSession pWmiSession, string[] pVolume)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"Volume", pVolume);
            var lOutParams = pWmiSession.InvokeStaticMethod<Win32_Volume>(@"ExcludeFromAutoChk", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// The strings are added as given, so a null file system or label is sent as a null value
        /// rather than being rejected here.
        /// </summary>
        public uint Format(uint pClusterSize, bool pEnableCompression, string pFileSystem, string pLabel, bool pQuickFormat, uint pVersion)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"ClusterSize", pClusterSize);
            lInParams.Add(@"EnableCompression", pEnableCompression);
            lInParams.Add(@"FileSystem", pFileSystem);
            lInParams.Add(@"Label", pLabel);
            lInParams.Add(@"QuickFormat", pQuickFormat);
            lInParams.Add(@"Version", pVersion);
            var lOutParams = Session.InvokeMethod(this, @"Format", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// The analysis result is untyped, so the caller must cast it. The out value is assigned
        /// before ReturnValue is unboxed, so it is already set if that cast throws.
        /// </summary>
        public uint Defrag(bool pForce, out object pDefragAnalysis)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"Force", pForce);
            var lOutParams = Session.InvokeMethod(this, @"Defrag", lInParams);
            pDefragAnalysis = lOutParams[@"DefragAnalysis"];
            return (uint)lOutParams["ReturnValue"];
        }

        public uint DefragAnalysis(out object pDefragAnalysis, out bool pDefragRecommended)
        {
            // No input parameters, so null is passed.
            var lOutParams = Session.InvokeMethod(this, @"DefragAnalysis", null);
            pDefragAnalysis = lOutParams[@"DefragAnalysis"];
            // DefragRecommended is unboxed to bool, so a null value in the output throws
            // NullReferenceException.
            pDefragRecommended = (bool)lOutParams[@"DefragRecommended"];
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// The directory string is passed unchanged under the Directory key, and the provider's
        /// status code is returned as is.
        /// </summary>
        public uint AddMountPoint(string pDirectory)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"Directory", pDirectory);
            var lOutParams = Session.InvokeMethod(this, @"AddMountPoint", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        public uint Mount()
        {
            // Takes no input, so null is passed in place of the dictionary.
            var lOutParams = Session.InvokeMethod(this, @"Mount", null);
            return (uint)lOutParams["ReturnValue"];
        }

        /// <summary>
        /// Both flags are sent by name, like the other instance methods, and the status code is
        /// returned without interpretation.
        /// </summary>
        public uint Dismount(bool pForce, bool pPermanent)
        {
            var lInParams = new Dictionary<string, object>();
            lInParams.Add(@"Force", pForce);
            lInParams.Add(@"Permanent", pPermanent);
            var lOutParams = Session.InvokeMethod(this, @"Dismount", lInParams);
            return (uint)lOutParams["ReturnValue"];
        }

        #endregion Class Methods
    }
}
