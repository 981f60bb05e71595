/*
 * Supplies XmlSensor's display name, description and three icons from XmlSensorResources to its
 * ResourceMapping base when constructed.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
  {
  public class XmlSensorResourceMapping : ResourceMapping<XmlSensor>
    {
    public XmlSensorResourceMapping()
      {
      DisplayName = XmlSensorResources.SensorDisplayName;
      Description = XmlSensorResources.SensorDescription;
      AddIcon(XmlSensorResources.Icon1);
      AddIcon(XmlSensorResources.Icon2);
      AddIcon(XmlSensorResources.Icon3);
      }
    }
  }
