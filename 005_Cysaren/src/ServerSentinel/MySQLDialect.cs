/*
 * Extends the NHibernate MySQL dialect in two ways. String columns registered up to the largest
 * capacity become VARCHAR(4000). The schema reader used for schema update and validation takes its
 * index data directly from information_schema.STATISTICS of the current database. Both index
 * queries run through Select, which binds the table name and an optional index name as parameters.
 */
using System.Data;
using System.Data.Common;
using NHibernate.Dialect.Schema;

namespace Cysaren.ServerSentinel
{
	public class MySQLDialect : NHibernate.Dialect.MySQLDialect
	{
		public MySQLDialect()
			: base()
		{
			// The capacity int.MaxValue covers string lengths that no smaller registered capacity
			// takes.
			RegisterColumnType(DbType.String, int.MaxValue, "VARCHAR(4000)");
		}

		/// <summary>
		/// The schema reader of the schema update and validation; it reads the indices from
		/// information_schema, because the driver's own index schema fails on MariaDB.
		/// </summary>
		public override IDataBaseSchema GetDataBaseSchema(DbConnection connection)
		{
			return new InformationSchemaIndexDataBaseSchema(connection);
		}

		private class InformationSchemaIndexDataBaseSchema : MySQLDataBaseSchema
		{
			public InformationSchemaIndexDataBaseSchema(DbConnection connection)
				: base(connection)
			{
			}

			public override DataTable GetIndexInfo(string catalog, string schemaPattern, string tableName)
			{
				// STATISTICS holds one row per indexed column, so DISTINCT reduces the result to
				// one row per index. The catalog and schemaPattern arguments are ignored, and
				// DATABASE() limits the query to the connection's current schema.
				return Select("SELECT DISTINCT TABLE_SCHEMA, TABLE_NAME, INDEX_NAME, NON_UNIQUE FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table",
					tableName, null);
			}

			public override DataTable GetIndexColumns(string catalog, string schemaPattern, string tableName, string indexName)
			{
				// Sorting by SEQ_IN_INDEX returns the columns in their order within the index.
				return Select("SELECT TABLE_SCHEMA, TABLE_NAME, INDEX_NAME, COLUMN_NAME, SEQ_IN_INDEX FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table AND INDEX_NAME = @index ORDER BY SEQ_IN_INDEX",
					tableName, indexName);
			}

			private DataTable Select(string pSql, string pTableName, string pIndexName)
			{
				using (var lCommand = Connection.CreateCommand())
				{
					lCommand.CommandText = pSql;
					AddParameter(lCommand, "@table", pTableName);

					// Only the column query contains @index, and the index query passes null here,
					// so the parameter is added only when that placeholder exists.
					if (pIndexName != null)
						AddParameter(lCommand, "@index", pIndexName);

					var lResult = new DataTable();

					// The reader is read completely into the DataTable and disposed before the
					// table is returned.
					using (var lReader = lCommand.ExecuteReader())
						lResult.Load(lReader);

					return lResult;
				}
			}

			private static void AddParameter(DbCommand pCommand, string pName, string pValue)
			{
				var lParameter = pCommand.CreateParameter();
				lParameter.ParameterName = pName;
				lParameter.Value = pValue;
				pCommand.Parameters.Add(lParameter);
			}
		}
	}
}
