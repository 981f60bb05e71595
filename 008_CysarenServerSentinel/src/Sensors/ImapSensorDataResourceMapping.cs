/*
 * Attaches localized display names and descriptions to the IMAP sensor data type and to each of
 * its eight values. Every string comes from the ImapSensorDataResources class. That class's
 * getters look up each key through one lazily created ResourceManager. They use the culture stored
 * in its CultureInfo property, or the current UI culture when that is null.
 */
using System.CodeDom.Compiler;
using System.Resources;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
    public class ImapSensorDataResourceMapping : ResourceMapping<ImapSensorData>
    {
        public ImapSensorDataResourceMapping()
        {
            // These two type-level strings are read once, when the constructor runs, so they
            // reflect the culture in effect at that moment.
            this.DisplayName = ImapSensorDataResources.Type_DisplayName;
            this.Description = ImapSensorDataResources.Type_Description;
            // Each member gets a delegate that fills a resource configurator. The strings inside
            // are read only when that delegate is invoked, not when it is registered here.
            this.Member( x => x.FolderMaxMessages, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_FolderMaxMessages_DisplayName;
                arg.Description = ImapSensorDataResources.Property_FolderMaxMessages_Description;
            } );
            this.Member( x => x.FolderMaxStorage, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_FolderMaxStorage_DisplayName;
                arg.Description = ImapSensorDataResources.Property_FolderMaxStorage_Description;
            } );
            this.Member( x => x.FolderMessages, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_FolderMessages_DisplayName;
                arg.Description = ImapSensorDataResources.Property_FolderMessages_Description;
            } );
            this.Member( x => x.FolderQuotaRootName, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_FolderQuotaRootName_DisplayName;
                arg.Description = ImapSensorDataResources.Property_FolderQuotaRootName_Description;
            } );
            this.Member( x => x.FolderStorage, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_FolderStorage_DisplayName;
                arg.Description = ImapSensorDataResources.Property_FolderStorage_Description;
            } );
            this.Member( x => x.MessagesCountUnseen, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_MessagesCountUnseen_DisplayName;
                arg.Description = ImapSensorDataResources.Property_MessagesCountUnseen_Description;
            } );
            this.Member( x => x.MessagesTotalSize, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_MessagesTotalSize_DisplayName;
                arg.Description = ImapSensorDataResources.Property_MessagesTotalSize_Description;
            } );
            // Keys follow the pattern Property_<Name>_DisplayName and Property_<Name>_Description.
            // A new member therefore needs both keys in the resource file and a matching generated
            // getter, or the lookup has nothing to find.
            this.Member( x => x.SubscribedFolders, delegate( IResourceConfigurator arg )
            {
                arg.DisplayName = ImapSensorDataResources.Property_SubscribedFolders_DisplayName;
                arg.Description = ImapSensorDataResources.Property_SubscribedFolders_Description;
            } );
        }
    }
}
