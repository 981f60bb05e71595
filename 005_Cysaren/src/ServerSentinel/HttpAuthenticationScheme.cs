/*
 * HTTP authentication schemes to choose from; None comes first and is 0, so it is the default.
 */
namespace Cysaren.ServerSentinel
{
    public enum HttpAuthenticationScheme
    {
        None,
        Basic,
        Digest,
        Negotiate,
        NTLM,
        Kerberos,
    }
}
