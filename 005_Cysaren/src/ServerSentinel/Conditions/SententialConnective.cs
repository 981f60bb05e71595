/*
 * AND, OR and XOR connectives; with no None member, AND is 0 and so the default.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum SententialConnective
    {
        AND,
        OR,
        XOR
    }
}
