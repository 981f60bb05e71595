using System;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Exposes both the loaded credential and its Guid, so a reference can be kept while the
    /// credential itself is not loaded.
    /// </summary>
    public interface IHasCredentialReadOnly<out TCredential> : IDescriptive where TCredential : CredentialBase
    {
        TCredential Credential { get; }
        Guid? CredentialGuid { get; }
    }

    /// <summary>
    /// An object that logs in with one <see cref="Net.Credential"/>; the Guid is what XML stores
    /// for the reference.
    /// </summary>
    public interface IHasCredential : IDescriptive
    {
        Credential Credential { get; set; }
        Guid? CredentialGuid { get; set; }
    }

    public interface IHasCredential<TCredential> : IHasCredentialReadOnly<TCredential>, IDescriptive where TCredential : CredentialBase
    {
        /// <summary>
        /// These members hide the read-only ones with setters; code holding the read-only view
        /// still reads the same values.
        /// </summary>
        new TCredential Credential { get; set; }
        new Guid? CredentialGuid { get; set; }
    }
}
