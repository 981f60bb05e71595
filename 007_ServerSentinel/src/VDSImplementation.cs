using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

/// <summary>
/// Wraps a subsystem and gives access to the disks it contains.
/// </summary>
internal class DiskCollection
{
    private List<Disk2> disks = new List<Disk2>();

    /// <summary>
    /// Wraps a subsystem interface.
    /// </summary>
    /// <param name="subSystem"></param>
    internal DiskCollection(IVdsSubSystem subSystem)
    {
        Root = subSystem;
    }

    /// <summary>
    /// Gets the subsystem interface that this class wraps.
    /// </summary>
    public IVdsSubSystem Root { get; private set; }

    /// <summary>
    /// Gets the descriptor of the subsystem, or the default
    /// value if the subsystem cannot be queried for it.
    /// </summary>
    /// <returns></returns>
    public PackDescriptor GetDisk()
    {
        PackDescriptor descriptor = default(PackDescriptor);
        // The descriptor stays at its default when the subsystem does not support the query
        // interface.
        IProviderQuery query = Root as IProviderQuery;
        if (query != null)
            query.GetProperties(out descriptor);
        return descriptor;
    }

    /// <summary>
    /// Gets the connection state of the subsystem, or the
    /// default value if the COM call fails.
    /// </summary>
    /// <returns></returns>
    public ConnectionState TryGetRootInfo()
    {
        IVdsDiskTool tool = Root as IVdsDiskTool;
        ConnectionState state;
        // A failed query yields the default state instead of an exception; a subsystem that is not
        // a disk tool leaves tool null and also yields the default state.
        if (tool == null)
            return default(ConnectionState);
        try { tool.GetDiskTool(out state); }
        catch (COMException) { return default(ConnectionState); }
        return state;
    }

    /// <summary>
    /// Gets the disks of the subsystem. The list is filled
    /// on the first call and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<Disk2> GetDisks()
    {
        // An empty list counts as not yet filled, so a subsystem with no disks or a failed query
        // is enumerated again on every call.
        if (disks.Count > 0)
            return disks;

        IVdsEnumerator enumerator;
        // When the enumerator cannot be obtained the empty list is returned and no exception
        // reaches the caller.
        try { Root.GetSubSystemEnumerator(out enumerator); }
        catch (COMException) { return disks; }

        while (true)
        {
            object item;
            uint fetched;
            // Items are fetched one at a time; a fetched count of zero marks the end of the
            // enumeration.
            enumerator.Next(1, out item, out fetched);
            if (fetched == 0)
                break;

            // Items that do not expose the expected interface are skipped without error.
            ILunManager lun = item as ILunManager;
            if (lun != null)
                disks.Add(new Disk2(lun));
        }
        return disks;
    }
}

/// <summary>
/// Wraps a single disk and gives access to its volumes,
/// partitions and enclosures.
/// </summary>
internal class Disk2
{
    private List<Volume2> volumes = new List<Volume2>();
    private List<Partition> partitions = new List<Partition>();
    private List<Enclosure> enclosures = new List<Enclosure>();

    /// <summary>
    /// Wraps a disk interface.
    /// </summary>
    /// <param name="handle"></param>
    public Disk2(ILunManager handle)
    {
        Handle = handle;
    }

    /// <summary>
    /// Gets the disk interface that this class wraps.
    /// </summary>
    public ILunManager Handle { get; private set; }

    /// <summary>
    /// Gets the properties of the disk.
    /// </summary>
    /// <returns></returns>
    public ControllerInfo GetInfo()
    {
        ControllerInfo info;
        Handle.GetProperties(out info);
        return info;
    }

    /// <summary>
    /// Gets the volumes of the disk. The list is filled
    /// on the first call and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<Volume2> GetPartitions()
    {
        // As with the disk list, an empty result is not cached, so each call retries the
        // enumeration.
        if (volumes.Count > 0)
            return volumes;

        IVdsEnumerator enumerator;
        try { Handle.QueryLuns(out enumerator); }
        catch (COMException) { return volumes; }

        while (true)
        {
            object item;
            uint fetched;
            enumerator.Next(1, out item, out fetched);
            if (fetched == 0)
                break;

            IVdsPack pack = item as IVdsPack;
            if (pack != null)
                volumes.Add(new Volume2(pack));
        }
        return volumes;
    }

