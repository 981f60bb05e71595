/*
 * Registers validation for credentials: DisplayName must be non-empty and unique across the
 * configured credential repository, and Username must be non-empty.
 */
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;
using Jam.Validation;
using System;
using System.Linq;
using System.ServiceModel;

namespace Cysaren.ServerSentinel.Net
{
    public class CredentialBaseMetadata<TCredential> : ClassMetadata<TCredential> where TCredential : CredentialBase
    {
        public CredentialBaseMetadata(TCredential pCredential) : base(pCredential)
        {
            Property(x => x.DisplayName, x =>
            {
                x.AddValidation(Validators.StringIsNotNullOrEmptyValidator, CredentialBaseResources.StringIsNotNullOrEmpty);
                // Passes the credential's own Guid so its stored copy is skipped; renaming to
                // "Backup" fails only if a credential with another Guid already has that display
                // name.
                x.AddValidation(i => IsUniqueDisplayName(i, pCredential.Guid), CredentialBaseResources.DisplayNameAlreadyInUse);
            });

            Property(x => x.Username, x => x.AddValidation(Validators.StringIsNotNullOrEmptyValidator, CredentialBaseResources.StringIsNotNullOrEmpty2));
        }

        private static bool IsUniqueDisplayName(string pDisplayName, Guid pGuid)
        {
            return !WatchConfig.Instance.CredentialRepository.Any(x => x.DisplayName == pDisplayName && x.Guid != pGuid);
        }
    }
}
