/*
 * Extends the shared credential validation rules with a PasswordPlain entry whose additional
 * settings are a PasswordSettings instance.
 */
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialMetadata : CredentialBaseMetadata<Credential>
    {
        public CredentialMetadata(Credential pCredential) : base(pCredential)
        {            
            Property(x => x.PasswordPlain, x => 
            {
                x.AdditionalSettings = new PasswordSettings();
            });
        }
    }
}
