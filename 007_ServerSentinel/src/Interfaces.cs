/*
 * COM interop declarations for the storage service's interfaces and its loader class. The runtime
 * binds each method of an IUnknown interface by its vtable slot, so the methods inside every
 * interface must keep exactly the order written here. Each Guid is the identifier the runtime
 * passes to QueryInterface when a COM object is cast to that interface. A caller creates
 * ServiceLoader and calls LoadService to get an IDiskDescriptor, then reaches further objects
 * through its query methods and GetObject. Methods without PreserveSig turn a failing HRESULT into
 * an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[Guid("0ee1a790-5d2e-4abb-8c99-c481e8be2138")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IPackProvider
{
  void GetProperties(out VolumeInfo properties);
  void GetPack(out IVdsPack pack);
  /// <summary>
  /// The extents come back as a raw pointer plus a count; the marshaller neither copies nor frees
  /// that buffer, so the caller reads count elements from it by hand.
  /// </summary>
  void QueryExtents(out IntPtr extents, out int count);
  void GetOptions(out DiskCreateOptions options);
  void SetOptions([In] ref DiskCreateOptions options);
}

[ComImport]
[Guid("3b69d7f5-9d94-4648-91ca-79939ba263bf")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IVolumeManager
{
  void GetProperties(out SubsystemInfo properties);
  void GetProvider(out IProviderQuery provider);
  void QueryControllers(out IVdsEnumerator enumerator);
  void QueryDrives(out IVdsEnumerator enumerator);
  /// <summary>
  /// SizeParamIndex counts from zero (source 0, luns 1, count 2), so the marshaller sends as many
  /// elements of luns as count says.
  /// </summary>
  void Execute([In] ErrorSource source, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] LunIdentity[] luns, [In] int count, [In] uint flags, out IVdsAsync async);
  void Lock([In] Guid id, [In] LockKind kind, [In] [MarshalAs(UnmanagedType.U4)] uint timeout);
  void Unlock();
  void Replace([In] Guid oldId, [In] Guid newId, out IVdsAsync async);
  void Remove([In] Guid id);
  void Refresh(out IVdsAsync async);
}

[ComImport]
[Guid("10c5e575-7984-4e81-a56b-431f5f92ae42")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IProviderQuery
{
  void GetProperties(out PackDescriptor properties);
}

[ComImport]
[Guid("0818a8ef-9ba9-40d8-a6f9-e22833cc771e")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IDiskDescriptor
{
  /// <summary>
  /// PreserveSig hands back the raw HRESULT as the int result instead of throwing, so the caller
  /// tests the status as a number; the same holds for WaitForServiceReady below.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)]
  int IsServiceReady();
  [MethodImpl(MethodImplOptions.PreserveSig)]
  int WaitForServiceReady();
  /// <summary>
  /// Without PreserveSig, a failing HRESULT from this and the later methods surfaces as a
  /// COMException rather than as a return value.
  /// </summary>
  void GetProperties(out StringWithValue properties);
  /// <summary>
  /// The flags choose which providers are listed; for example, DiagnosticFlags.Software |
  /// DiagnosticFlags.Hardware is 3 and asks for both kinds.
  /// </summary>
  void QueryProviders([In] DiagnosticFlags flags, out IVdsEnumerator enumerator);
  void QueryPlexes(out IVdsEnumerator enumerator);
  void QueryPaths(out IVdsEnumerator enumerator);
  /// <summary>
  /// Takes the ObjectType enum from VDS.COM.Enumerations, not one of the local enums. The object
  /// comes back as a plain IUnknown; casting it to the interface that matches the requested type
  /// runs QueryInterface, and the cast throws InvalidCastException if the object lacks that
  /// interface.
  /// </summary>
  void GetObject([In] Guid id, [In] Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType type, [MarshalAs(UnmanagedType.IUnknown)] out object result);
  /// <summary>
  /// [In][Out] with SizeParamIndex = 1 means the caller allocates partitions with count elements,
  /// and the marshaller copies the filled elements back after the call.
  /// </summary>
  void QueryPartitions([In] char letter, [In] uint count, [In] [Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] PartitionInfo[] partitions);
  void QueryExtents(out IntPtr extents, out uint count);
  void Extend();
  void Shrink();
  void Delete();
  void AddPlex([In] IVdsLunPlex plex, out uint plexIndex);
  void RemovePlex([In] uint plexIndex);
  void Repair();
  void SetFlags([In] DiskFlags flags);
  void ClearFlags([In] DiskFlags flags);
}

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("e0393303-90d4-4a97-ab71-e9b671ee2729")]
internal interface IStringLookup
{
  /// <summary>
  /// The name is marshalled as a null-terminated UTF-16 string, and the returned descriptor is the
  /// entry point for the other queries.
  /// </summary>
  void LoadService([In] [MarshalAs(UnmanagedType.LPWStr)] string name, out IDiskDescriptor descriptor);
}

/// <summary>
/// The service loader coclass (CLSID_VdsLoader); created with new and cast to IStringLookup.
/// </summary>
[ComImport]
[Guid("9c38ed61-d565-4728-aeee-c80952f0ecde")]
internal class ServiceLoader
{
}

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("932ca8cf-0eb3-4ba8-9620-22665d7f8450")]
internal interface IVolumeCollection
{
  void GetProperties(out ExtendedDiskInfo properties);
  void GetProviderInfo(out ProviderInfo info);
  void SetProviderQuery(IProviderQuery provider);
  void SetDiskEnumerator(IVdsEnumerator enumerator);
  void SetVolumeEnumerator(IVdsEnumerator enumerator);
  /// <summary>
  /// Here count is a 64-bit long, so this slot's native parameter is 8 bytes wide, unlike the int
  /// and uint counts of the other QueryExtents declarations.
  /// </summary>
  void QueryExtents(out IntPtr extents, out long count);
}

[ComImport]
[Guid("6fcee2d3-6d90-4f91-80e2-a5c7caaca9d8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface ILunManager
{
  void GetProperties(out ControllerInfo properties);
  void GetProvider(out IProviderQuery provider);
  void QueryControllers(out IVdsEnumerator enumerator);
  void QueryDrives(out IVdsEnumerator enumerator);
  void QueryLuns(out IVdsEnumerator enumerator);
  /// <summary>
  /// Port and controller numbers are each marshalled as 16-bit unsigned values.
  /// </summary>
  void GetControllerProvider([In] ushort portNumber, [In] ushort controllerNumber, out IVdsControllerProvider provider);
  void Reset();
  void Refresh();
  /// <summary>
  /// SizeParamIndex = 3 counts kind as 0, so count gives the number of driveIds to send. Passing
  /// options by ref marshals the structure as a pointer to the caller's copy.
  /// </summary>
  void CreateLun([In] ObjectKind kind, [In] ulong size, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] Guid[] driveIds, [In] int count, [In] [MarshalAs(UnmanagedType.LPWStr)] string unmaskingList, [In] ref DiskCreateOptions options, out IVdsAsync async);
  void ReplaceDrive([In] Guid oldDriveId, [In] Guid newDriveId);
  void SetStatus([In] StatusCode status);
  void QueryMaxLunSize([In] ObjectKind kind, [In] Guid[] driveIds, [In] int count, [In] ref DiskCreateOptions options, out ulong maxSize);
}

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("9aa58360-ce33-4f92-b658-ed24b14425b8")]
internal interface IDriveList
{
  void QueryItems(out IVdsEnumerator enumerator);
  void GetVolumeManager(out IVolumeManager manager);
}

[ComImport]
[Guid("88306bb2-e71f-478c-86a2-79da200a0f11")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IPortalCollection
{
  void GetProperties(out ObjectDescriptor properties);
  void GetVolumeManager(out IVolumeManager manager);
  void QueryItems(out IVdsEnumerator enumerator);
  /// <summary>
  /// SizeParamIndex = 1 ties the length of luns to count, which here is a uint.
  /// </summary>
  void Add([In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] LunIdentity[] luns, [In] uint count, out IVdsAsync async);
  void Extend([In] ulong size, out IVdsAsync async);
  void AddItem([In] Guid id, out IVdsAsync async);
  void RemoveItem([In] Guid id, out IVdsAsync async);
  void RepairItem([In] Guid id, out IVdsAsync async);
  void SetMask([In] uint mask);
  /// <summary>
  /// Unlike ClearFlags, this call takes a uint mask alongside the ServiceFlags bits.
  /// </summary>
  void SetFlags([In] ServiceFlags flags, [In] uint mask);
  void ClearFlags([In] ServiceFlags flags);
}

[ComImport]
[Guid("ee2d5ded-6236-4169-931d-b9778ce03dc6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IDiskPartition
{
  int GetProperties(out ControllerProperties properties);
  void CreateItem([In] ItemKind kind, [In] [MarshalAs(UnmanagedType.LPWStr)] string name, [In] uint first, [In] uint second, [In] uint third, [In] uint fourth, out IVdsAsync async);
  void SetName([In] [MarshalAs(UnmanagedType.LPWStr)] string name);
  void QueryExtents(out IntPtr extents, out int count);
  void QueryPaths(out IntPtr paths, out int count);
  void SetItem([In] [MarshalAs(UnmanagedType.LPWStr)] string name, [In] uint value);
  void Reset();
  void SetRange([In] uint start, [In] uint end);
  void SetFlags([In] OptionFlags flags);
  void ClearFlags([In] OptionFlags flags);
}

[ComImport]
[Guid("4daa0135-e1d1-40f1-aaa5-3cc1e53221c3")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IControllerCollection
{
  void GetProperties(out ProviderDescriptor properties);
  /// <summary>
  /// Returns the IPortalCollection declared above, whose GetVolumeManager and QueryItems lead on
  /// from the controller collection.
  /// </summary>
  void GetPortals(out IPortalCollection portals);
  void QueryExtents(out IntPtr extents, out int count);
  /// <summary>
  /// The same luns/count pairing as IPortalCollection.Add, except that count is a signed int here.
  /// </summary>
  void Add([In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] LunIdentity[] luns, [In] int count, out IVdsAsync async);
}
