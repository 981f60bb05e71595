/*
 * Declares the native record layouts and COM interface signatures used to query and change disks,
 * packs, volumes, providers, drives and controllers. Structs without a StructLayout attribute get
 * sequential layout, so each field's order and type fix the native memory layout and must not be
 * reordered. Explicit-layout structs overlay several alternatives at offset zero, and the reader
 * picks which one to read. Interface calls return these records through out parameters, hand back
 * enumerators that yield COM objects, or return IVdsAsync for operations whose outcome is queried
 * later.
 */
#region Using

using System;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

#endregion

#region Stucture Definitions...

/// <summary>
/// Both fields sit at offset zero, so the struct is 8 bytes. On a little-endian machine AsUInt32
/// reads the low four bytes: AsUInt64 = 0x100000005 reads back as AsUInt32 = 5.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct NumericUnion
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal ulong AsUInt64;
    [FieldOffset(0)]
    internal uint AsUInt32;

    #endregion Variable Declarations...
}

/// <summary>
/// Passed by value to IVdsAdvancedDisk.SetProperty. Nothing here ties kind to one member of the
/// 8-byte value, so the reader decides which member is meaningful.
/// </summary>
internal struct PropertyValue
{
    #region Variable Declarations...

    internal LockKind kind;
    internal NumericUnion value;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsPackProvider.GetPackProperties. SetPackType takes the same CleanFlags type as
/// packType. The two LPWStr fields are pointers to null-terminated UTF-16 text, converted to
/// managed strings by the marshaler.
/// </summary>
internal struct PackProperties
{
    #region Variable Declarations...

    internal Guid id;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string description;
    internal CleanFlags packType;
    internal Health health;
    internal ushort flags;

    #endregion Variable Declarations...
}

/// <summary>
/// Sizes are 64-bit byte counts. The volume's disk and pack are named only by the Guids diskId and
/// packId, not by embedded records.
/// </summary>
internal struct VolumeProperties
{
    #region Variable Declarations...

    internal Guid id;
    internal ScanMode volumeType;
    internal ulong size;
    internal ulong freeSpace;
    internal Guid diskId;
    internal Guid packId;
    internal uint flags;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsDiskProvider.GetDiskProperties. identity embeds the 16-byte IdentityUnion
/// inline, and the five trailing strings are UTF-16 pointers, so the field order here must match
/// the native record exactly.
/// </summary>
internal struct DiskProperties
{
    #region Variable Declarations...

    internal Guid id;
    internal PowerState diskType;
    internal PathKind status;
    internal Health health;
    internal uint flags;
    internal uint sectorSize;
    internal ulong size;
    internal uint partitionCount;
    internal uint alignment;
    internal uint reserved;
    internal AccessFlags busType;
    internal TargetKind adapterType;
    internal LockKind kind;
    internal IdentityUnion identity;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string friendlyName;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string pnpId;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string firmwareVersion;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string serialNumber;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string productId;

    #endregion Variable Declarations...
}

internal struct ProviderProperties
{
    #region Variable Declarations...

    internal Guid id;
    internal Guid classId;
    internal ulong capabilities;
    internal uint flags;

    #endregion Variable Declarations...
}

/// <summary>
/// MarshalAs(U4) keeps flags a 4-byte unsigned field in the native layout.
/// </summary>
internal struct PartitionInfo
{
    #region Variable Declarations...

    internal char driveLetter;
    internal Guid volumeId;
    internal SyncFlags partitionType;
    [MarshalAs(UnmanagedType.U4)]
    internal uint flags;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsControllerProvider.GetDriveProperties. driveType has the CacheFlags type that
/// AddDrive and RemoveDrive take, and mediaType the RebuildState type that UpdateDrive takes.
/// </summary>
internal struct DriveProperties
{
    #region Variable Declarations...

    internal Guid id;
    internal ulong size;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string path;
    internal CacheFlags driveType;
    internal RebuildState mediaType;
    internal Health health;
    internal short busNumber;
    internal short slot;

