/*
 * A member metadata entry that offers an Execute action.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public interface IExecutableMetadata : IMemberMetadata
    {
        void Execute();
    }
}
