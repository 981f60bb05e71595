/*
 * Registers resource strings from CredentialBaseResources as display names and descriptions for
 * the DisplayName and Username members of CredentialBase. Types derived from CredentialBase
 * declare their own mappings, as Credential does for PasswordPlain.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialBaseResourceMapping : ResourceMapping<CredentialBase>
    {
        #region Construction

        public CredentialBaseResourceMapping()
        {
            Member(x => x.DisplayName, x =>
            {
                x.DisplayName = CredentialBaseResources.CredentialBase_DisplayName_DisplayName;
                x.Description = CredentialBaseResources.CredentialBase_DisplayName_Description;
            });
            // Username gets its label and description here, although the persistence mapping does
            // not map it.
            Member(x => x.Username, x =>
            {
                x.DisplayName = CredentialBaseResources.CredentialBase_Username_DisplayName;
                x.Description = CredentialBaseResources.CredentialBase_Username_Description;
            });
        }

        #endregion
    }
}
