/*
 * The two explicit values, 0 and 1, stay fixed even if the members are reordered.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    public enum InboxProtocol
    {
        IMAP = 0,
        POP3 = 1
    }
}
