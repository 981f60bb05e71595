/*
 * Product type codes 1 to 3; no member has the value 0.
 */
namespace Cysaren.ServerSentinel.Management
{
    public enum ProductType
    {
        WorkStation = 1,
        DomainController = 2,
        Server = 3
    }
}
