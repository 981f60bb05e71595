/*
 * Supplies the localized display name, description and three icon sizes for AndroidNetworkDevice,
 * plus display names and descriptions for its Host and Port members, all read from the
 * AndroidNetworkDeviceResources strings and bitmaps.
 */
using Cysaren.ExtensionMethods;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.GSM
{
    public class AndroidNetworkDeviceResourceMapping : ResourceMapping<AndroidNetworkDevice>
    {
        #region Constructors

        public AndroidNetworkDeviceResourceMapping()
        {
            DisplayName = AndroidNetworkDeviceResources.Type_DisplayName;
            AddIcon(AndroidNetworkDeviceResources.Type_Icon_16x);
            AddIcon(AndroidNetworkDeviceResources.Type_Icon_32x);
            // The type description is not used as stored: it is passed through FormatString with
            // the argument "ServerSentinel" first.
            Description = AndroidNetworkDeviceResources.Type_Description.FormatString("ServerSentinel");
            AddIcon(AndroidNetworkDeviceResources.Type_Icon_48x);
            Member(x => x.Host, c =>
            {
                c.DisplayName = AndroidNetworkDeviceResources.Property_Host_DisplayName;
                c.Description = AndroidNetworkDeviceResources.Property_Host_Description;
            });
            Member(x => x.Port, c =>
            {
                c.DisplayName = AndroidNetworkDeviceResources.Property_Port_DisplayName;
                c.Description = AndroidNetworkDeviceResources.Property_Port_Description;
            });
        }

        #endregion
    }
}
