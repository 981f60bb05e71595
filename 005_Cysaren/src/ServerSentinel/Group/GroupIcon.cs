/*
 * Icon kinds for a group; Client is 0 and so the default.
 */
namespace Cysaren.ServerSentinel.Group
{
    public enum GroupIcon
    {
        Client,
        Server,
        Printer,
        Root
    }
}
