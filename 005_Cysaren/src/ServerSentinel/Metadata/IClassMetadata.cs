/*
 * Class metadata that holds member entries and can validate itself.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public interface IClassMetadata : IHasMemberMetadata
    {
        void Validate();
    }
}
