/*
 * Builds dialect-specific SQL text for schema upkeep: creating an index when it is absent,
 * checking whether tables and columns exist, and dropping tables, indices, columns, and the
 * foreign keys and indices on a column when they are present. Each public method tests the
 * NHibernate Dialect with `is` against Firebird, SQL Server 2005, MySQL and SQLite, returns one
 * SQL string, and throws NotSupportedException for any other dialect. Index names come from the
 * private GetIndexColumnsForQuery, so the create-index query and the SQLite branch of
 * GetDropIndicesForColumn agree on a name. Nothing here executes SQL or keeps state.
 */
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
    /// Because every check uses `is`, a subclass of one of the four dialects takes that dialect's
    /// branch.
    /// </summary>
    public static class DialectExtensions
    {
        /// <summary>
        /// Only Item1 of each tuple feeds the name, so the sort order never changes it. Firebird,
        /// and MySQL when the name is too long, use a hash; the other cases use the names as
        /// written.
        /// </summary>
        private static string GetIndexColumnsForQuery(this Dialect @this, string pTableName, params Tuple<string, SortOrder>[] pColumns)
        {
            String IndexName = null;

            if (@this is FirebirdDialect)
            {
                // The 32-byte SHA-256 digest becomes "AB-CD-..." through BitConverter. Removing
                // the dashes leaves 64 uppercase hex characters, which go through Truncate(28)
                // before "IX_" is put in front. The table name is part of the hashed text because
                // the existence check in GetCreateIndexIfNotExitsQuery searches RDB$INDICES by
                // name alone, with no table filter.
                using (var SHA256 = System.Security.Cryptography.SHA256.Create())
                {
                    var FullName = pTableName + "_" + pColumns.Select(i => i.Item1).ToString("_");

                    IndexName = "IX_" + System.BitConverter.ToString(SHA256.ComputeHash(Encoding.ASCII.GetBytes(FullName))).Replace("-", String.Empty).Truncate(28);
                }
            }
            else if (@this is MsSql2005Dialect)
            {
                // SQL Server puts no table name in the name, so two tables indexed on the same
                // columns get the same name. For that reason the create query checks both the name
                // and OBJECT_ID of the table.
                IndexName = "IX_" + pColumns.Select(i => i.Item1).ToString("_");
            }
            else if (@this is MySQLDialect)
            {
                IndexName = "IX_" + pColumns.Select(i => i.Item1).ToString("_");

                // MySQL identifiers are limited to 64 characters. A longer name is replaced by
                // "IX_" plus a hash, and 3 + 61 = 64. Here the hashed text holds only the column
                // names, not the table name.
                if (IndexName.Length > 64)
                {
                    using (var SHA256 = System.Security.Cryptography.SHA256.Create())
                    {
                        IndexName = "IX_" + System.BitConverter.ToString(SHA256.ComputeHash(Encoding.ASCII.GetBytes(pColumns.Select(i => i.Item1).ToString("_")))).Replace("-", String.Empty).Truncate(61);
                    }
                }
            }
            else if (@this is SQLiteDialect)
            {
                // The table name comes first: table Hosts with column Name gives "Hosts_IX_Name",
                // the same name GetDropIndicesForColumn rebuilds for SQLite.
                IndexName = pTableName + "_IX_" + pColumns.Select(i => i.Item1).ToString("_");
            }
            else
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", @this.GetType().Name));
            }

            return IndexName;
        }
        /// <summary>
        /// pColumns must hold at least one tuple, since the Firebird branch reads pColumns[0]. Each
        /// branch checks for an existing index by name before creating it, so running the returned
        /// SQL twice creates one index.
        /// </summary>
        public static String GetCreateIndexIfNotExitsQuery(this Dialect @this, string pTableName, params Tuple<string, SortOrder>[] pColumns)
        {
            if (@this is FirebirdDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                // Counts the RDB$INDICES rows with the computed name and runs CREATE only when
                // there are none, through EXECUTE STATEMENT in an autonomous transaction that
                // commits apart from the transaction running the block. Firebird takes one
                // direction for the whole index, so only the first column's SortOrder picks ASC or
                // DESC for {3}; the column list {2} carries no directions.
                return "EXECUTE BLOCK AS DECLARE @INDEXES INTEGER = 0; BEGIN SELECT @INDEXES = COUNT(1) FROM RDB$INDICES WHERE RDB$INDEX_NAME='{0}'; IF (@INDEXES = 0) THEN EXECUTE STATEMENT 'CREATE {3} INDEX {0} ON {1} ({2})' with AutonomousTransaction;END"
                        .FormatStringInv(IndexName, pTableName, pColumns.Select(i => i.Item1).ToString(", "), pColumns[0].Item2 == SortOrder.Ascending ? "ASC" : "DESC");
            }
            else if (@this is MsSql2005Dialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                // Each column carries its own direction: (Name, Ascending) and (Port, Descending)
                // give "Name ASC, Port DESC".
                var ColumnsList = pColumns.Select(i => i.Item1 + " " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                return "IF NOT EXISTS(SELECT 1 FROM sys.indexes WHERE name='{0}' AND object_id = OBJECT_ID('{1}')) CREATE NONCLUSTERED INDEX {0} ON {1} ({2})"
                    .FormatStringInv(IndexName, pTableName, ColumnsList);
            }
            else if (@this is MySQLDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                // Column names are wrapped in backticks; the index and table names are inserted as
                // given.
                var ColumnsList = pColumns.Select(i => "`" + i.Item1 + "` " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                return "CREATE INDEX IF NOT EXISTS {0} ON {1} ({2})".FormatStringInv(IndexName, pTableName, ColumnsList); 
            }
            else if (@this is SQLiteDialect)
            {
                var IndexName = GetIndexColumnsForQuery(@this, pTableName, pColumns);
                var ColumnsList = pColumns.Select(i => i.Item1 + " " + (i.Item2 == SortOrder.Ascending ? "ASC" : "DESC")).ToString(", ");
                // Same statement as the MySQL branch, but with unquoted columns and a trailing
                // semicolon.
                return "CREATE INDEX IF NOT EXISTS {0} ON {1} ({2});"
                    .FormatStringInv(IndexName, pTableName, ColumnsList);
            }

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", @this.GetType().Name));
        }
        /// <summary>
        /// The returned query yields one catalogue row for each listed column that exists in the
        /// table. In the first three branches the table is {0}, the count of names takes argument
        /// {1}, and the names start at {2}. pColumnNames should not be empty, because the
        /// placeholder for the first name is always written.
        /// </summary>
        public static String GetExistColumnsQuery(this Dialect pDialect, String pTableName, params String[] pColumnNames)
        {
            if (pDialect is NHibernate.Dialect.FirebirdDialect)
            {
                string lQueryBase = "SELECT * FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = '{0}' AND RDB$FIELD_NAME IN ({2}";
                // Example: two names give "IN ({2},{3})" with arguments [table, 2, first, second].
                // In this branch the names are inserted as written, with no quotes added around
                // them.
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",{" + (i + 2) + "}";
                lQueryBase += ")";
                // The count at index 1 appears nowhere in the text. It only shifts the names to
                // index 2 so they line up with the placeholders.
                var lParameters = new List<Object>() { pTableName, pColumnNames.Length };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray());
            }
            else if (pDialect is NHibernate.Dialect.MsSql2005Dialect)
            {
                string lQueryBase = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{0}'  AND COLUMN_NAME IN ( '{2}'";
                // Same layout, but each name is put inside single quotes: two names give "IN (
                // '{2}','{3}' )".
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
                // This branch leaves out the count, so the names start at {1} and the loop uses i
                // + 1 instead of i + 2.
                string lQueryBase = "SELECT * FROM information_schema.columns WHERE table_name='{0}' AND COLUMN_NAME IN ('{1}'";
                for (int i = 1; i < pColumnNames.Length; i++) lQueryBase += ",'{" + (i + 1) + "}'";
                lQueryBase += ")";
                var lParameters = new List<Object>() { pTableName };
                lParameters.AddRange(pColumnNames);
                return lQueryBase.FormatStringInv(lParameters.ToArray());
            }

            throw new System.NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }
            // The methods below name tables, columns and indices as identifiers; where a name is
        // compared as a value it is the named parameter :pTableName, :pColumnName or :pIndexName,
        // which SessionExtensions binds. Firebird's EXECUTE BLOCK cannot take NHibernate
        // parameters (its variables carry colons too), so there the names are written as quoted
        // literals.

        /// <summary>
        /// Returns SQL that counts the tables named :pTableName (1 when the table exists, otherwise 0).
        /// </summary>
        public static String GetExistTableQuery(this Dialect pDialect, String pTableName)
        {
            if (pDialect is FirebirdDialect)
                return "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = :pTableName";
            // INFORMATION_SCHEMA.TABLES also lists views, so a view of that name counts too. MySQL
            // limits the search to the current schema with DATABASE(), and SQLite limits it to
            // sqlite_master entries of type 'table'.
            if (pDialect is MsSql2005Dialect)
                return "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = :pTableName";
            if (pDialect is MySQLDialect)
                return "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = :pTableName";
            if (pDialect is SQLiteDialect)
                return "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = :pTableName";

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// Returns SQL that drops the table when it exists.
        /// </summary>
        public static String GetDropTableIfExistsQuery(this Dialect pDialect, String pTableName)
        {
            // The table name appears twice: as a quoted literal for the RDB$RELATIONS lookup, and
            // as an identifier inside the EXECUTE STATEMENT text.
            if (pDialect is FirebirdDialect)
                return "EXECUTE BLOCK AS BEGIN IF (EXISTS(SELECT 1 FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = {0})) THEN EXECUTE STATEMENT 'DROP TABLE {1}'; END"
                    .FormatStringInv(ToFirebirdLiteral(pTableName), pTableName);
            // OBJECT_ID with type 'U' gives NULL unless a user table has that name. The check uses
            // the bound parameter; the DROP uses the formatted identifier.
            if (pDialect is MsSql2005Dialect)
                return "IF OBJECT_ID(:pTableName, 'U') IS NOT NULL DROP TABLE {0}".FormatStringInv(pTableName);
            // Both MySQL and SQLite accept DROP TABLE IF EXISTS, so they share one branch.
            if (pDialect is MySQLDialect || pDialect is SQLiteDialect)
                return "DROP TABLE IF EXISTS {0}".FormatStringInv(pTableName);

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// Returns SQL that drops the index of the table when it exists.
        /// </summary>
        public static String GetDropIndexIfExistsQuery(this Dialect pDialect, String pIndexName, String pTableName)
        {
            // The Firebird lookup in RDB$INDICES is by index name alone, so pTableName plays no
            // part in this branch.
            if (pDialect is FirebirdDialect)
                return "EXECUTE BLOCK AS BEGIN IF (EXISTS(SELECT 1 FROM RDB$INDICES WHERE RDB$INDEX_NAME = {0})) THEN EXECUTE STATEMENT 'DROP INDEX {1}'; END"
                    .FormatStringInv(ToFirebirdLiteral(pIndexName), pIndexName);
            if (pDialect is MsSql2005Dialect)
                return "IF EXISTS(SELECT 1 FROM sys.indexes WHERE name = :pIndexName AND object_id = OBJECT_ID(:pTableName)) DROP INDEX {0} ON {1}"
                    .FormatStringInv(pIndexName, pTableName);
            // MySQL's DROP INDEX needs the table (ON {1}); SQLite's takes only the index name.
            if (pDialect is MySQLDialect)
                return "DROP INDEX IF EXISTS {0} ON {1}".FormatStringInv(pIndexName, pTableName);
            if (pDialect is SQLiteDialect)
                return "DROP INDEX IF EXISTS {0}".FormatStringInv(pIndexName);

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// Returns SQL that drops the column of the table when it exists.
        /// </summary>
        public static String GetDropColumnIfExistsQuery(this Dialect pDialect, String pTableName, String pColumnName)
        {
            // The table and column names go in twice: as literals for the RDB$RELATION_FIELDS
            // check, and as identifiers in the ALTER TABLE text.
            if (pDialect is FirebirdDialect)
                return "EXECUTE BLOCK AS BEGIN IF (EXISTS(SELECT 1 FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = {0} AND RDB$FIELD_NAME = {1})) THEN EXECUTE STATEMENT 'ALTER TABLE {2} DROP {3}'; END"
                    .FormatStringInv(ToFirebirdLiteral(pTableName), ToFirebirdLiteral(pColumnName), pTableName, pColumnName);
            if (pDialect is MsSql2005Dialect)
                return "IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = :pTableName AND COLUMN_NAME = :pColumnName) ALTER TABLE {0} DROP COLUMN {1}"
                    .FormatStringInv(pTableName, pColumnName);
            if (pDialect is MySQLDialect)
                return "ALTER TABLE {0} DROP COLUMN IF EXISTS {1}".FormatStringInv(pTableName, pColumnName);
            if (pDialect is SQLiteDialect)
                // SQLite knows no IF EXISTS for columns.
                return "ALTER TABLE {0} DROP COLUMN {1}".FormatStringInv(pTableName, pColumnName);

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// Returns SQL that drops every foreign key of the table that contains the column.
        /// </summary>
        public static String GetDropForeignKeysForColumn(this Dialect pDialect, String pTableName, String pColumnName)
        {
            // Loops over the FOREIGN KEY constraints whose index segments include the column. TRIM
            // strips the blank padding Firebird keeps in system-table names before each name is
            // appended to an ALTER TABLE ... DROP CONSTRAINT statement.
            if (pDialect is FirebirdDialect)
                return ("EXECUTE BLOCK AS DECLARE C VARCHAR(63); BEGIN FOR SELECT TRIM(RC.RDB$CONSTRAINT_NAME) FROM RDB$RELATION_CONSTRAINTS RC JOIN RDB$INDEX_SEGMENTS S ON S.RDB$INDEX_NAME = RC.RDB$INDEX_NAME " +
                        "WHERE RC.RDB$CONSTRAINT_TYPE = 'FOREIGN KEY' AND RC.RDB$RELATION_NAME = {0} AND S.RDB$FIELD_NAME = {1} INTO C DO EXECUTE STATEMENT 'ALTER TABLE {2} DROP CONSTRAINT ' || C; END")
                    .FormatStringInv(ToFirebirdLiteral(pTableName), ToFirebirdLiteral(pColumnName), pTableName);
            // Adds one ALTER TABLE ... DROP CONSTRAINT, with names wrapped by QUOTENAME, to @sql
            // for each matching foreign key. When no key matches, @sql stays an empty string and
            // sp_executesql runs nothing.
            if (pDialect is MsSql2005Dialect)
                return ("DECLARE @sql NVARCHAR(MAX) = N''; SELECT @sql = @sql + N'ALTER TABLE ' + QUOTENAME(OBJECT_NAME(fk.parent_object_id)) + N' DROP CONSTRAINT ' + QUOTENAME(fk.name) + N'; ' " +
                        "FROM sys.foreign_keys fk JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id " +
                        "WHERE fk.parent_object_id = OBJECT_ID(:pTableName) AND COL_NAME(fkc.parent_object_id, fkc.parent_column_id) = :pColumnName; EXEC sp_executesql @sql");
            // GROUP_CONCAT joins the drops into one ALTER TABLE, e.g. "ALTER TABLE `t` DROP
            // FOREIGN KEY `fk1`,DROP FOREIGN KEY `fk2`". REFERENCED_TABLE_NAME IS NOT NULL keeps
            // only foreign-key rows. With no match the subquery yields NULL, and IFNULL puts in
            // the no-op DO 0 so PREPARE always receives a statement.
            if (pDialect is MySQLDialect)
                return ("SET @`sql` = (SELECT CONCAT('ALTER TABLE `', TABLE_NAME, '` ', GROUP_CONCAT(CONCAT('DROP FOREIGN KEY `', CONSTRAINT_NAME, '`'))) FROM information_schema.KEY_COLUMN_USAGE " +
                        "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = :pTableName AND COLUMN_NAME = :pColumnName AND REFERENCED_TABLE_NAME IS NOT NULL GROUP BY TABLE_NAME); " +
                        "SET @`sql` = IFNULL(@`sql`, 'DO 0'); PREPARE stmt FROM @`sql`; EXECUTE stmt; DEALLOCATE PREPARE stmt");
            if (pDialect is SQLiteDialect)
                // SQLite cannot drop a constraint; its foreign keys go with the column.
                return "SELECT 0";

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// Returns SQL that drops every index of the table that contains the column.
        /// </summary>
        public static String GetDropIndicesForColumn(this Dialect pDialect, String pTableName, String pColumnName)
        {
            // The NOT EXISTS on RDB$RELATION_CONSTRAINTS skips every index that backs a
            // constraint, whether primary key, unique or foreign key, so only plain indices are
            // dropped.
            if (pDialect is FirebirdDialect)
                return ("EXECUTE BLOCK AS DECLARE I VARCHAR(63); BEGIN FOR SELECT TRIM(IX.RDB$INDEX_NAME) FROM RDB$INDICES IX JOIN RDB$INDEX_SEGMENTS S ON S.RDB$INDEX_NAME = IX.RDB$INDEX_NAME " +
                        "WHERE IX.RDB$RELATION_NAME = {0} AND S.RDB$FIELD_NAME = {1} AND NOT EXISTS(SELECT 1 FROM RDB$RELATION_CONSTRAINTS RC WHERE RC.RDB$INDEX_NAME = IX.RDB$INDEX_NAME) " +
                        "INTO I DO EXECUTE STATEMENT 'DROP INDEX ' || I; END")
                    .FormatStringInv(ToFirebirdLiteral(pTableName), ToFirebirdLiteral(pColumnName));
            // is_primary_key and is_unique_constraint leave out the indices behind those
            // constraints. As in the foreign-key query, an empty @sql runs nothing.
            if (pDialect is MsSql2005Dialect)
                return ("DECLARE @sql NVARCHAR(MAX) = N''; SELECT @sql = @sql + N'DROP INDEX ' + QUOTENAME(i.name) + N' ON ' + QUOTENAME(OBJECT_NAME(i.object_id)) + N'; ' " +
                        "FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id " +
                        "WHERE i.object_id = OBJECT_ID(:pTableName) AND COL_NAME(ic.object_id, ic.column_id) = :pColumnName AND i.is_primary_key = 0 AND i.is_unique_constraint = 0; EXEC sp_executesql @sql");
            // In STATISTICS each index has one row per column, and DISTINCT keeps any index from
            // being named twice in the ALTER TABLE. 'PRIMARY' is the primary key and is excluded,
            // and IFNULL again supplies DO 0 when nothing matches.
            if (pDialect is MySQLDialect)
                return ("SET @`sql` = (SELECT CONCAT('ALTER TABLE `', TABLE_NAME, '` ', GROUP_CONCAT(DISTINCT CONCAT('DROP INDEX `', INDEX_NAME, '`'))) FROM information_schema.STATISTICS " +
                        "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = :pTableName AND COLUMN_NAME = :pColumnName AND INDEX_NAME <> 'PRIMARY' GROUP BY TABLE_NAME); " +
                        "SET @`sql` = IFNULL(@`sql`, 'DO 0'); PREPARE stmt FROM @`sql`; EXECUTE stmt; DEALLOCATE PREPARE stmt");
            if (pDialect is SQLiteDialect)
                // One statement cannot loop over SQLite's indices; the index named after the
                // table and column, as the index builders above name it, is dropped.
                return "DROP INDEX IF EXISTS {0}".FormatStringInv(GetIndexColumnsForQuery(pDialect, pTableName, Tuple.Create(pColumnName, SortOrder.Ascending)));

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported Dialect : {0}", pDialect.GetType().Name));
        }

        /// <summary>
        /// A Firebird string literal of a name (quotes doubled), as the system tables store it.
        /// </summary>
        private static string ToFirebirdLiteral(string pName)
        {
            // Each single quote is doubled inside the quotes, so O'Brien becomes 'O''Brien'. A
            // null pName throws at Replace.
            return "'" + pName.Replace("'", "''") + "'";
        }
    }
}