    #endregion Variable Declarations...
}

/// <summary>
/// controllerType comes before id here, unlike most records, and that order is part of the layout.
/// </summary>
internal struct ControllerProperties
{
    #region Variable Declarations...

    internal ItemKind controllerType;
    internal Guid id;
    internal OptionFlags status;
    internal ulong capacity;
    internal ulong freeCapacity;
    internal uint flags;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;

    #endregion Variable Declarations...
}

/// <summary>
/// unionValue is the 72-byte CharBuffer stored inline, so the struct spans 16 + 16 + 8 + 72 = 112
/// bytes.
/// </summary>
internal struct ObjectIdentity
{
    #region Variable Declarations...

    internal Guid id;
    internal Guid subsystemId;
    internal ulong handle;
    internal CharBuffer unionValue;

    #endregion Variable Declarations...
}

/// <summary>
/// Size = 72 reserves 72 bytes although only the first char is declared. The remaining bytes can be
/// reached only through native code or raw memory access.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 72)]
internal struct CharBuffer
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal char character;

    #endregion Variable Declarations...
}

/// <summary>
/// Passed by ref to IVdsVolumeCreator.CreateVolume and QueryVolumeSize, and read or written whole
/// by IVdsPack.GetCreateOptions and SetCreateOptions. The nine option fields are each fixed at 4
/// bytes, and the short count comes last.
/// </summary>
internal struct DiskCreateOptions
{
    #region Variable Declarations...

    internal ExtendedFlags kind;
    internal ulong size;
    internal uint alignment;
    internal uint sectorSize;
    internal uint flags;
    internal uint reserved;
    internal uint stripeSize;
    internal uint maxSize;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option1;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option2;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option3;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option4;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option5;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option6;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option7;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option8;
    [MarshalAs(UnmanagedType.U4)]
    internal uint option9;
    internal short count;

    #endregion Variable Declarations...
}

internal struct LunIdentity
{
    #region Variable Declarations...

    internal Guid id;
    internal ulong size;
    internal Guid targetId;
    internal uint lun;

    #endregion Variable Declarations...
}

/// <summary>
/// number overlaps the first four bytes of guid, so the struct is 16 bytes. Writing number = 7 sets
/// those four bytes to 7 on little-endian and leaves the other twelve unchanged.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct IdentityUnion
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal Guid guid;
    [FieldOffset(0)]
    internal uint number;

    #endregion Variable Declarations...
}

internal struct VolumeInfo
{
    #region Variable Declarations...

    internal Guid id;
    internal ulong size;
    internal ErrorCode volumeType;
    internal LayoutKind fileSystem;
    internal Health health;
    internal SpeedClass status;
    internal DumpFlags mountType;
    internal uint flags;
    internal short slot;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsPack.GetPackInfo. subType has the FormatKind type that SetPackStatus takes.
/// </summary>
internal struct PackInfo
{
    #region Variable Declarations...

    internal Guid id;
    internal ulong size;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string description;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string path;
    internal ExtendFlags packType;
    internal ObjectKind kind;
    internal FormatKind subType;
    internal Health health;
    internal SpeedClass status;
    internal short slot;

    #endregion Variable Declarations...
}

/// <summary>
/// Sequential layout puts value8 at offset 0 and aligns value32 to offset 4, leaving three padding
/// bytes, so the struct is 8 bytes.
/// </summary>
internal struct ByteUint
{
    #region Variable Declarations...

    internal byte value8;
    internal uint value32;

    #endregion Variable Declarations...
}

internal struct SubsystemInfo
{
    #region Variable Declarations...

    internal Guid id;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    internal ReadMode kind;
    internal MountFlags type;

    #endregion Variable Declarations...
}

/// <summary>
/// Overlays the 112-byte ObjectIdentity and the 8-byte ByteUint at offset zero, so the union is 112
/// bytes. Reading byteUint after writing identity reinterprets the first bytes of identity.id.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct IdentityUnionData
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal ObjectIdentity identity;
    [FieldOffset(0)]
    internal ByteUint byteUint;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsAdvancedDisk.GetReferenceInfo for the offset passed in. offset and length are
/// 64-bit, and data is the overlaid union above, read through whichever member the caller expects.
/// </summary>
internal struct ReferenceInfo
{
    #region Variable Declarations...

