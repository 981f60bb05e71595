/*
 * Gives Credential a type-level display name and description from CredentialResources, plus a
 * member-level pair for PasswordPlain.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialResourceMapping : ResourceMapping<Credential>
    {
        #region Construction

        public CredentialResourceMapping()
        {
            // These two assignments describe the Credential type itself. The Member call below
            // describes a single property.
            DisplayName = CredentialResources.Credential_DisplayName;
            Description = CredentialResources.Credential_Description;
            Member(x => x.PasswordPlain, x =>
            {
                x.DisplayName = CredentialResources.Credential_PasswordPlain_DisplayName;
                x.Description = CredentialResources.Credential_PasswordPlain_Description;
            });
        }

        #endregion
    }
}
