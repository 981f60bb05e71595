using System.Collections.Generic;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.Persistence
{
	/// <summary>
	/// Describes a change of the credential repository.
	/// </summary>
	public class CredentialRepositoryChangedEventArgs : RepositoryChangedEventArgs<ICredentialRepository, CredentialBase>
	{
		/// <summary>
		/// Only forwards to the base; the changed items are credentials typed as CredentialBase.
		/// </summary>
		public CredentialRepositoryChangedEventArgs(ICredentialRepository pRepository, RepositoryChangedAction pAction, IEnumerable<CredentialBase> pItems)
			: base(pRepository, pAction, pItems)
		{
		}
	}
}
