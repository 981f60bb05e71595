/*
 * Text settings subtype for HTTP properties, with no added members.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class HttpSettings : TextSettings
    {
    }
}
