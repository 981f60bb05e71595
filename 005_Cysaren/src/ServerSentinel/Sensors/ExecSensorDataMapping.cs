/*
 * Maps the stored fields of ExecSensorData as an NHibernate union subclass, giving each text field
 * a fixed column length; ExitCode uses the default mapping.
 */
namespace Cysaren.ServerSentinel.Sensors {
  using System.Linq.Expressions;
  using NHibernate.Mapping.ByCode.Conformist;

  
  public class ExecSensorDataMapping : UnionSubclassMapping<ExecSensorData> {
    public ExecSensorDataMapping() {
      this.Property(
        x => x.CodeGeneratorSpecification,
        Mapper => Mapper.Length(1024)
      );

      // Error and output stream contents share the same 3999-character limit.
      this.Property(
        x => x.ErrorStreamContent,
        Mapper => Mapper.Length(3999)
      );
      
      this.Property(
        x => x.ExitCode
      );

      this.Property(
        x => x.OutputStreamContent,
        Mapper => Mapper.Length(3999)
      );

      this.Property(
        x => x.ParseResult,
        Mapper => Mapper.Length(2048)
      );
    }
  }
}
