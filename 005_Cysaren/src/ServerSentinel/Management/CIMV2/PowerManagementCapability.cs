/*
 * WMI CIMV2 power management capability codes with explicit values 0 to 7, so raw WMI integers
 * cast directly to a member.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    public enum PowerManagementCapability
    {
        Unknown = 0,
        NotSupported = 1,
        Disabled = 2,
        Enabled = 3,
        PowerSavingModesEnteredAutomatically = 4,
        PowerStateSettable = 5,
        PowerCyclingSupported = 6,
        TimedPowerOnSupported = 7
    }
}
