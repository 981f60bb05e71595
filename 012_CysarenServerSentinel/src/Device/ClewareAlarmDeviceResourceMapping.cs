/*
 * Supplies the display name, description and icons shown for ClewareAlarmDevice, all read from
 * ClewareAlarmDeviceResources when this mapping is constructed.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    public class ClewareAlarmDeviceResourceMapping : ResourceMapping<ClewareAlarmDevice>
    {
        public ClewareAlarmDeviceResourceMapping()
        {
            DisplayName = ClewareAlarmDeviceResources.Type_DisplayName;
            Description = ClewareAlarmDeviceResources.Type_Description;

            // Each AddIcon call registers one more icon variant, and the three here are added in
            // this order.
            AddIcon(ClewareAlarmDeviceResources.Type_Icon_16x);
            AddIcon(ClewareAlarmDeviceResources.Type_Icon_32x);
            AddIcon(ClewareAlarmDeviceResources.Type_Icon_48x);
        }
    }
}
