/*
 * Gives ExecSensorData a display name and a description, then attaches a display name and a
 * description to three of its members. All of these texts are read from ExecSensorDataResources
 * when the constructor runs, so the current resource culture at that moment decides the language.
 */
namespace Cysaren.ServerSentinel.Sensors {
  using System.Linq.Expressions;
  using Jam.ResourceUtils;


  public class ExecSensorDataResourceMapping : ResourceMapping<ExecSensorData> {
    public ExecSensorDataResourceMapping() {
      this.DisplayName = ExecSensorDataResources.ExecSensorData_ClassDisplayName;
      this.Description = ExecSensorDataResources.ExecSensorData_ClassDescription;

      // ErrorStreamContent, ExitCode and OutputStreamContent are configured here;
      // CodeGeneratorSpecification and ParseResult, which the NHibernate mapping stores, get no
      // texts in this class.
      this.Member(
        x => x.ErrorStreamContent,
        configurator => {
          configurator.DisplayName = ExecSensorDataResources.ErrorStreamContent_DisplayName;
          configurator.Description = ExecSensorDataResources.ErrorStreamContent_Description;
        }
      );

      this.Member(
        x => x.ExitCode,
        configurator => {
          configurator.DisplayName = ExecSensorDataResources.ExitCode_DisplayName;
          configurator.Description = ExecSensorDataResources.ExitCode_Description;
        }
      );

      this.Member(
        x => x.OutputStreamContent,
        configurator => {
          configurator.DisplayName = ExecSensorDataResources.OutputStreamContent_DisplayName;
          configurator.Description = ExecSensorDataResources.OutputStreamContent_Description;
        }
      );
    }
  }
}
