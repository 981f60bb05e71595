/*
 * Supplies the type's display name, description and the 16x, 32x and 48x icons from
 * XapSensorResources, plus a display name and description for Host only.
 */
using System.Linq.Expressions;
using Jam.Forms;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.SensorControls;

namespace Cysaren.ServerSentinel.Sensors
{
  public class XapSensorResourceMapping : ResourceMapping<XapSensor>
  {
    public XapSensorResourceMapping()
    {
      DisplayName = XapSensorResources.Type_DisplayName;
      Description = XapSensorResources.Type_Description;

      AddIcon( XapSensorResources.Type_Icon_16x );
      AddIcon( XapSensorResources.Type_Icon_32x );
      AddIcon( XapSensorResources.Type_Icon_48x );

      Member( x => x.Host, pConfigurator =>
      {
          pConfigurator.DisplayName = XapSensorResources.Property_Host_DisplayName;
          pConfigurator.Description = XapSensorResources.Property_Host_Description;
      });
    }
  }
}
