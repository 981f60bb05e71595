namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// The kind of logical disk <see cref="WmiDiskSensor"/> watches; the values are those of
    /// Win32_LogicalDisk.DriveType, and <see cref="ALL"/> takes any kind.
    /// </summary>
    public enum DriveType
    {
        ALL = -1,
        Unknown = 0,
        NoRootDirectory = 1,
        RemovableDisk = 2,
        LocalDisk = 3,
        NetworkDrive = 4,
        CompactDisc = 5,
        RamDisk = 6
    }
}