    /// <summary>
    /// Gets the partitions of the disk. The list is filled
    /// on the first call and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<Partition> GetUnits()
    {
        // An empty result is not cached, so each call retries the enumeration.
        if (partitions.Count > 0)
            return partitions;

        IVdsEnumerator enumerator;
        try { Handle.QueryDrives(out enumerator); }
        catch (COMException) { return partitions; }

        while (true)
        {
            object item;
            uint fetched;
            enumerator.Next(1, out item, out fetched);
            if (fetched == 0)
                break;

            IVdsPackProvider provider = item as IVdsPackProvider;
            if (provider != null)
                partitions.Add(new Partition(provider));
        }
        return partitions;
    }

    /// <summary>
    /// Gets the enclosures of the disk. The list is filled
    /// on the first call and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<Enclosure> GetEnclosures()
    {
        // An empty result is not cached, so each call retries the enumeration.
        if (enclosures.Count > 0)
            return enclosures;

        IVdsEnumerator enumerator;
        try { Handle.QueryControllers(out enumerator); }
        catch (COMException) { return enclosures; }

        while (true)
        {
            object item;
            uint fetched;
            enumerator.Next(1, out item, out fetched);
            if (fetched == 0)
                break;

            IVdsControllerProvider controller = item as IVdsControllerProvider;
            if (controller != null)
                enclosures.Add(new Enclosure(controller));
        }
        return enclosures;
    }
}

/// <summary>
/// Wraps a controller of an enclosure.
/// </summary>
internal class Enclosure
{
    /// <summary>
    /// Wraps a controller interface.
    /// </summary>
    /// <param name="controller"></param>
    public Enclosure(IVdsControllerProvider controller)
    {
        Controller = controller;
    }

    /// <summary>
    /// Gets the controller interface that this class wraps.
    /// </summary>
    public IVdsControllerProvider Controller { get; private set; }

    /// <summary>
    /// Gets the properties of the controller.
    /// </summary>
    /// <returns></returns>
    public DriveProperties GetInfo()
    {
        DriveProperties info;
        Controller.GetDriveProperties(out info);
        return info;
    }

    /// <summary>
    /// Gets the health of the controller. If the controller
    /// reports no health, it is derived from its status.
    /// </summary>
    public Health Health
    {
        get
        {
            // Health is read from the properties first; only Unknown falls through to the status
            // mapping below.
            Health health = GetInfo().health;
            if (health != Health.Unknown)
                return health;

            // GetInfo is called a second time here, so the status comes from a fresh query that
            // may differ from the one that gave the health.
            switch (GetInfo().mediaType)
            {
                case RebuildState.Online:
                    return Health.Healthy;
                case RebuildState.Unknown:
                case RebuildState.NotReady:
                case RebuildState.Offline:
                case RebuildState.Failed:
                    return Health.Failed;
                // Any other status keeps the Unknown health read above.
                default:
                    return health;
            }
        }
    }
}

/// <summary>
/// Wraps a partition provider.
/// </summary>
internal class Partition
{
    /// <summary>
    /// Wraps a partition provider interface.
    /// </summary>
    /// <param name="drive"></param>
    public Partition(IVdsPackProvider drive)
    {
        Drive = drive;
    }

    /// <summary>
    /// Gets the partition provider interface that this class wraps.
    /// </summary>
    public IVdsPackProvider Drive { get; private set; }

    /// <summary>
    /// Gets the properties of the partition.
    /// </summary>
    /// <returns></returns>
    public PackProperties GetInfo()
    {
        PackProperties info;
        Drive.GetPackProperties(out info);
        return info;
    }

    /// <summary>
    /// Gets the health of the partition. If the partition
    /// reports no health, it is derived from its status.
    /// </summary>
    public Health Health
    {
        get
        {
            // Only an Unknown health is replaced by one derived from the status.
            Health health = GetInfo().health;
            if (health != Health.Unknown)
                return health;

            switch (GetInfo().packType)
            {
                case CleanFlags.Online:
                    return Health.Healthy;
                case CleanFlags.Unknown:
                case CleanFlags.NotReady:
                case CleanFlags.Offline:
                case CleanFlags.Failed:
                    return Health.Failed;
                // Any other status keeps the Unknown health read above.
                default:
                    return health;
            }
        }
    }
}

