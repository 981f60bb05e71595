/*
 * A read-only long identifier.
 */
namespace Cysaren.ServerSentinel
{
    public interface IIdentifiable
    {
        long Id { get; }
    }
}
