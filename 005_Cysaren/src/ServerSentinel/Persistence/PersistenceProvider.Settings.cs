using System;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Libraries;

namespace Cysaren.ServerSentinel.Persistence
{
    public partial class PersistenceProvider
    {
        #region Methods

        /// <summary>
        ///   Creates a provider on the given database settings instead of the stored ones (e.g. the
        ///   source and target of a database migration). The configuration cache, which belongs to the
        ///   stored settings, is neither read nor kept.
        /// </summary>
        /// <param name = "pLibraryManager">The library manager whose assemblies add their mappings.</param>
        /// <param name = "pSettings">The database settings.</param>
        /// <param name = "pCreateDefaultContent">if set to <c>true</c> an empty database gets the schema and the default content.</param>
        public static PersistenceProvider Create(LibraryManager pLibraryManager, Cysaren.DataModel.DbSettings.Configuration pSettings, bool pCreateDefaultContent)
        {
            if (pSettings == null)
                throw new ArgumentNullException(nameof(pSettings));

            Action<ExtendedConfiguration> lConfigurator = pConfiguration =>
            {
                pConfiguration.SetProperty(NHibernate.Cfg.Environment.Dialect, pSettings.Dialect);
                pConfiguration.SetProperty(NHibernate.Cfg.Environment.ConnectionString, pSettings.ConnectionString);
                if (!string.IsNullOrEmpty(pSettings.DriverClass))
                    pConfiguration.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, pSettings.DriverClass);
            };

            var lProvider = new PersistenceProvider(pLibraryManager, lConfigurator, pCreateDefaultContent, true, default(TimeSpan));
            // Configure wrote these settings into the cache of the stored ones; the next provider
            // on the stored settings builds its configuration again.
            ClearConfigurationCache();
            return lProvider;
        }

        #endregion
    }
}