/// <summary>
/// Wraps a volume and gives access to its disk and storage pools.
/// </summary>
internal class Volume2
{
    private Disk2 disk;
    private List<StoragePool> pools = new List<StoragePool>();
    private List<Guid> guids = new List<Guid>();

    /// <summary>
    /// Wraps a volume interface.
    /// </summary>
    /// <param name="volumeHandle"></param>
    public Volume2(IVdsPack volumeHandle)
    {
        VolumeHandle = volumeHandle;
    }

    /// <summary>
    /// Gets the volume interface that this class wraps.
    /// </summary>
    public IVdsPack VolumeHandle { get; private set; }

    /// <summary>
    /// Gets the properties of the volume.
    /// </summary>
    /// <returns></returns>
    public PackInfo GetInfo()
    {
        PackInfo info;
        VolumeHandle.GetPackInfo(out info);
        return info;
    }

    /// <summary>
    /// Gets the disk that holds the volume.
    /// </summary>
    /// <returns></returns>
    public Disk2 GetDisk()
    {
        // The cached disk field is returned when set; with a null handle this is null.
        if (VolumeHandle == null || disk != null)
            return disk;

        ILunManager lun;
        // A new wrapper is built on every call because the result is not stored in the disk field.
        VolumeHandle.GetVolumeEnumerator(out lun);
        return new Disk2(lun);
    }

    /// <summary>
    /// Gets the health of the volume. If the volume
    /// reports no health, it is derived from its status.
    /// </summary>
    public Health Health
    {
        get
        {
            // Only an Unknown health is replaced by one derived from the status.
            Health health = GetInfo().health;
            if (health != Health.Unknown)
                return health;

            switch (GetInfo().subType)
            {
                case FormatKind.Online:
                    return Health.Healthy;
                case FormatKind.Unknown:
                case FormatKind.NotReady:
                case FormatKind.Offline:
                case FormatKind.Failed:
                    return Health.Failed;
                // Any other status keeps the Unknown health read above.
                default:
                    return health;
            }
        }
    }

    /// <summary>
    /// Gets the IDs of all providers of the storage pools
    /// of the volume. The list is filled on the first call
    /// and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<Guid> GetGuids()
    {
        // Once filled, the list is not rebuilt even if the pools change later.
        if (guids.Count > 0)
            return guids;

        // Ids are appended in pool order and are not deduplicated, so a provider shared by two
        // pools appears twice.
        foreach (StoragePool pool in GetPools())
            foreach (ProviderProperties entry in pool.Entries)
                guids.Add(entry.id);
        return guids;
    }

    /// <summary>
    /// Gets the storage pools of the volume. The list is
    /// filled on the first call and reused afterwards.
    /// </summary>
    /// <returns></returns>
    public List<StoragePool> GetPools()
    {
        // An empty result is not cached, so each call retries the enumeration.
        if (pools.Count > 0)
            return pools;

        IVdsEnumerator enumerator;
        try { VolumeHandle.GetVolumeList(out enumerator); }
        catch (COMException) { return pools; }

        while (true)
        {
            object item;
            uint fetched;
            enumerator.Next(1, out item, out fetched);
            if (fetched == 0)
                break;

            IPackProvider provider = item as IPackProvider;
            if (provider != null)
                pools.Add(new StoragePool(provider));
        }
        return pools;
    }
}

/// <summary>
/// Wraps a storage pool and gives access to its providers.
/// </summary>
internal class StoragePool
{
    private List<ProviderProperties> entries = new List<ProviderProperties>();

    /// <summary>
    /// Wraps a storage pool interface.
    /// </summary>
    /// <param name="poolHandle"></param>
    public StoragePool(IPackProvider poolHandle)
    {
        PoolHandle = poolHandle;
    }

    /// <summary>
    /// Gets the storage pool interface that this class wraps.
    /// </summary>
    public IPackProvider PoolHandle { get; private set; }

    /// <summary>
    /// Gets the properties of the storage pool.
    /// </summary>
    /// <returns></returns>
    public VolumeInfo GetInfo()
    {
        VolumeInfo info;
        PoolHandle.GetProperties(out info);
        return info;
    }

