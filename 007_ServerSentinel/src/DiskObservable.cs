/*
 * Wraps one disk provider from the volume service. It reads the disk's property block on demand
 * and lists its volume entries from a native array once. Its health value falls back to the power
 * state when the reported health is unknown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

internal class DiskObservable
{
    private Health currentHealth;
    private IVdsDiskProvider disk;
    private List<VolumeProperties> entries = new List<VolumeProperties>();

    public DiskObservable(IVdsDiskProvider pDisk)
    {
        Disk = pDisk;
    }

    public IVdsDiskProvider Disk
    {
        get
        {
            return disk;
        }
        private set
        {
            disk = value;
        }
    }

    /// <summary>
    /// Queries the provider on every access; with no Disk it returns the default struct, whose
    /// fields are all zero.
    /// </summary>
    public DiskProperties Descriptor
    {
        get
        {
            DiskProperties pProperties = default(DiskProperties);
            if (Disk != null)
            {
                Disk.GetDiskProperties(out pProperties);
            }
            return pProperties;
        }
    }

    public List<VolumeProperties> Entries
    {
        get
        {
            // Cached once non-empty; an empty result, for example after a COMException, is fetched
            // again on the next access.
            if (entries.Count > 0)
            {
                return entries;
            }
            if (Disk == null)
            {
                return entries;
            }

            IntPtr pArray = IntPtr.Zero;
            try
            {
                int iCount;
                try
                {
                    // A failing call is treated as zero entries, so the loop is skipped and the
                    // finally block still frees the array pointer.
                    Disk.GetDiskHandle(out pArray, out iCount);
                }
                catch (COMException)
                {
                    iCount = 0;
                }

                IntPtr pCurrent = pArray;
                for (int iIndex = 0; iIndex < iCount; iIndex++)
                {
                    VolumeProperties pProperties = (VolumeProperties)Marshal.PtrToStructure(pCurrent, typeof(VolumeProperties));
                    entries.Add(pProperties);
                    // Each element is first copied to a managed struct, then its marshalled fields
                    // are freed in native memory, and the pointer steps forward by the struct
                    // size.
                    Marshal.DestroyStructure(pCurrent, typeof(VolumeProperties));
                    pCurrent = NativeHelpers.OffsetPointer(pCurrent, (uint)Marshal.SizeOf(typeof(VolumeProperties)));
                }
            }
            finally
            {
                // Frees the array block itself once all elements are copied; FreeCoTaskMem ignores
                // a zero pointer.
                Marshal.FreeCoTaskMem(pArray);
            }
            return entries;
        }
    }

    public Health CurrentHealth
    {
        get
        {
            currentHealth = Descriptor.health;
            if (currentHealth != Health.Unknown)
            {
                return currentHealth;
            }

            // Reached only for Unknown health. On maps to Healthy, each listed non-On state maps
            // to Failed, and any other value leaves Unknown. Descriptor is queried a second time
            // here.
            switch (Descriptor.diskType)
            {
                case PowerState.On:
                    currentHealth = Health.Healthy;
                    break;
                case PowerState.Unknown:
                case PowerState.Off:
                case PowerState.Standby:
                case PowerState.Sleep:
                case PowerState.Hibernate:
                case PowerState.Error:
                    currentHealth = Health.Failed;
                    break;
            }
            return currentHealth;
        }
    }
}
