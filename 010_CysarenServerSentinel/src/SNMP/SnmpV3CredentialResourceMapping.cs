/*
 * Attaches display names and descriptions from SnmpV3CredentialResources to the SNMPv3 credential
 * type and to each of its five members, the same members the metadata class registers. Each Member
 * call pairs a property selector with a callback that fills in that member's texts.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.SNMP
{
    public class SnmpV3CredentialResourceMapping : ResourceMapping<SnmpV3Credential>
    {

        public SnmpV3CredentialResourceMapping()
        {
            // Texts for the credential as a whole come first, separate from the entries for each
            // member below.
            DisplayName = SnmpV3CredentialResources.CredentialDisplayName;
            Description = SnmpV3CredentialResources.CredentialDescription;


            Member(x => x.AuthenticationMethod, x =>
            {
                x.DisplayName = SnmpV3CredentialResources.AuthenticationMethodDisplayName;
                x.Description = SnmpV3CredentialResources.AuthenticationMethodDescription;
            });


            // The plain-text password member takes the texts named for the password itself, not
            // for a plain variant.
            Member(x => x.AuthenticationPasswordPlain,x=>
            {
                x.DisplayName = SnmpV3CredentialResources.AuthenticationPasswordDisplayName;
                x.Description = SnmpV3CredentialResources.AuthenticationPasswordDescription;
            });


            Member(x => x.Context, x =>
            {
                x.DisplayName = SnmpV3CredentialResources.ContextDisplayName;
                x.Description = SnmpV3CredentialResources.ContextDescription;
            });

            Member(x => x.EncryptionMethod, x => {
                x.DisplayName = SnmpV3CredentialResources.EncryptionMethodDisplayName;
                x.Description = SnmpV3CredentialResources.EncryptionMethodDescription;
            });

            // The encryption password texts mirror the authentication password entry above.
            Member(x => x.EncryptionPasswordPlain, x => {
                x.DisplayName = SnmpV3CredentialResources.EncryptionPasswordDisplayName;
                x.Description = SnmpV3CredentialResources.EncryptionPasswordDescription;
            });
 

        }




    }
}
