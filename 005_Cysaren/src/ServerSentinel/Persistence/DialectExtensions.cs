using Cysaren.ExtensionMethods;
using NHibernate.Dialect;
using NHibernate.Mapping;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    /// Each public method returns SQL text for Firebird, SQL Server, MySQL or SQLite. Any other
    /// dialect throws NotSupportedException.
    /// </summary>
    public static class DialectExtensions
    {
        /// <summary>
        /// Returns the index name that the CREATE INDEX builders below use and check for.
        /// </summary>
        private static string GetIndexColumnsForQuery(this Dialect @this, string pTableName, params Tuple<string, SortOrder>[] pColumns)
        {
            String IndexName = null;

            if (@this is FirebirdDialect)
            {
                using (var SHA256 = System.Security.Cryptography.SHA256.Create())
                {
                    // The table name is part of the hashed text, so the same column list on two
                    // different tables gives two different index names.
                    var FullName = pTableName + "_" + pColumns.Select(i => i.Item1).ToString("_");

                    // The SHA-256 digest becomes 64 hex characters once the dashes are removed.
                    // Truncating to 28 and adding "IX_" gives a 31-character name built from the
                    // table and the column names.
                    IndexName = "IX_" + System.BitConverter.ToString(SHA256.ComputeHash(Encoding.ASCII.GetBytes(FullName))).Replace("-", String.Empty).Truncate(28);
                }
            }
            else if (@this is MsSql2005Dialect)
            {
                IndexName = "IX_" + pColumns.Select(i => i.Item1).ToString("_");
            }
            else if (@this is MySQLDialect)
            {
                IndexName = "IX_" + pColumns.Select(i => i.Item1).ToString("_");

                // A name of 64 characters or fewer keeps the readable column-based form. Longer
                // names are replaced by a hash.
                if (IndexName.Length > 64)
                {
                    using (var SHA256 = System.Security.Cryptography.SHA256.Create())
                    {
                        // 3 + 61 = 64 characters. Only the column names are hashed here, not the
                        // table name.
                        IndexName = "IX_" + System.BitConverter.ToString(SHA256.ComputeHash(Encoding.ASCII.GetBytes(pColumns.Select(i => i.Item1).ToString("_")))).Replace("-", String.Empty).Truncate(61);
                    }
                }
            }
            else if (@this is SQLiteDialect)
            {
                // The SQLite name starts with the table name, so the same columns on two tables
                // get different names.
                IndexName = pTableName + "_IX_" + pColumns.Select(i => i.Item1).ToString("_");
            }
            else
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", @this.GetType().Name));
            }

            return IndexName;
        }
        public static String GetCreateIndexIfNotExitsQuery(this Dialect @this, string pTableName, params Tuple<string, SortOrder>[] pColumns)
        {
            if (@this is FirebirdDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                // The whole Firebird index takes a single direction, taken from the first column.
                // An empty column array throws at pColumns[0]. The existence check compares the
                // derived name to RDB$INDEX_NAME, so the name must be derived exactly as CREATE
                // stores it.
                return "EXECUTE BLOCK AS DECLARE @INDEXES INTEGER = 0; BEGIN SELECT @INDEXES = COUNT(1) FROM RDB$INDICES WHERE RDB$INDEX_NAME='{0}'; IF (@INDEXES = 0) THEN EXECUTE STATEMENT 'CREATE {3} INDEX {0} ON {1} ({2})' with AutonomousTransaction;END"
                        .FormatStringInv(IndexName, pTableName, pColumns.Select(i => i.Item1).ToString(", "), pColumns[0].Item2 == SortOrder.Ascending ? "ASC" : "DESC");
            }
            else if (@this is MsSql2005Dialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                var ColumnsList = pColumns.Select(i => i.Item1 + " " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                // The name check is limited to this table's object_id, because SQL Server index
                // names only need to be unique within one table.
                return "IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE name='{0}' AND object_id = OBJECT_ID('{1}')) CREATE NONCLUSTERED INDEX {0} ON {1} ({2})"
                    .FormatStringInv(IndexName, pTableName, ColumnsList);
            }
            else if (@this is MySQLDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                // Each column name is wrapped in backticks.
                var ColumnsList = pColumns.Select(i => "`" + i.Item1 + "` " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                return "CREATE INDEX IF NOT EXISTS {0} ON {1} ({2})".FormatStringInv(IndexName, pTableName, ColumnsList); 
            }
            else if (@this is SQLiteDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                var ColumnsList = pColumns.Select(i => i.Item1 + " " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                return "CREATE INDEX IF NOT EXISTS {0} ON {1} ({2});"
                    .FormatStringInv(IndexName, pTableName, ColumnsList);
            }

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", @this.GetType().Name));
        }
        public static String GetExistColumnsQuery(this Dialect pDialect, String pTableName, params String[] pColumnNames)
        {
            if (pDialect is NHibernate.Dialect.FirebirdDialect)
            {
                // Slot {1} holds the column count and is never referenced. Column names start at
                // {2}. For example, three columns give "IN ({2},{3},{4})".
                string lQueryBase = "SELECT * FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = '{0}' AND RDB$FIELD_NAME IN ({2}";
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",{" + (i + 2) + "}";
                lQueryBase += ")";
                // The order of items must match the placeholders: table, count, then the columns.
                var lParameters = new List<Object>() { pTableName, pColumnNames.Length };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray());
            }
            else if (pDialect is NHibernate.Dialect.MsSql2005Dialect)
            {
                string lQueryBase = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{0}'  AND COLUMN_NAME IN ( '{2}'";
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",'{" + (i + 2) + "}'";
                lQueryBase += " )";
                var lParameters = new List<Object>() { pTableName, pColumnNames.Length };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray()); 
            }
            else if (pDialect is NHibernate.Dialect.MySQLDialect)
            {
                string lQueryBase = "SELECT * FROM information_schema.columns WHERE table_name='{0}' AND COLUMN_NAME IN ('{2}'";
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",'{" + (i + 2) + "}'";
                lQueryBase += ")";
                var lParameters = new List<Object>() {pTableName, pColumnNames.Length };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray());
            }
            else if (pDialect is NHibernate.Dialect.SQLiteDialect)
            {
                // This branch has no count slot, so the columns start at {1}, and the loop offset
                // is i + 1 instead of i + 2.
                string lQueryBase = "SELECT * FROM information_schema.columns WHERE table_name='{0}' AND COLUMN_NAME IN ('{1}'";
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",'{" + (i + 1) + "}'";
                lQueryBase += ")";
                var lParameters = new List<Object>() { pTableName };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray());
            }

            throw new System.NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }
    }
}
