/*
 * Describes one item from the controller enumeration: its health, first path name, disk extents,
 * linked disk and error condition. Structures is the base for Identifier, Condition and
 * Observable, and all three look only at the first extent. IsEnabled is read fresh each time and
 * decides whether Condition comes from the item's own properties or from the disk behind the first
 * extent. Name, Structures and a non-None Condition are cached in fields once found.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

internal class Settings
{
    private IDiskDescriptor locator;
    private IPortalCollection provider;
    private string name;
    private ErrorSource condition;
    private Guid identifier;
    private List<VolumeProperties> structures = new List<VolumeProperties>();

    public Settings(IPortalCollection pProvider, IDiskDescriptor pLocator)
    {
        Locator = pLocator;
        Provider = pProvider;
    }

    public IDiskDescriptor Locator
    {
        get
        {
            return locator;
        }
        private set
        {
            locator = value;
        }
    }

    public IPortalCollection Provider
    {
        get
        {
            return provider;
        }
        private set
        {
            provider = value;
        }
    }

    public ObjectDescriptor Descriptor
    {
        get
        {
            ObjectDescriptor pDescriptor = default(ObjectDescriptor);
            if (Provider != null)
            {
                // A fresh query runs on each access; with no Provider the zeroed default struct is
                // returned.
                Provider.GetProperties(out pDescriptor);
            }
            return pDescriptor;
        }
    }

    public Health CurrentHealth
    {
        get
        {
            Health eHealth = Descriptor.health;
            if (eHealth != Health.Unknown)
            {
                return eHealth;
            }

            // Used only when the reported health is Unknown. Unknown, NoMedia and Failed kinds map
            // to Failed, Online maps to Healthy, and any other kind keeps Unknown.
            switch (Descriptor.kind)
            {
                case QueueMode.Unknown:
                case QueueMode.NoMedia:
                case QueueMode.Failed:
                    return Health.Failed;
                case QueueMode.Online:
                    return Health.Healthy;
                default:
                    return eHealth;
            }
        }
    }

    public string Name
    {
        get
        {
            if (name != null)
            {
                return name;
            }
            // Set before querying so that a failed lookup still caches the empty string and later
            // reads do not retry.
            name = string.Empty;

            IDiskPartition pPartition = Provider as IDiskPartition;
            IntPtr pNames = IntPtr.Zero;
            IntPtr pString = IntPtr.Zero;
            try
            {
                int iCount;
                try
                {
                    pPartition.QueryPaths(out pNames, out iCount);
                }
                catch (COMException)
                {
                    iCount = 0;
                }
                if (iCount != 0)
                {
                    // Only the first entry of the returned pointer array is read and converted to
                    // text.
                    pString = Marshal.ReadIntPtr(pNames);
                    name = Marshal.PtrToStringAuto(pString);
                }
                return name;
            }
            finally
            {
                // The finally block frees the first string and then the array, after the return
                // value has been fixed.
                if (pString != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pString);
                }
                if (pNames != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pNames);
                }
            }
        }
        private set
        {
            name = value;
        }
    }

    public ErrorSource Condition
    {
        get
        {
            // None doubles as "not yet computed", so any path that ends with None runs again on
            // every read.
            if (condition != ErrorSource.None)
            {
                return condition;
            }

            if (IsEnabled)
            {
                // When the provider reports the Enabled flag, the condition is taken straight from
                // the item's own properties.
                condition = Descriptor.objectType;
                return condition;
            }

            if (Structures.Count == 0)
            {
                return condition;
            }

            VolumeProperties pFirst = Structures[0];
            // Reading the condition also stores the first extent's id as Identifier.
            Identifier = pFirst.id;
            object pUnknown = null;
            try
            {
                Locator.GetObject(pFirst.id, ObjectType.Disk, out pUnknown);
            }
            catch (COMException)
            {
                // A failed lookup returns without caching, so the next read tries again.
                return condition;
            }

            IVdsDiskProvider pDisk = pUnknown as IVdsDiskProvider;
            if (pDisk == null)
            {
                condition = ErrorSource.None;
                return condition;
            }

            DiskProperties pProperties;
            pDisk.GetDiskProperties(out pProperties);

            // The disk's flags and sectorSize are compared with fixed values in this order: flags
            // 2 gives DiskOffline, flags 51 gives DiskMissing, a sectorSize other than 12 gives
            // DiskUnsupported, and anything else gives DiskDegraded.
            if (pProperties.flags == 2u)
            {
                condition = ErrorSource.DiskOffline;
                return condition;
            }
            if (pProperties.flags == 51u)
            {
                condition = ErrorSource.DiskMissing;
                return condition;
            }
            if (pProperties.sectorSize != 12u)
            {
                condition = ErrorSource.DiskUnsupported;
                return condition;
            }
            condition = ErrorSource.DiskDegraded;
            return condition;
        }
        private set
        {
            condition = value;
        }
    }

    public virtual DiskObservable Observable
    {
        get
        {
            // Returns null when the provider is enabled, when there are no extents, or when the
            // disk lookup fails. A lookup that yields no IVdsDiskProvider still produces a
            // DiskObservable whose Disk is null, so its Descriptor is zeroed and its Entries are
            // empty.
            if (IsEnabled)
            {
                return null;
            }
            if (Structures.Count == 0)
            {
                return null;
            }

            VolumeProperties pFirst = Structures[0];
            object pUnknown;
            try
            {
                Locator.GetObject(pFirst.id, ObjectType.Disk, out pUnknown);
            }
            catch (COMException)
            {
                return null;
            }
            return new DiskObservable(pUnknown as IVdsDiskProvider);
        }
    }

    public List<VolumeProperties> Structures
    {
        get
        {
            if (structures.Count > 0)
            {
                return structures;
            }

            IVdsEnumerator pEnumerator = null;
            if (Provider != null)
            {
                try
                {
                    // A failing query returns the still-empty list, and the next read tries again.
                    Provider.QueryItems(out pEnumerator);
                }
                catch (COMException)
                {
                    return structures;
                }
            }

            object pUnknown = null;
            if (pEnumerator != null)
            {
                uint uiFetched;
                // Only the first enumerated item is read, and extents are taken from it alone.
                pEnumerator.Next(1u, out pUnknown, out uiFetched);
            }

            IControllerCollection pControllers = pUnknown as IControllerCollection;
            if (pControllers == null)
            {
                return structures;
            }

            IntPtr pArray = IntPtr.Zero;
            try
            {
                int iCount;
                try
                {
                    pControllers.QueryExtents(out pArray, out iCount);
                }
                catch (COMException)
                {
                    // Treated as zero extents, so the loop is skipped and the finally block still
                    // frees the array.
                    iCount = 0;
                }

                IntPtr pCurrent = pArray;
                for (int iIndex = 0; iIndex < iCount; iIndex++)
                {
                    VolumeProperties pProperties = (VolumeProperties)Marshal.PtrToStructure(pCurrent, typeof(VolumeProperties));
                    structures.Add(pProperties);
                    // Copies each element, frees its native fields, then steps by the struct size
                    // to the next element.
                    Marshal.DestroyStructure(pCurrent, typeof(VolumeProperties));
                    pCurrent = NativeHelpers.OffsetPointer(pCurrent, (uint)Marshal.SizeOf(typeof(VolumeProperties)));
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(pArray);
            }
            return structures;
        }
    }

    public Guid Identifier
    {
        get
        {
            // Filled lazily from the first extent while still Guid.Empty, so reading it may
            // trigger the Structures query.
            if (identifier == Guid.Empty && Structures.Count > 0)
            {
                identifier = Structures[0].id;
            }
            return identifier;
        }
        private set
        {
            identifier = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            // Walks from the provider to the volume manager to the provider query; a COMException
            // anywhere in that chain counts as not enabled.
            IProviderQuery pQuery = null;
            try
            {
                IVolumeManager pManager;
                Provider.GetVolumeManager(out pManager);
                pManager.GetProvider(out pQuery);
            }
            catch (COMException)
            {
                pQuery = null;
            }
            if (pQuery == null)
            {
                return false;
            }

            PackDescriptor pDescriptor;
            try
            {
                pQuery.GetProperties(out pDescriptor);
            }
            catch (COMException)
            {
                return false;
            }
            // Tests only the Enabled bit, so other bits set in kind do not matter. The result is
            // not cached, so each read of Condition or Observable repeats these calls.
            return (pDescriptor.kind & PermissionFlags.Enabled) == PermissionFlags.Enabled;
        }
    }
}
