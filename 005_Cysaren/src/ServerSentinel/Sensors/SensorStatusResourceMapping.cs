using Cysaren.DataModel.Sensors;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
 /// <summary>
 /// The SensorStatusResourceMapping provides translations for the values of the SensorStatus enumeration.
 /// </summary>
 public class SensorStatusResourceMapping : ResourceMapping<SensorStatus> {
  /// <summary>
  /// Creates a new SensorStatusResourceMapping
  /// </summary>
  public SensorStatusResourceMapping() {
   // Each SensorStatus value gets only a display name; a status added to the enumeration without a
   // Member call here has no translated name.
   Member(SensorStatus.ERROR, item => {
    item.DisplayName = SensorStatusResources.Error;
   });
   Member(SensorStatus.WARNING, item => {
    item.DisplayName = SensorStatusResources.Warning;
   });
   Member(SensorStatus.OK, item => {
    item.DisplayName = SensorStatusResources.Ok;
   });
  }
 }
}