    internal LockKind kind;
    internal ShareFlags type;
    internal uint flags;
    internal ulong offset;
    internal ulong length;
    internal IdentityUnionData data;

    #endregion Variable Declarations...
}

/// <summary>
/// Passed by ref to IVdsVolumeCreator.EnumerateVolumes. Each bool marshals by default as a 4-byte
/// Win32 BOOL, not one byte, and nameInfo embeds two string pointers inline, so native offsets
/// differ from a naive byte count.
/// </summary>
internal struct ExtendedDiskInfo
{
    #region Variable Declarations...

    internal ulong size;
    internal DeviceCode diskType;
    internal TargetKind busType;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    internal bool isBoot;
    internal bool isSystem;
    internal ulong totalSize;
    internal bool isRemovable;
    internal ulong usedSize;
    internal ulong allocatedSize;
    internal ulong unallocatedSize;
    internal ulong reservedSize;
    internal ulong extentCount;
    internal ulong partitionCount;
    internal ulong maxPartitions;
    internal ulong minAlignment;
    internal ulong maxAlignment;
    internal ulong cylinders;
    internal ulong tracks;
    internal ulong sectors;
    internal ulong bytesPerSector;
    internal ulong bytesPerTrack;
    internal ulong heads;
    internal ulong signature;
    internal ulong checksum;
    internal ulong lengthA;
    internal ulong lengthB;
    internal ulong offsetA;
    internal ulong offsetB;
    internal ulong countA;
    internal ulong countB;
    internal NamePair nameInfo;
    internal bool isOnline;
    internal bool isReadOnly;
    internal ulong capacityA;
    internal ulong capacityB;
    internal ulong usedA;
    internal ulong usedB;

    #endregion Variable Declarations...
}

/// <summary>
/// Both fields are pointers to null-terminated UTF-16 strings.
/// </summary>
internal struct NamePair
{
    #region Variable Declarations...

    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string alias;

    #endregion Variable Declarations...
}

internal struct ProviderInfo
{
    #region Variable Declarations...

    internal Guid id;
    internal ScopeKind providerType;
    internal Health health;
    internal RetryMode status;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string version;
    internal ulong capabilities;
    internal ulong flags;
    internal ulong reserved;

    #endregion Variable Declarations...
}

/// <summary>
/// providerId names the owning provider by Guid only.
/// </summary>
internal struct PackDescriptor
{
    #region Variable Declarations...

    internal Guid id;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    internal Guid providerId;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string path;
    internal ChangeKind packType;
    internal PermissionFlags kind;
    internal uint flags;
    internal short slot;

    #endregion Variable Declarations...
}

/// <summary>
/// Pairs one UTF-16 string pointer with a StringKind tag.
/// </summary>
internal struct StringWithValue
{
    #region Variable Declarations...

    [MarshalAs(UnmanagedType.LPWStr)]
    internal string text;
    internal StringKind kind;

    #endregion Variable Declarations...
}

internal struct ControllerInfo
{
    #region Variable Declarations...

    internal Guid id;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string description;
    internal FeatureFlags controllerType;
    internal uint flags;
    internal StatusCode status;
    internal Health health;
    internal short slot;
    internal short port;
    internal short bus;
    internal short function;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned as the output of IVdsAsync.QueryResult. objectType is followed by the overlaid
/// ObjectUnionData, and the caller reads the member that matches the operation it started.
/// </summary>
internal struct ObjectUnion
{
    #region Variable Declarations...

    internal ProviderEvent objectType;
    internal ObjectUnionData objectData;

