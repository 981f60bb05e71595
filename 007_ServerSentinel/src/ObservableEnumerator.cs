/*
 * Enumerates the volume service's controllers and drives, wrapping each usable item as a Settings
 * or DiskObservable object. Both lists are cached after the first non-empty pass. Enumerator must
 * be set before Volumes, Pools or Root is read. Locator is handed to every Settings so that each
 * can later look up disks by id.
 */
using System.Collections.Generic;

internal class ObservableEnumerator
{
    private IDiskDescriptor locator;
    private IVolumeManager enumerator;
    private List<Settings> volumes = new List<Settings>();
    private List<DiskObservable> pools = new List<DiskObservable>();

    public ObservableEnumerator(IVolumeManager pEnumerator, IDiskDescriptor pLocator)
    {
        Enumerator = pEnumerator;
        Locator = pLocator;
    }

    public IDiskDescriptor Locator
    {
        get
        {
            return locator;
        }
        set
        {
            locator = value;
        }
    }

    public IVolumeManager Enumerator
    {
        get
        {
            return enumerator;
        }
        set
        {
            enumerator = value;
        }
    }

    public List<Settings> Volumes
    {
        get
        {
            if (volumes.Count > 0)
            {
                return volumes;
            }

            IVdsEnumerator pEnumerator;
            Enumerator.QueryControllers(out pEnumerator);
            // Pulls one item per Next call and stops when none is fetched; items that are not
            // IPortalCollection are skipped.
            while (true)
            {
                object pUnknown;
                uint uiFetched;
                pEnumerator.Next(1u, out pUnknown, out uiFetched);
                if (uiFetched == 0u)
                {
                    break;
                }

                IPortalCollection pPortal = pUnknown as IPortalCollection;
                if (pPortal != null)
                {
                    volumes.Add(new Settings(pPortal, Locator));
                }
            }
            return volumes;
        }
        set
        {
            // Replacing the list also replaces the cache; an empty list makes the next read
            // enumerate again.
            volumes = value;
        }
    }

    public List<DiskObservable> Pools
    {
        get
        {
            if (pools.Count > 0)
            {
                return pools;
            }

            IVdsEnumerator pEnumerator;
            Enumerator.QueryDrives(out pEnumerator);
            while (true)
            {
                object pUnknown;
                uint uiFetched;
                pEnumerator.Next(1u, out pUnknown, out uiFetched);
                if (uiFetched == 0u)
                {
                    break;
                }

                // Only items exposing IVdsDiskProvider are kept, and each gets its own
                // DiskObservable.
                IVdsDiskProvider pDisk = pUnknown as IVdsDiskProvider;
                if (pDisk != null)
                {
                    pools.Add(new DiskObservable(pDisk));
                }
            }
            return pools;
        }
        set
        {
            pools = value;
        }
    }

    public SubsystemInfo Root
    {
        get
        {
            SubsystemInfo pInfo;
            // Not cached: every read asks the service for its properties again.
            Enumerator.GetProperties(out pInfo);
            return pInfo;
        }
    }
}
