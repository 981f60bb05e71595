/*
 * Looks up a MIB object's name, description and access by OID string, with access returned as a
 * string, not as the Access enum.
 */
namespace Cysaren.ServerSentinel.Sensors.General
{
    public interface IMibAccess
    {
        string GetNameByOid(string pOid);
        string GetDescriptionByOid(string pOid);
        string GetAccessByOid(string pOid);
    }
}
