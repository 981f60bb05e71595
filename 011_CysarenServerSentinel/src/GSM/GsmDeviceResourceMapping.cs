/*
 * Supplies the GsmDevice type's localized display name, description and 16, 32 and 48 pixel icons,
 * plus display names and descriptions for BaudRate, ComPort and Timeout, all read from
 * GsmDeviceResources.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.GSM
{
    public class GsmDeviceResourceMapping : ResourceMapping<GsmDevice>
    {
        #region Constructors

        public GsmDeviceResourceMapping()
        {
            DisplayName = GsmDeviceResources.Type_DisplayName;
            AddIcon(GsmDeviceResources.Type_Icon_16x);
            Description = GsmDeviceResources.Type_Description;
            // The icons are still added in ascending size; the Description assignment between the
            // AddIcon calls does not change that order.
            AddIcon(GsmDeviceResources.Type_Icon_32x);
            AddIcon(GsmDeviceResources.Type_Icon_48x);
            Member(x => x.BaudRate, c => { c.DisplayName = GsmDeviceResources.Property_BaudRate_DisplayName; c.Description = GsmDeviceResources.Property_BaudRate_Description; });
            Member(x => x.ComPort, c => { c.DisplayName = GsmDeviceResources.Property_ComPort_DisplayName; c.Description = GsmDeviceResources.Property_ComPort_Description; });
            Member(x => x.Timeout, c => { c.DisplayName = GsmDeviceResources.Property_Timeout_DisplayName; c.Description = GsmDeviceResources.Property_Timeout_Description; });
        }

        #endregion
    }
}
