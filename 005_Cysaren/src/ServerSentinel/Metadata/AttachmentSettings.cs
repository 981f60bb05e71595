/*
 * Settings marker for attachment properties; it declares no members of its own.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class AttachmentSettings : IAdditionalPropertyMetadataSettings
    {
    }
}
