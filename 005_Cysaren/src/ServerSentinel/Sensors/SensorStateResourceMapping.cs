using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
 /// <summary>
 /// The SensorStateResourceMapping provides translations for the values of the SensorState enumeration.
 /// </summary>
 public class SensorStateResourceMapping : ResourceMapping<SensorState> {
  /// <summary>
  /// Creates a new SensorStateResourceMapping
  /// </summary>
  public SensorStateResourceMapping() {
   // Only Activated and Deactivated are mapped, and they set a display name without a description;
   // a new SensorState value needs its own Member call here.
   Member(SensorState.Activated, item => {
    item.DisplayName = SensorStateResources.Activated;
   });
   Member(SensorState.Deactivated, item => {
    item.DisplayName = SensorStateResources.Deactivated;
   });
  }
 }
}
