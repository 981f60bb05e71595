using System.CodeDom.Compiler;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.Sensors
{
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0" )]
    internal class ImapSensorDataResources
    {
        #pragma warning disable warnings

        #region Static
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        #endregion

        #region Ctor
        internal ImapSensorDataResources()
        {
            // nothing to do
        }
        #endregion

        #region StaticProperties
        [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                ResourceManager tmpResourceMan = ImapSensorDataResources.resourceMan;
                if( ReferenceEquals( tmpResourceMan, null ) )
                {
                    tmpResourceMan = new System.Resources.ResourceManager( "Jam.ServerSentinel.Sensors.ImapSensorDataResources",
                                                                           typeof(ImapSensorDataResources).Assembly );
                    ImapSensorDataResources.resourceMan = tmpResourceMan;
                }
                return ImapSensorDataResources.resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Advanced )]
        internal static CultureInfo CultureInfo
        {
            get
            {
                return ImapSensorDataResources.resourceCulture;
            }
            set
            {
                ImapSensorDataResources.resourceCulture = value;
            }
        }

        internal static string Property_FolderMaxMessages_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMaxMessages_Description", resourceCulture );
            }
        }

        internal static string Property_FolderMaxMessages_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMaxMessages_DisplayName", resourceCulture );
            }
        }

        internal static string Property_FolderMaxStorage_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMaxStorage_Description", resourceCulture );
            }
        }

        internal static string Property_FolderMaxStorage_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMaxStorage_DisplayName", resourceCulture );
            }
        }

        internal static string Property_FolderMessages_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMessages_Description", resourceCulture );
            }
        }

        internal static string Property_FolderMessages_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderMessages_DisplayName", resourceCulture );
            }
        }

        internal static string Property_FolderQuotaRootName_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderQuotaRootName_Description", resourceCulture );
            }
        }

        internal static string Property_FolderQuotaRootName_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderQuotaRootName_DisplayName", resourceCulture );
            }
        }

        internal static string Property_FolderStorage_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderStorage_Description", resourceCulture );
            }
        }

        internal static string Property_FolderStorage_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_FolderStorage_DisplayName", resourceCulture );
            }
        }

        internal static string Property_MessagesCountUnseen_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_MessagesCountUnseen_Description", resourceCulture );
            }
        }

        internal static string Property_MessagesCountUnseen_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_MessagesCountUnseen_DisplayName", resourceCulture );
            }
        }

        internal static string Property_MessagesTotalSize_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_MessagesTotalSize_Description", resourceCulture );
            }
        }

        internal static string Property_MessagesTotalSize_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_MessagesTotalSize_DisplayName", resourceCulture );
            }
        }

        internal static string Property_SubscribedFolders_Description
        {
            get
            {
                return ResourceManager.GetString( "Property_SubscribedFolders_Description", resourceCulture );
            }
        }

        internal static string Property_SubscribedFolders_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Property_SubscribedFolders_DisplayName", resourceCulture );
            }
        }

        internal static string Type_Description
        {
            get
            {
                return ResourceManager.GetString( "Type_Description", resourceCulture );
            }
        }

        internal static string Type_DisplayName
        {
            get
            {
                return ResourceManager.GetString( "Type_DisplayName", resourceCulture );
            }
        }
        #endregion

        #pragma warning restore warnings
    }
}
