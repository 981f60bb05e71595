/*
 * Classifies MIB definitions, including tables and their rows and cells.
 */
namespace Cysaren.ServerSentinel.SNMP.MIB
{
    public enum DefinitionType
    {
        Group,
        Identifier,
        Notification,
        Object,
        Table,
        TableCell,
        TableRow
    }
}
