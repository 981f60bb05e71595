/*
 * Units for a time span, from seconds up to days; Seconds is 0.
 */
namespace Cysaren.ServerSentinel
{
    public enum TimeSpanUnit
    {
        Seconds,
        Minutes,
        Hours,
        Days
    }
}
