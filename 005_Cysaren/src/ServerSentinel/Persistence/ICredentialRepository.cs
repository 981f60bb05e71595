/*
 * Credential repository with change events; Get finds a credential by id, given either a runtime
 * Type or a generic type argument.
 */
using System;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.Persistence
{
    public interface ICredentialRepository : IRepository<CredentialBase>, IRepositoryChanged<CredentialRepositoryChangedEventArgs>
    {
        CredentialBase Get(Type pCredentialType, long pId);
        T Get<T>(long pId);
        void Initialize();
    }
}
