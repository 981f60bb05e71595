/*
 * Describes how the settings of an ExecSensor are edited. The constructor sorts its properties
 * into a host group and a command group, each titled by an ExecSensorResources string, and
 * attaches editor settings and validators to the host and path fields.
 */
namespace Cysaren.ServerSentinel.Sensors {
  using System.Linq.Expressions;
  using Cysaren.ServerSentinel.Metadata;
  using Jam.Validation;
  
  
  public class ExecSensorMetadata : SensorMetadata<ExecSensor> {
    public ExecSensorMetadata(ExecSensor pSensor) : base(pSensor) {
      this.Group(
        ExecSensorResources.ExecSensor_GroupHost,
        i => {
          i.Property(
            x => x.UncHost,
            metadata => {
              // The host field gets host-specific editor settings and a hostname validator, while
              // Credential beside it has no extra configuration.
              metadata.AdditionalSettings = new HostSettings();

              metadata.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
            }
          );
          
          i.Property(
            x => x.Credential
          );
        }
      );

      this.Group(
        ExecSensorResources.ExecSensor_GroupCommand,
        i => {
          i.Property(
            x => x.Filename,
            metadata => {
              metadata.AdditionalSettings = new PathSettings() {
                Mode = PathMode.FileOpen,
              };

              metadata.AddValidation(Validators.FilePathValidatorWithEmptyCheck);
            }
          );

          i.Property(
            x => x.WorkingDirectory,
            metadata => {
              // Uses the same path validator as Filename, but the editor opens in directory mode
              // instead of file mode.
              metadata.AdditionalSettings = new PathSettings() {
                Mode = PathMode.DirectoryOpen,
              };

              metadata.AddValidation(Validators.FilePathValidatorWithEmptyCheck);
            }
          );

          i.Property(
            x => x.Arguments
          );
        }
      );
    }
  }
}
