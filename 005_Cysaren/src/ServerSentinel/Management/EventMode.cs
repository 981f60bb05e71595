/*
 * Three event delivery modes: asynchronous, semi-synchronous and synchronous; Asynchronous is 0.
 */
namespace Cysaren.ServerSentinel.Management
{
    public enum EventMode
    {
        Asynchronous,
        SemiSynchronous,
        Synchronous
    }
}
