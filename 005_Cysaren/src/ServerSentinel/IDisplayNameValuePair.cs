/*
 * Pairs a display label with a value; covariance lets a pair holding any reference type be used as
 * IDisplayNameValuePair<object>.
 */
namespace Cysaren.ServerSentinel
{
    public interface IDisplayNameValuePair<out TValue>
    {
        string DisplayName { get; }
        TValue Value { get; }
    }
}
