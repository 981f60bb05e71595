using System.ComponentModel.Composition;
using System.Windows;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// InheritedExport makes MEF export every implementing class without an attribute of its own.
    /// </summary>
    [InheritedExport]
    public interface ILibrary
    {
        IDatabaseMigrater DatabaseMigrater { get; }
        IXmlConfigurationUpdater XmlConfigurationUpdater { get; }
        /// <summary>
        /// Updaters differ per backend, so one is asked for the provider currently in use.
        /// </summary>
        IDatabaseUpdater GetDatabaseUpdater(PersistenceProvider pPersistenceProvider);
        /// <summary>
        /// Supplies a WPF template (a DataTemplate) for editing a property described by metadata; typed
        /// object, so that the libraries load where WPF is missing (under Mono).
        /// </summary>
        object GetDataTemplate(IPropertyMetadata pPropertyMetadata);
        void Initialize();
        void Shutdown();
    }
}
