/*
 * Service states with fixed codes 0 through 7; Unknown is 0, so an unset value reads as Unknown.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    public enum ServiceState
    {
        Unknown = 0,
        StartPending = 1,
        Running = 2,
        PausePending = 3,
        Paused = 4,
        ContinuePending = 5,
        StopPending = 6,
        Stopped = 7
    }
}
