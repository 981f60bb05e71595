/*
 * Declares two more COM interfaces: a volume creator that creates or sizes a volume from a
 * DiskCreateOptions record and enumerates volumes over an offset range, and a pack interface that
 * reads pack and legacy disk records, adds or removes disks, and gets or sets create options.
 * Method order fixes each vtable slot, and calls returning IVdsAsync give back an object to query
 * for the outcome.
 */
#region Using

using System;
using System.Runtime.InteropServices;

#endregion

#region IVdsVolumeCreator...

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("d5b5937a-f188-4c79-b86c-11c920ad11b8")]
internal interface IVdsVolumeCreator
{
    /// <summary>
    /// options is passed by ref, so the native call reads the caller's record in place.
    /// </summary>
    void CreateVolume(ObjectKind kind, ulong size, System.Guid id, [MarshalAs(UnmanagedType.LPWStr)] string name, ref DiskCreateOptions options, out IVdsAsync async);
    void QueryVolumeSize(ObjectKind kind, System.Guid id, ref DiskCreateOptions options, out ulong size);
    void EnumerateVolumes(ulong offset, ulong length, ref ExtendedDiskInfo info, out IVdsEnumerator enumerator);
}

#endregion

#region IVdsPack...

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("3540a9c7-e60f-4111-a840-8bba6c2c83d8")]
internal interface IVdsPack
{
    void GetPackInfo(out PackInfo info);
    void GetVolumeEnumerator(out ILunManager enumerator);
    void GetLegacyDiskInfo(out LegacyDiskInfo info);
    void ActivatePack();
    /// <summary>
    /// SizeParamIndex = 2 points at count, the third parameter (size is 0, diskIds 1), as the
    /// length of diskIds.
    /// </summary>
    void AddDisks([In] ulong size, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] System.Guid[] diskIds, [In] int count, out IVdsAsync async);
    void GetVolumeById([In] ulong id, out IVdsAsync async);
    void GetVolumeList(out IVdsEnumerator enumerator);
    void RemoveDisk([In] System.Guid diskId, out IVdsAsync async);
    void GetDiskByGuid([In] System.Guid diskId, out IVdsAsync async);
    void GetDefaultVolume(out IVdsAsync async);
    void SetPackName([In] [MarshalAs(UnmanagedType.LPWStr)] string name);
    void DeletePack();
    void CommitPack();
    void GetCreateOptions(out DiskCreateOptions options);
    void SetCreateOptions([In] ref DiskCreateOptions options);
    void SetPackStatus([In] FormatKind status);
    /// <summary>
    /// SizeParamIndex = 1 points at count as the length of ids.
    /// </summary>
    void CountGuids([In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] System.Guid[] ids, [In] int count, out ulong result);
}

#endregion
