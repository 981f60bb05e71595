/*
 * Supplies the user-facing texts and icons for ExecSensor: a display name and a description for
 * the sensor type, three bitmaps, and a display name and a description for four of its settings,
 * all read from ExecSensorResources.
 */
namespace Cysaren.ServerSentinel.Sensors {
  using System.Linq.Expressions;
  using Jam.ResourceUtils;
   
  
  public class ExecSensorResourceMapping : ResourceMapping<ExecSensor> {
    public ExecSensorResourceMapping() {
      this.DisplayName = ExecSensorResources.ExecSensorDisplayName;
      
      this.Description = ExecSensorResources.ExecSensorDescription;

      // Each AddIcon call registers one bitmap, and the three bitmaps come from separate resource
      // entries read during construction.
      this.AddIcon(ExecSensorResources.ExecSensorIcon);
      this.AddIcon(ExecSensorResources.ExecSensorIconExtraBig);
      this.AddIcon(ExecSensorResources.ExecSensorIconOnlyIcon);

      // Arguments, Filename, UncHost and WorkingDirectory are configured here; Credential, which
      // ExecSensorMetadata places in the host group, gets no texts in this class.
      this.Member(
        x => x.Arguments,
        configurator => {
          configurator.DisplayName = ExecSensorResources.ExecSensor_Arguments_DisplayName;
          configurator.Description = ExecSensorResources.ExecSensor_Arguments_Description;
        }
      );

      this.Member(
        x => x.Filename,
        configurator => {
          configurator.DisplayName = ExecSensorResources.ExecSensor_Filename_DisplayName;
          configurator.Description = ExecSensorResources.ExecSensor_Filename_Description;
        }
      );

      this.Member(
        x => x.UncHost,
        configurator => {
          configurator.DisplayName = ExecSensorResources.ExecSensor_UncHost_DisplayName;
          configurator.Description = ExecSensorResources.ExecSensor_UncHost_Description;
        }
      );

      this.Member(
        x => x.WorkingDirectory,
        configurator => {
          configurator.DisplayName = ExecSensorResources.ExecSensor_WorkingDirectory_DisplayName;
          configurator.Description = ExecSensorResources.ExecSensor_WorkingDirectory_Description;
        }
      );
    }
  }
}
