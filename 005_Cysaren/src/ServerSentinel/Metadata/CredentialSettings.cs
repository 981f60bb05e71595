/*
 * Settings for credential properties, holding only a mandatory flag.
 */
namespace Cysaren.ServerSentinel.Metadata
{
    public class CredentialSettings : IAdditionalPropertyMetadataSettings
    {
        public bool IsMandatory { get; set; }
    }
}