    #endregion Variable Declarations...
}

/// <summary>
/// This and the following handle records share the shape of a ResultCode followed by a Guid. They
/// are separate types so that HandleUnion can name each variant.
/// </summary>
internal struct PartitionHandle
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct VolumeHandle
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

/// <summary>
/// The char between handle and id moves id to a later offset than in the other records, so inside
/// HandleUnion this Guid does not line up with theirs.
/// </summary>
internal struct LetterHandle
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal char letter;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct PathHandle
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

/// <summary>
/// index follows id and extends the record beyond the plain handle-and-Guid shape.
/// </summary>
internal struct ExtentHandle
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;
    internal uint index;

    #endregion Variable Declarations...
}

/// <summary>
/// Returned by IVdsPack.GetLegacyDiskInfo. Its four names use LPStr, meaning null-terminated ANSI
/// text, unlike the UTF-16 strings elsewhere. geometry is embedded inline, and handle is
/// pointer-sized.
/// </summary>
internal struct LegacyDiskInfo
{
    #region Variable Declarations...

    internal uint flags;
    internal byte busType;
    internal byte partitionStyle;
    internal uint signature;
    internal TargetKind diskType;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string nameA;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string nameB;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string nameC;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string nameD;
    internal Guid id;
    internal GeometryInfo geometry;
    internal uint flags2;
    internal IntPtr handle;

    #endregion Variable Declarations...
}

/// <summary>
/// Six members start at offset zero. Five of them are a single IntPtr, and IdentifiedValue is a
/// ulong plus a Guid (24 bytes), so the union is 24 bytes and each handle member reads the first
/// pointer-sized bytes of value.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct ObjectUnionData
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal NativeHandleA handleA;
    [FieldOffset(0)]
    internal NativeHandleB handleB;
    [FieldOffset(0)]
    internal IdentifiedValue handleC;
    [FieldOffset(0)]
    internal NativeHandleC handleD;
    [FieldOffset(0)]
    internal NativeHandleD handleE;
    [FieldOffset(0)]
    internal NativeHandleE handleF;

    #endregion Variable Declarations...
}

/// <summary>
/// These one-pointer structs are identical in shape and differ only in type, which gives each union
/// member a distinct name.
/// </summary>
internal struct NativeHandleA
{
    #region Variable Declarations...

    internal IntPtr handle;

    #endregion Variable Declarations...
}

internal struct NativeHandleB
{
    #region Variable Declarations...

    internal IntPtr handle;

    #endregion Variable Declarations...
}

internal struct IdentifiedValue
{
    #region Variable Declarations...

    internal ulong value;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct NativeHandleC
{
    #region Variable Declarations...

    internal IntPtr handle;

    #endregion Variable Declarations...
}

internal struct NativeHandleD
{
    #region Variable Declarations...

    internal IntPtr handle;

    #endregion Variable Declarations...
}

internal struct NativeHandleE
{
    #region Variable Declarations...

    internal IntPtr handle;

    #endregion Variable Declarations...
}

internal struct DiskHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct PackHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct ProviderHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

/// <summary>
/// size follows id, making this record longer than the plain handle-and-Guid records it overlays.
/// </summary>
internal struct SubsystemHandleWithSize
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;
    internal ulong size;

    #endregion Variable Declarations...
}

internal struct ObjectHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct VolumeHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct ControllerHandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

/// <summary>
/// Carries a Priority value instead of a Guid after the handle.
/// </summary>
internal struct HandleWithValue
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Priority value;

    #endregion Variable Declarations...
}

/// <summary>
/// sectorsPerTrack is an IntPtr, so it is 4 bytes in a 32-bit process and 8 in a 64-bit one, and
/// the struct's size changes with the process.
/// </summary>
internal struct GeometryInfo
{
    #region Variable Declarations...

    internal uint cylinders;
    internal uint tracksPerCylinder;
    internal IntPtr sectorsPerTrack;

    #endregion Variable Declarations...
}

internal struct HandleWithId
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct HandleWithGuid
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;

    #endregion Variable Declarations...
}

internal struct HandleWithIds
{
    #region Variable Declarations...

    internal ResultCode handle;
    internal Guid id;
    internal Guid parentId;
    internal uint flags;

    #endregion Variable Declarations...
}

