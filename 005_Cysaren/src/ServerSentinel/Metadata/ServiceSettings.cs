/*
 * Text settings subtype for service properties, with no added members.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class ServiceSettings : TextSettings
    {
    }
}
