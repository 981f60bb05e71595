/*
 * Assigns fixed integers to evaluation modes: PerformOnce is 0, and two modes sit on each side of
 * it, negative and positive.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum ConditionEvaluationEnum
    {
        PerformOnce = 0,
        PerformAlways = -1,
        PerfomMatchConsectutive = -2,
        PerformNegotiateCondition = 1,
        PerformMinimumConsecutively = 2
    }
}
