using System.Data;

namespace Cysaren.ServerSentinel
{
	public class MySQLDialect : NHibernate.Dialect.MySQLDialect
	{
		public MySQLDialect()
			: base()
		{
			// Strings whose length is not given are mapped to VARCHAR(4000) in place of the base
			// dialect's type.
			RegisterColumnType(DbType.String, int.MaxValue, "VARCHAR(4000)");
		}
	}
}