    /// <summary>
    /// Gets the provider properties of the storage pool. The
    /// native array is copied on the first call and freed.
    /// </summary>
    public List<ProviderProperties> Entries
    {
        get
        {
            // Entries are copied once; an empty native array leaves the list empty and makes the
            // next read query again.
            if (entries.Count > 0)
                return entries;
            if (PoolHandle == null)
                return entries;

            // Starting at zero lets the finally block free the buffer even when the query fails
            // before assigning it.
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int count;
                try { PoolHandle.QueryExtents(out buffer, out count); }
                catch (COMException) { count = 0; }

                IntPtr current = buffer;
                for (int i = 0; i < count; i++)
                {
                    ProviderProperties entry = (ProviderProperties)Marshal.PtrToStructure(current, typeof(ProviderProperties));
                    entries.Add(entry);
                    // Each element is destroyed right after it is copied, freeing memory the
                    // element points to before the array itself is freed.
                    Marshal.DestroyStructure(current, typeof(ProviderProperties));
                    // Elements lie back to back, so the pointer advances by the managed size of
                    // one structure, e.g. a size of 40 puts the third element at offset 80.
                    current = NativeHelpers.OffsetPointer(current, (uint)Marshal.SizeOf(typeof(ProviderProperties)));
                }
            }
            finally
            {
                // The array is freed in every case, including when copying throws part way
                // through.
                Marshal.FreeCoTaskMem(buffer);
            }
            return entries;
        }
    }

    /// <summary>
    /// Gets the health of the storage pool. If the pool
    /// reports no health, it is derived from its status.
    /// </summary>
    public Health Health
    {
        get
        {
            // Only an Unknown health is replaced by one derived from the status.
            Health health = GetInfo().health;
            if (health != Health.Unknown)
                return health;

            switch (GetInfo().fileSystem)
            {
                case LayoutKind.Online:
                    return Health.Healthy;
                case LayoutKind.Unknown:
                case LayoutKind.NotReady:
                case LayoutKind.Offline:
                case LayoutKind.Failed:
                    return Health.Failed;
                // Any other status keeps the Unknown health read above.
                default:
                    return health;
            }
        }
    }
}

/// <summary>
/// Queries a drive list for its usable volume managers.
/// </summary>
internal class DiskQuery
{
    private List<ObservableEnumerator> results = new List<ObservableEnumerator>();

    /// <summary>
    /// Creates a query over a drive list.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="filter"></param>
    public DiskQuery(IDriveList source, IDiskDescriptor filter)
    {
        Source = source;
        Filter = filter;
    }

    /// <summary>
    /// Gets or sets the descriptor handed to each result.
    /// </summary>
    public IDiskDescriptor Filter { get; set; }

    /// <summary>
    /// Gets or sets the drive list that is queried.
    /// </summary>
    public IDriveList Source { get; set; }

    /// <summary>
    /// Gets or sets the usable volume managers. Hidden, offline
    /// and invalid ones are skipped. The list is filled on the
    /// first call and reused afterwards.
    /// </summary>
    public List<ObservableEnumerator> Results
    {
        get
        {
            // An empty result is not cached, so when every manager is filtered out the source is
            // queried again on each read.
            if (results.Count > 0)
                return results;

            IVdsEnumerator enumerator;
            // Unlike the other enumerations, a COM failure here is not caught and reaches the
            // caller.
            Source.QueryItems(out enumerator);

            while (true)
            {
                object item;
                uint fetched;
                enumerator.Next(1, out item, out fetched);
                if (fetched == 0)
                    break;

                IVolumeManager manager = item as IVolumeManager;
                if (manager == null)
                    continue;

                SubsystemInfo info;
                manager.GetProperties(out info);
                // Managers are skipped in this order: hidden, then offline, then those whose name
                // matches "invalid" in any case under the current culture.
                if (info.type == MountFlags.Hidden)
                    continue;
                if (info.kind == ReadMode.Offline)
                    continue;
                if (!string.IsNullOrEmpty(info.name) && info.name.Equals("invalid", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                // Every result shares the same Filter instance held at the time of this read.
                results.Add(new ObservableEnumerator(manager, Filter));
            }
            return results;
        }
        set
        {
            // Assigning a non-empty list makes the getter return it without querying; assigning
            // null makes the next read throw.
            results = value;
        }
    }
}
