/*
 * Lists the six comparison operators, each tagged with its C# symbol, plus None, which is 0 and so
 * the default.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum BinaryOperator
    {
        None,

        Equality,               // ==
        Inequality,             // !=

        GreaterThan,            // >
        GreaterThanOrEqual,     // >=

        LessThan,               // <
        LessThanOrEqual         // <=
    }
}
