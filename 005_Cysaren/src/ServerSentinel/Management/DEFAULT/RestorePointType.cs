/*
 * Restore point kinds with fixed codes that are not contiguous: 0, 1, 10, 12 and 13.
 */
namespace Cysaren.ServerSentinel.Management.DEFAULT
{
    public enum RestorePointType
    {
        ApplicationInstall = 0,
        ApplicationUninstall = 1,
        DeviceDriverInstall = 10,
        ModifySettings = 12,
        CancelledOperation = 13
    }
}