/// <summary>
/// Array element type for IVdsLunPlex.SetLunBlocks. handle is a WriteMode tag, a different type
/// from the ResultCode that starts each union member.
/// </summary>
internal struct HandleAndUnion
{
    #region Variable Declarations...

    internal WriteMode handle;
    internal HandleUnion union;

    #endregion Variable Declarations...
}

/// <summary>
/// Sixteen records overlap at offset zero, and the union takes the size of the largest.
/// objectHandle holds a VolumeHandleWithId and volumeIdHandle holds an ObjectHandleWithId; both
/// have the same shape, so read by type rather than by field name.
/// </summary>
[StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct HandleUnion
{
    #region Variable Declarations...

    [FieldOffset(0)]
    internal PartitionHandle partitionHandle;
    [FieldOffset(0)]
    internal VolumeHandle volumeHandle;
    [FieldOffset(0)]
    internal PathHandle pathHandle;
    [FieldOffset(0)]
    internal ExtentHandle extentHandle;
    [FieldOffset(0)]
    internal LetterHandle letterHandle;
    [FieldOffset(0)]
    internal DiskHandleWithId diskHandle;
    [FieldOffset(0)]
    internal PackHandleWithId packHandle;
    [FieldOffset(0)]
    internal ProviderHandleWithId providerHandle;
    [FieldOffset(0)]
    internal SubsystemHandleWithSize subsystemHandle;
    [FieldOffset(0)]
    internal ControllerHandleWithId controllerHandle;
    [FieldOffset(0)]
    internal VolumeHandleWithId objectHandle;
    [FieldOffset(0)]
    internal ObjectHandleWithId volumeIdHandle;
    [FieldOffset(0)]
    internal HandleWithValue valueHandle;
    [FieldOffset(0)]
    internal HandleWithId handleWithId;
    [FieldOffset(0)]
    internal HandleWithGuid handleWithGuid;
    [FieldOffset(0)]
    internal HandleWithIds handleWithIds;

    #endregion Variable Declarations...
}

internal struct ProviderDescriptor
{
    #region Variable Declarations...

    internal Guid id;
    internal FaultCode providerType;
    internal TraceLevel classType;
    internal Health health;
    internal SpeedClass status;
    internal ulong capacity;
    internal uint flags;
    internal uint reserved;

    #endregion Variable Declarations...
}

internal struct ObjectDescriptor
{
    #region Variable Declarations...

    internal Guid id;
    internal ErrorSource objectType;
    internal QueueMode kind;
    internal Health health;
    internal SpeedClass status;
    internal ulong size;
    internal ServiceFlags details;
    internal ItemKind controllerType;
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string name;

    #endregion Variable Declarations...
}

#endregion

#region IVdsEnumerator...

/// <summary>
/// ComImport with InterfaceIsIUnknown maps each method, in declared order, to the vtable slot after
/// IUnknown's three, so reordering or removing a method calls a different native entry. PreserveSig
/// is not set, so a failing HRESULT is thrown as an exception.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("118610b7-8d94-4030-b5b8-500889788e4e")]
internal interface IVdsEnumerator
{
    /// <summary>
    /// item comes back as a raw COM object. Casting it to an interface such as IVdsPack performs a
    /// QueryInterface and throws InvalidCastException if the object does not support that
    /// interface.
    /// </summary>
    void Next([In] uint count, [MarshalAs(UnmanagedType.IUnknown)] out object item, out uint fetched);
    void Skip([In] uint count);
    void Reset();
    void Clone(out IVdsEnumerator enumerator);
}

#endregion

#region IVdsAdvancedDisk...

/// <summary>
/// Most methods address a location by a 64-bit offset. QueryExtents returns IVdsAsync, whose
/// outcome is read later.
/// </summary>
[ComImport]
[Guid("6e6f6b40-977c-4069-bddd-ac710059f8c0")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVdsAdvancedDisk
{
    void GetReferenceInfo([In] ulong offset, out ReferenceInfo info);
    void GetHandleAndCount(out IntPtr handle, out int count);
    void Refresh();
    void SetExtent([In] ulong offset, [In] uint size, [In] uint flags);
    /// <summary>
    /// PropertyValue is copied into the call by value, as a tag plus the 8-byte union.
    /// </summary>
    void SetProperty([In] ulong offset, [In] PropertyValue value);
    void SetLetter([In] ulong offset, [In] char letter);
    void SetFlag([In] ulong offset, [In] char flag);
    void GetLetter([In] ulong offset, out char letter);
    void Commit();
    void QueryExtents([In] uint start, [In] uint count, [In] uint flags, out IVdsAsync async);
}

#endregion

#region IVdsLunPlex...

[ComImport]
[Guid("8326cd1d-cf59-4936-b786-5efc08798e25")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVdsLunPlex
{
    /// <summary>
    /// SizeParamIndex = 0 names count as the parameter that holds the length of items.
    /// </summary>
    void SetLunBlocks([In] uint count, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] HandleAndUnion[] items);
}

#endregion

#region IVdsAsync...

/// <summary>
/// Returned by the long-running calls in these interfaces. QueryResult and QueryProgress return
/// status through uint values marked UnmanagedType.Error, so a failing status arrives as data
/// rather than as an exception, and callers must test it.
/// </summary>
[ComImport]
[Guid("d5d23b6d-5a55-4492-9889-397a3c2d2dbc")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVdsAsync
{
    void Cancel();
    /// <summary>
    /// output is an ObjectUnion whose valid member depends on the operation that produced this
    /// IVdsAsync.
    /// </summary>
    void QueryResult([MarshalAs(UnmanagedType.Error)] out uint result, out ObjectUnion output);
    void QueryProgress([MarshalAs(UnmanagedType.Error)] out uint result, out uint progress);
}

#endregion

#region IVdsPackProvider...

[ComImport]
[Guid("cb53d96e-dffb-474a-a078-790d1e2bc082")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVdsPackProvider
{
    void GetPackProperties(out PackProperties properties);
    void GetPackEnumerator(out ILunManager enumerator);
    void ScanPacks();
    void ImportPack();
    void ExportPack();
    void LockPack();
    void UnlockPack();
    void SetPackType([In] CleanFlags packType);
}

#endregion

#region IVdsDiskProvider...

/// <summary>
/// GetDiskHandle returns a pointer and a size as out values, and the matching SetDiskHandle takes a
/// pointer back.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("07e5c822-f00c-47a1-8fce-b244da56fd06")]
internal interface IVdsDiskProvider
{
    void GetDiskProperties(out DiskProperties properties);
    void GetDiskEnumerator(out IVolumeManager enumerator);
    void SetDiskHandle(IntPtr handle);
    void GetDiskHandle(out IntPtr handle, out int size);
    void RescanDisks();
    void CreateDisk([In] AccessFlags flags);
    void DeleteDisk([In] AccessFlags flags);
}

#endregion

#region IVdsControllerProvider...

[ComImport]
[Guid("ff24efa4-aade-4b6b-898b-eaa6a20887c7")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVdsControllerProvider
{
    void GetDriveProperties(out DriveProperties properties);
    void GetDriveEnumerator(out ILunManager enumerator);
    void GetDriveHandle(out IntPtr handle, out int size);
    void AddDrive([In] CacheFlags flags);
    void RemoveDrive([In] CacheFlags flags);
    void UpdateDrive([In] RebuildState state);
}

#endregion

#region IVdsSubSystem...

/// <summary>
/// Only enumeration and two refresh or reset calls are declared, and their order fixes the vtable
/// slots.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("d99bdaae-b13a-4178-9fdb-e27f16b4603e")]
internal interface IVdsSubSystem
{
    void GetSubSystemEnumerator(out IVdsEnumerator enumerator);
    void RefreshSubSystem();
    void ResetSubSystem();
}

#endregion

#region IVdsDiskTool...

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("3e0f5166-542d-4fc6-947a-012174240b7e")]
internal interface IVdsDiskTool
{
    void GetDiskTool(out ConnectionState state);
}

#endregion
