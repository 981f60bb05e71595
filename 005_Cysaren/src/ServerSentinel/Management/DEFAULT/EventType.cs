/*
 * Restore point event codes 100 to 103; the members are declared out of numeric order.
 */
namespace Cysaren.ServerSentinel.Management.DEFAULT
{
    public enum EventType
    {
        BeginNestedSystemChange = 102,
        BeginSystemChange = 100,
        EndNestedSystemChange = 103,
        EndSystemChange = 101
    }
}
