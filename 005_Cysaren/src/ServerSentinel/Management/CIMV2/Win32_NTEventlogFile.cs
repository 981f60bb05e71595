/*
 * Wraps one ROOT\CIMV2 event-log-file instance. Each property reads one named value through the
 * inherited GetValue and casts it to the declared CLR type. Each method packs its inputs into a
 * dictionary keyed by WMI parameter name and hands it, with the WMI method name, to the inherited
 * Session's InvokeMethod. It then unboxes ReturnValue from the result, and the Ex variants also
 * read StopFileName. The wrapped object and session arrive through the constructor and go straight
 * to the base class, and this class keeps no fields of its own.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Management;

    // __NAMESPACE "ROOT\CIMV2"
    [NamespaceAttribute("ROOT\\CIMV2")]
    public class Win32_NTEventlogFile : WmiWrapperBase
    {
        /// <summary>
        /// Both arguments are passed unchanged to the base class. Every method below reaches the
        /// session through the inherited Session member, so the session given here is the one that
        /// runs those calls.
        /// </summary>
        public Win32_NTEventlogFile(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession)
        {
        }

        // Access mask

        public UInt32 AccessMask
        {
            // Every getter follows this pattern. The string must match the WMI property name
            // exactly, and the cast unboxes, so the stored value must already be exactly this
            // type: a null or differently typed value makes the cast throw.
            get { return (UInt32)GetValue("AccessMask"); }
        }

        // Archive flag is set on the file (if not archived)

        public Boolean Archive
        {
            get { return (Boolean)GetValue("Archive"); }
        }

        public String Caption
        {
            get { return (String)GetValue("Caption"); }
        }

        public Boolean Compressed
        {
            get { return (Boolean)GetValue("Compressed"); }
        }

        // Type of compression used

        public String CompressionMethod
        {
            get { return (String)GetValue("CompressionMethod"); }
        }

        public String CreationClassName
        {
            get { return (String)GetValue("CreationClassName"); }
        }

        // Date that this file was created

        public DateTime CreationDate
        {
            // Unboxing to DateTime needs GetValue to hand back a DateTime value, not a string. A
            // null date makes this cast throw, which is also true of the other DateTime
            // properties.
            get { return (DateTime)GetValue("CreationDate"); }
        }

        public String CSCreationClassName
        {
            get { return (String)GetValue("CSCreationClassName"); }
        }

        public String CSName
        {
            get { return (String)GetValue("CSName"); }
        }

        // Short description of object

        public String Description
        {
            get { return (String)GetValue("Description"); }
        }

        // Volume on which logical file resides (e.g., C:)

        public String Drive
        {
            get { return (String)GetValue("Drive"); }
        }

        // File name expressed in 8.3 format

        public String EightDotThreeFileName
        {
            get { return (String)GetValue("EightDotThreeFileName"); }
        }

        // Flag that indicates whether file is encrypted

        public Boolean Encrypted
        {
            get { return (Boolean)GetValue("Encrypted"); }
        }

        // Encryption algorithm used

        public String EncryptionMethod
        {
            get { return (String)GetValue("EncryptionMethod"); }
        }

        // Extension component of the file name in 8.3 format

        public String Extension
        {
            get { return (String)GetValue("Extension"); }
        }

        // Name of file

        public String FileName
        {
            get { return (String)GetValue("FileName"); }
        }

        public UInt64 FileSize
        {
            // Read as a 64-bit value, unlike AccessMask and MaxFileSize, which are 32-bit. A boxed
            // UInt32 cannot be unboxed as UInt64 even when small, so the width here must match
            // what GetValue returns.
            get { return (UInt64)GetValue("FileSize"); }
        }

        // Specifies the predefined categories or a vendor-specific type 
        // provided by the corresponding vendor of the product

        public String FileType
        {
            get { return (String)GetValue("FileType"); }
        }

        public String FSCreationClassName
        {
            get { return (String)GetValue("FSCreationClassName"); }
        }

        public String FSName
        {
            get { return (String)GetValue("FSName"); }
        }

        // Hidden file property is set on the file

        public Boolean Hidden
        {
            get { return (Boolean)GetValue("Hidden"); }
        }

        // Date of file installation

        public DateTime InstallDate
        {
            get { return (DateTime)GetValue("InstallDate"); }
        }

        public UInt64 InUseCount
        {
            get { return (UInt64)GetValue("InUseCount"); }
        }

        // Date that this file was accessed

        public DateTime LastAccessed
        {
            get { return (DateTime)GetValue("LastAccessed"); }
        }

        // Date that this file was last modified

        public DateTime LastModified
        {
            get { return (DateTime)GetValue("LastModified"); }
        }

        // Event log file name

        public String LogfileName
        {
            get { return (String)GetValue("LogfileName"); }
        }

        public String Manufacturer
        {
            get { return (String)GetValue("Manufacturer"); }
        }

        // Maximum size, in kilobytes, to which the log file can grow

        public UInt32 MaxFileSize
        {
            // The number is in kilobytes. For example, 20480 corresponds to 20480 × 1024 =
            // 20971520 bytes.
            get { return (UInt32)GetValue("MaxFileSize"); }
        }

        // Key of CIM_LogicalFile

        [KeyAttribute]
        public String Name
        {
            // Name is the only property of this class marked with KeyAttribute.
            get { return (String)GetValue("Name"); }
        }

        // Number of records that are currently in the log file

        public UInt32 NumberOfRecords
        {
            get { return (UInt32)GetValue("NumberOfRecords"); }
        }

        public UInt32 OverwriteOutDated
        {
            get { return (UInt32)GetValue("OverwriteOutDated"); }
        }

        public String OverWritePolicy
        {
            get { return (String)GetValue("OverWritePolicy"); }
        }

        // Used to name a subordinate object

        public String Path
        {
            get { return (String)GetValue("Path"); }
        }

        // Indicates whether the eventlog file can be read  

        public Boolean Readable
        {
            get { return (Boolean)GetValue("Readable"); }
        }

        public IEnumerable<String> Sources
        {
            // Each get wraps the returned array in a new ReadOnlyCollection, which offers no add
            // or remove. A null array makes the ReadOnlyCollection constructor throw
            // ArgumentNullException.
            get { return new ReadOnlyCollection<String>((String[])GetValue("Sources")); }
        }

        // String that indicates the current status of the object. 
        // Various operational and non-operational statuses can be defined

        public String Status
        {
            get { return (String)GetValue("Status"); }
        }

        // Set used to point at a system file

        public Boolean System
        {
            get { return (Boolean)GetValue("System"); }
        }

        // File version 

        public String Version
        {
            get { return (String)GetValue("Version"); }
        }

        // Indicates whether the eventlog file can be written to

        public Boolean Writeable
        {
            get { return (Boolean)GetValue("Writeable"); }
        }

        /// <summary>
        /// Methods without inputs pass null as the argument dictionary. The method name string must
        /// match the WMI method exactly, and the result's ReturnValue entry is unboxed as UInt32
        /// for the caller to inspect.
        /// </summary>
        public UInt32 TakeOwnerShip()
        {
            var _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "TakeOwnerShip", null);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 ChangeSecurityPermissions(UInt32 pOption, Object pSecurityDescriptor)
        {
            IDictionary<String, Object> _result;
            // Keys must match the WMI parameter names exactly. pSecurityDescriptor is typed Object
            // and is placed in the dictionary as given, with no conversion here.
            var _args = new Dictionary<String, Object>
            {
                {"Option", pOption},
                {"SecurityDescriptor", pSecurityDescriptor}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "ChangeSecurityPermissions", _args);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// Copy and Rename build the same single FileName argument and differ only in the WMI
        /// method name invoked.
        /// </summary>
        public UInt32 Copy(String pFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"FileName", pFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "Copy", _args);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 Rename(String pFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"FileName", pFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "Rename", _args);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// Like TakeOwnerShip, Delete, Compress and Uncompress send no arguments and return only
        /// the status code.
        /// </summary>
        public UInt32 Delete()
        {
            var _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "Delete", null);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 Compress()
        {
            var _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "Compress", null);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 Uncompress()
        {
            var _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "Uncompress", null);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// The Ex variants add Recursive and StartFileName inputs and return StopFileName through
        /// an out parameter. Because that value is read from the result before ReturnValue, the out
        /// parameter is set on every path that reaches the return.
        /// </summary>
        public UInt32 TakeOwnerShipEx(Boolean pRecursive, String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"Recursive", pRecursive},
                {"StartFileName", pStartFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "TakeOwnerShipEx", _args);
            // A reference cast of a null entry yields null, so pStopFileName can come back null
            // without an exception, unlike the UInt32 unboxing on the next line.
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// Takes five parameters but sends four arguments, because pStopFileName is output only.
        /// The dictionary lists the arguments in a different order from the parameter list, and
        /// only the key names tie them together.
        /// </summary>
        public UInt32 ChangeSecurityPermissionsEx(UInt32 pOption, Boolean pRecursive, Object pSecurityDescriptor, String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"SecurityDescriptor", pSecurityDescriptor},
                {"Recursive", pRecursive},
                {"StartFileName", pStartFileName},
                {"Option", pOption}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "ChangeSecurityPermissionsEx", _args);
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// Sends the same FileName argument as Copy plus the Recursive and StartFileName inputs,
        /// then reads StopFileName the same way as the other Ex methods.
        /// </summary>
        public UInt32 CopyEx(String pFileName, Boolean pRecursive, String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"Recursive", pRecursive},
                {"FileName", pFileName},
                {"StartFileName", pStartFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "CopyEx", _args);
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// DeleteEx sends StartFileName alone, with no Recursive entry in its arguments.
        /// </summary>
        public UInt32 DeleteEx(String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"StartFileName", pStartFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "DeleteEx", _args);
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// CompressEx and UncompressEx build identical argument sets and differ only in the invoked
        /// method name.
        /// </summary>
        public UInt32 CompressEx(Boolean pRecursive, String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"Recursive", pRecursive},
                {"StartFileName", pStartFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "CompressEx", _args);
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 UncompressEx(Boolean pRecursive, String pStartFileName, out String pStopFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"Recursive", pRecursive},
                {"StartFileName", pStartFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "UncompressEx", _args);
            pStopFileName = (String)(_result["StopFileName"]);
            return (UInt32)_result["ReturnValue"];
        }

        /// <summary>
        /// This is the one method whose ReturnValue is unboxed as Boolean rather than UInt32, so
        /// the result must hold a boxed bool here. pPermissions is sent as a UInt32 mask.
        /// </summary>
        public Boolean GetEffectivePermission(UInt32 pPermissions)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"Permissions", pPermissions}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "GetEffectivePermission", _args);
            return (Boolean)_result["ReturnValue"];
        }

        /// <summary>
        /// ClearEventlog and BackupEventlog both send a single ArchiveFileName argument and differ
        /// only in the WMI method name. Each returns just the UInt32 status code.
        /// </summary>
        public UInt32 ClearEventlog(String pArchiveFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"ArchiveFileName", pArchiveFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "ClearEventlog", _args);
            return (UInt32)_result["ReturnValue"];
        }

        public UInt32 BackupEventlog(String pArchiveFileName)
        {
            IDictionary<String, Object> _result;
            var _args = new Dictionary<String, Object>
            {
                {"ArchiveFileName", pArchiveFileName}
            };

            _result = Session.InvokeMethod<Win32_NTEventlogFile>(this, "BackupEventlog", _args);
            return (UInt32)_result["ReturnValue"];
        }
    }
}
