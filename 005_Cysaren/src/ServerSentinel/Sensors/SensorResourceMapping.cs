/*
 * Gives ten Sensor properties a localized display name and description taken from SensorResources.
 * Each Member call pairs a lambda that picks a Sensor property with a callback that sets that
 * entry's DisplayName and Description. All pairs are passed to the ResourceMapping base in the
 * constructor, so every new instance has the same full set.
 */
using System.Linq.Expressions;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors {
 /// <summary>
 /// The SensorResourceMapping provides translations for the access properties of the Sensor data class.
 /// </summary>
 public class SensorResourceMapping : ResourceMapping<Sensor> {
  /// <summary>
  /// Creates a new SensorResourceMapping
  /// </summary>
  public SensorResourceMapping() {
   // The first lambda's item is a Sensor and the second lambda's item is the entry being set; they
   // are different objects that share a name.
   Member(item => item.CommentAsString, item => {
    item.DisplayName = SensorResources.Sensor_CommentAsString_Title;
    item.Description = SensorResources.Sensor_CommentAsString_Description;
   });
   Member(item => item.CountCurrentStatus, item => {
    item.DisplayName = SensorResources.Sensor_CountCurrentStatus_Title;
    item.Description = SensorResources.Sensor_CountCurrentStatus_Description;
   });
   Member(item => item.DependsOnSensor, item => {
    item.DisplayName = SensorResources.Sensor_DependsOnSensor_Title;
    item.Description = SensorResources.Sensor_DependsOnSensor_Description;
   });
   // The selector picks Sensor.Description, while item.Description on the left is the entry's own
   // description field.
   Member(item => item.Description, item => {
    item.DisplayName = SensorResources.Sensor_Description_Title;
    item.Description = SensorResources.Sensor_Description_Description;
   });
   Member(item => item.SensorData, item => {
    item.DisplayName = SensorResources.Sensor_SensorData_Title;
    item.Description = SensorResources.Sensor_SensorData_Description;
   });
   Member(item => item.SensorString, item => {
    item.DisplayName = SensorResources.Sensor_SensorString_Title;
    item.Description = SensorResources.Sensor_SensorString_Description;
   });
   // The ShortSensor property reads its strings from the ShortSensorString resource keys, so here
   // the key names do not match the property name.
   Member(item => item.ShortSensor, item => {
    item.DisplayName = SensorResources.Sensor_ShortSensorString_Title;
    item.Description = SensorResources.Sensor_ShortSensorString_Description;
   });
   Member(item => item.State, item => {
    item.DisplayName = SensorResources.Sensor_State_Title;
    item.Description = SensorResources.Sensor_State_Description;
   });
   Member(item => item.Triggers, item => {
    item.DisplayName = SensorResources.Sensor_Triggers_Title;
    item.Description = SensorResources.Sensor_Triggers_Description;
   });
   Member(item => item.TriggersString, item => {
    item.DisplayName = SensorResources.Sensor_TriggersString_Title;
    item.Description = SensorResources.Sensor_TriggersString_Description;
   });
  }
 }
}
