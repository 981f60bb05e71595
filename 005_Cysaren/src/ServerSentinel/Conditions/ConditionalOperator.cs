/*
 * Logical connectives And, Or and Xor; None is 0, so it is the default.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum ConditionalOperator
    {
        None,
        And,
        Or,
        Xor
    }
}
