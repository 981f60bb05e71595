/*
 * Exposes a parent group whose type is covariant.
 */
namespace Cysaren.ServerSentinel
{
    public interface IHasParentGroup<out TParent>
    {
        TParent ParentGroup { get; }
    }
}
