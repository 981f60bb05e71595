/*
 * Either no operator or logical negation; None is 0 and so the default.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum UnaryOperator
    {
        None,
        Not
    }
}
