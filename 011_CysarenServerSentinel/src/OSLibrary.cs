/*
 * Supplies this library's upgrade hooks: each access to XmlConfigurationUpdater builds a new
 * ConfigurationUpdater, and GetDatabaseUpdater wraps the given persistence provider.
 */
namespace Cysaren.ServerSentinel
{
    using Jam.IO;

    using Persistence;

    public class OSLibrary : LibraryBase
    {
        #region Methods
        public override IXmlConfigurationUpdater XmlConfigurationUpdater
            => new ConfigurationUpdater();

        public override IDatabaseUpdater GetDatabaseUpdater(PersistenceProvider pPersistenceProvider)
            => new OSLibraryDatabaseUpdater(pPersistenceProvider);
        #endregion
    }
}
