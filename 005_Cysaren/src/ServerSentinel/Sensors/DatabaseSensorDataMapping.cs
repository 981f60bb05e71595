/*
 * Maps DatabaseSensorData as an NHibernate union subclass and caps the lengths of its text
 * columns.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
	public class DatabaseSensorDataMapping : UnionSubclassMapping<DatabaseSensorData>
	{
		public DatabaseSensorDataMapping()
		{
			// Limits are per column: the generator specification gets 1024, and the parse result
			// and result get 2048 each.
			Property(pd => pd.CodeGeneratorSpecification, i => i.Length(1024));
			Property(pd => pd.ParseResult, i => i.Length(2048));
			Property(pd => pd.Result, i => i.Length(2048));
			Property(pd => pd.RowsSelected);
		}
	}
}
