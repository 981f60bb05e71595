/*
 * Keeps an in-memory set of credentials that is backed by NHibernate. Initialize loads every
 * CredentialBase row through a stateless session and passes the list to the inherited Initialize
 * overload. Add and Update set LastChangedUtc to the current UTC time before delegating to the
 * base class. The two Get overloads read single credentials by id straight from the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using NHibernate;
using NHibernate.Linq;

using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Events;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.Persistence
{
	public class CredentialRepository : NHibernateRepositoryBase<CredentialBase, CredentialRepositoryChangedEventArgs>, ICredentialRepository
	{
		private static readonly ILog lLog = LogManager.GetLogger( typeof( CredentialRepository ) );
		
		public CredentialRepository( ISessionFactory pSessionFactory ) : base( pSessionFactory, null )
		{
		}

		public override void Add(CredentialBase pCredential)
		{
			// The time is set before base.Add, so the base receives the credential with the new
			// value already in place.
			pCredential.LastChangedUtc = DateTime.UtcNow;

			base.Add(pCredential);
		}

		protected override CredentialRepositoryChangedEventArgs CreateEventArguments(RepositoryChangedAction pAction, IEnumerable<CredentialBase> pItems)
		{
			return new CredentialRepositoryChangedEventArgs( this, pAction, pItems ) ;
		}

		public CredentialBase Get( Type pCredentialType, long pId )
		{
			CredentialBase lCredential = null;

			PerformOperation( lSession =>
			{
				// Getting by entity name lets a runtime Type choose the mapping, and Session.Get
				// returns null when no row has pId.
				string lEntityName = lSession.SessionFactory.GetClassMetadata( pCredentialType ).EntityName;

				lCredential = ( CredentialBase ) lSession.Get( lEntityName, pId );
			} );

			return lCredential;
		}

		public T Get<T>( long pId )
		{
			T lCredential = default(T);

			// The stateless session returns an entity that no session tracks, and lCredential
			// stays default(T) until the lambda assigns it.
			PerformStatelessOperation( lSession => lCredential = lSession.Get<T>( pId ) );

			return lCredential;
		}

		public void Initialize()
		{
			Stopwatch lStopWatch = default( Stopwatch );

			lLog.Debug( "Loading credential repository..." );
			
			lStopWatch = Stopwatch.StartNew();

			IList<CredentialBase> lCredentials = null;

			PerformStatelessOperation( lSession => lCredentials = lSession.Query<CredentialBase>().ToList() );

			// The elapsed time covers the query only, because the stopwatch starts just before it
			// and the inherited Initialize runs afterwards.
			lLog.DebugFormat( "Credential repository loaded with {0} credentials in {1} ms.", lCredentials.Count, lStopWatch.ElapsedMilliseconds );

			Initialize( lCredentials );
		}

		public override void Update(CredentialBase pCredential)
		{
			// This sets the same timestamp as Add, so both paths keep LastChangedUtc current.
			pCredential.LastChangedUtc = DateTime.UtcNow;

			base.Update(pCredential);
		}
	}
}
