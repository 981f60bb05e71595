/*
 * Text settings subtype for phone number properties, with no added members.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class PhoneNumberSettings : TextSettings
    {
    }
}
