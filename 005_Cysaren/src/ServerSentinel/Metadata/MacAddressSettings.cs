/*
 * Text settings subtype for MAC address properties, with no added members.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class MacAddressSettings : TextSettings
    {
    }
}
