/*
 * A credential exposed as an object and as a nullable Guid, separate from the members of
 * IHasCredential.
 */
using System;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel
{
    public interface ISecondCredential
    {
        Credential Credential { get; set; }
        Guid? CredentialGuid { get; set; }
    }
}
