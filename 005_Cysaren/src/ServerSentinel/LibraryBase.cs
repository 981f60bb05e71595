/*
 * Gives ILibrary implementations default behaviour: a base database migrater, no database updater
 * or data template, and empty lifecycle hooks for derived libraries to override. The constructor
 * subscribes to the static SchemaCreated and Initialized events of PersistenceProvider. It casts
 * each sender to PersistenceProvider and forwards it to the matching protected hook.
 */
namespace Cysaren.ServerSentinel
{
    using System.Windows;
    using Cysaren.ServerSentinel.Metadata;
    using Cysaren.ServerSentinel.Persistence;

    public abstract class LibraryBase : ILibrary
    {
        private readonly IXmlConfigurationUpdater m_XmlConfigurationUpdater;

        protected LibraryBase()
        {
            PersistenceProvider.SchemaCreated += (pSender, e) => OnSchemaCreated((PersistenceProvider) pSender);
            PersistenceProvider.Initialized += (pSender, e) => OnPersistenceInitialized((PersistenceProvider) pSender);
        }

        /// <summary>
        /// Returns a new DatabaseMigraterBase on each access instead of a cached one.
        /// </summary>
        public virtual IDatabaseMigrater DatabaseMigrater => new DatabaseMigraterBase();

        public virtual IXmlConfigurationUpdater XmlConfigurationUpdater => m_XmlConfigurationUpdater;

        public virtual IDatabaseUpdater GetDatabaseUpdater(PersistenceProvider pPersistenceProvider) => null;

        public virtual object GetDataTemplate(
            IPropertyMetadata pPropertyMetadata)
        {
            return null;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Shutdown()
        {
        }

        protected virtual void OnPersistenceInitialized(
            PersistenceProvider pPersistenceProvider)
        {
        }

        protected virtual void OnSchemaCreated(
            PersistenceProvider pPersistenceProvider)
        {
        }
    }
}
