/*
 * Names three change directions a derived condition can test: rising, falling and changing.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum ConditionDerivationOperator
    {
        RISING,
        FALLING,
        CHANGING
    }
}
