/*
 * Runs the core database updates by passing the given version first to the V3 updater and then to
 * the V4 updater, both built over the same persistence provider.
 */
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel
{
	public class CoreDatabaseUpdater : IDatabaseUpdater
	{
		private readonly IDatabaseUpdater _coreDatabaseUpdaterV3;
		private readonly IDatabaseUpdater _coreDatabaseUpdaterV4;



		public CoreDatabaseUpdater(PersistenceProvider pPersistenceProvider)
		{
			_coreDatabaseUpdaterV3 = new CoreDatabaseUpdaterV3(pPersistenceProvider);
			_coreDatabaseUpdaterV4 = new CoreDatabaseUpdaterV4(pPersistenceProvider);
		}

		public void PerformUpdates(System.Version pVersion)
		{
			// V3 always runs before V4, and both receive the same version unchanged.
			_coreDatabaseUpdaterV3.PerformUpdates(pVersion);
			_coreDatabaseUpdaterV4.PerformUpdates(pVersion);
		}
	}
}
