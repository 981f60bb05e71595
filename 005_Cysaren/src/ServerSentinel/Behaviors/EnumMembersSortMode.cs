/*
 * Selects how enum members are ordered: a default order, or by display name ascending or
 * descending.
 */
namespace Cysaren.ServerSentinel.Behaviors
{
    public enum EnumMembersSortMode
    {
        Default,
        DisplayName,
        DisplayNameDescending
    }
}
