#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Cysaren.ExtensionMethods;
using Jam.Utils;

#endregion

namespace Cysaren.Data
{
  /// <summary>
  /// This class provides a number of static utilities to facilitate database querying, command execution and data insertion or update using OleDb and ADO.NET.
  /// </summary>
  public static class Utils
  {
    #region Constants

    private static class SchemaConstants
    {
      public const string Table = "Table";
      public const string cTable_Name = "Table_Name";
      public const string cTable_Type = "Table_Type";
      public const string cTable_TABLE = "TABLE";
      public const string Columns = "Columns";
      public const string cColumn_Name = "Column_Name";
      public const string cColumn_Type = "Column_Type";
    }

    #endregion Constants

    #region Static Fields

    private static readonly char[] kEscapeChars = new[] {'%', '_'};
    private static readonly char[] kAssumedEscapeChars = new[] {'\\', '#', '§', '$', '!', '&', '=', 'µ', '+', '^', '°', '|'};
    private static readonly Dictionary<string, Assembly> AssemblyCollection = new Dictionary<string, Assembly>();
    private static string ExistsTableCommandText;
    private static DbException sLastDbException;
    #endregion Static Fields

    #region Static Methods

    /// <summary>
    /// Assemblies are cached by the path exactly as passed, while loading uses the full path. Two
    /// spellings of one file therefore make two cache entries. The dictionary has no locking.
    /// </summary>
    static Assembly LoadAssemblyFromFile(string pAssemblyFile)
    {
      if (pAssemblyFile == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }
      if (AssemblyCollection.ContainsKey(pAssemblyFile))
      {
        return AssemblyCollection[pAssemblyFile];
      }
      var assembly = Assembly.LoadFile(Path.GetFullPath(pAssemblyFile));
      AssemblyCollection.Add(pAssemblyFile, assembly);
      return assembly;
    }

    /// <summary>
    /// This function returns list of all available catalogs from datasource pDbConnection.  
    /// </summary>
    /// <param name="pDbConnection">Database connection to get catalogs from</param>
    /// <returns>List of available catalogs</returns>
    public static List<string> GetDatabaseCatalogsMsSQL(DbConnection pDbConnection)
    {
      var mResult = new List<string>();

      using (var mCommand = pDbConnection.CreateCommand())
      {
        mCommand.CommandText = @"SELECT NAME FROM SYSDATABASES";

        using (var rdr = mCommand.ExecuteReader())
        {
          while (rdr.Read())
          {
            mResult.Add(rdr.GetString(0));
          }
        }
      }

      for (var i = 0; i < mResult.Count; i++)
      {
        if (mResult[i].Equals("master", StringComparison.OrdinalIgnoreCase)
           || mResult[i].Equals("model", StringComparison.OrdinalIgnoreCase)
           || mResult[i].Equals("msdb", StringComparison.OrdinalIgnoreCase)
           || mResult[i].Equals("tempdb", StringComparison.OrdinalIgnoreCase)
            /*SYSTEM DATABASES DON'T CONTAIN VIEWS FOR GETTING THE TABLE COLUMNS*/
           || mResult[i].Equals("distribution", StringComparison.OrdinalIgnoreCase))
        {
          // Decrementing i makes the loop re-check the slot that the next name shifted into.
          // Without it, two adjacent system names would leave the second one in the list.
          mResult.RemoveAt(i--);
        }
      }

      return mResult;
    }

    /// <summary>
    /// This function returns list of all available catalogs from datasource pDbConnection.  
    /// </summary>
    /// <param name="pDbConnection">Database connection to get catalogs from</param>
    /// <returns>List of available catalogs</returns>
    public static List<string> GetDatabaseCatalogsMySQL(DbConnection pDbConnection)
    {
      var mResult = new List<string>();

      using (var mCommand = pDbConnection.CreateCommand())
      {
        // GROUP BY returns each schema name once, already sorted.
        mCommand.CommandText = "SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA GROUP BY SCHEMA_NAME ORDER BY SCHEMA_NAME";

        using (var rdr = mCommand.ExecuteReader())
        {
          while (rdr.Read())
          {
            mResult.Add(rdr.GetString(0));
          }
        }
      }

      for (var i = 0; i < mResult.Count; i++)
      {
        if (mResult[i].Equals("mysql", StringComparison.OrdinalIgnoreCase)
            || mResult[i].Equals("information_schema", StringComparison.OrdinalIgnoreCase))
        {
          mResult.RemoveAt(i--);
        }
      }
      return mResult;
    }

    public static List<string> GetAllTablesMySQL(IDbConnection pConnection, string pDatabaseSchema)
    {
      if (pDatabaseSchema == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }
      var result = new List<string>();

      using (var command = pConnection.CreateCommand())
      {
        var param = command.CreateParameter();
        
        param.DbType = DbType.String;
        param.ParameterName = "pSchema";
        param.Value = pDatabaseSchema;

        command.CommandText = @"SELECT table_name FROM information_schema.tables WHERE table_schema = @pSchema";
        command.Parameters.Add(param);

        using (var reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            result.Add(reader.GetString(0));
          }
        }
      }
      return result;
    }
    public static List<string> GetAllTablesMsSQL(IDbConnection pConnection)
    {
      var mResult = new List<string>();

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandText = @"SELECT name FROM sys.tables";
        using (var rdr = mCommand.ExecuteReader())
        {
          while (rdr.Read())
          {
            mResult.Add(rdr.GetString(0));
          }
        }
      }

      return mResult;
    }

    public static List<string> GetAllTablesFirebird(IDbConnection pConnection)
    {
      var result = new List<string>();

      using (var command = pConnection.CreateCommand())
      {
        // User relations (system flag 0) and views are listed. Names come from fixed-width CHAR
        // columns and may carry trailing blanks. They are added untrimmed.
        command.CommandText = @"SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE (RDB$SYSTEM_FLAG=0 OR RDB$VIEW_BLR IS NOT NULL) ORDER BY RDB$RELATION_NAME";

        using (var reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            result.Add(reader.GetString(0));
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Looks for all foreign keys and maps the fk name to its corresponding table name. Avoid using this in databases with tables having ambiguous foreignkey names (f.e. SELECT COUNT(myfk) FROM somedb...), 
    /// it will throw an argument exception because the key already exists! Please use only in controlled environments!
    /// </summary>
    /// <param name="pConnection">Server connection</param>
    /// <param name="pDatabaseSchema">Schema to check</param>
    /// <returns>Returns a Dictionary with foreign key names as key and table names as value</returns>
    public static Dictionary<string, string> GetAllForeignKeysMySQL(IDbConnection pConnection, string pDatabaseSchema)
    {
      if (pDatabaseSchema == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }
      var result = new Dictionary<string, string>();

      using (var command = pConnection.CreateCommand())
      {
        var param = command.CreateParameter();

        param.DbType = DbType.String;
        param.ParameterName = "pSchema";
        param.Value = pDatabaseSchema;

        command.CommandText = @"SELECT table_name, constraint_name FROM information_schema.table_constraints WHERE constraint_type = 'FOREIGN KEY' AND table_schema = @pSchema";
        command.Parameters.Add(param);

        using (var reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            // The key is the table name and the value the constraint name. Dictionary.Add throws
            // ArgumentException as soon as a table has a second foreign key.
            result.Add(reader.GetString(0), reader.GetString(1));
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Returns a dictionary with all foreign keys as keys and their corresponding table names as values.
    /// </summary>
    /// <param name="pConnection"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GetAllForeignKeysMsSQL(IDbConnection pConnection)
    {
      var mResult = new Dictionary<string, string>();

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandText = @"SELECT TABLE_NAME, CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_TYPE= 'FOREIGN KEY'";
        using (var rdr = mCommand.ExecuteReader())
        {
          while (rdr.Read())
          {
            // Keyed by table name. A table with more than one foreign key makes Add throw
            // ArgumentException.
            mResult.Add(rdr.GetString(0), rdr.GetString(1));
          }
        }
      }
      return mResult;
    }

    public static Dictionary<string, string> GetAllForeignKeysFirebird(IDbConnection pConnection)
    {
      var result = new Dictionary<string, string>();

      using (var command = pConnection.CreateCommand())
      {
        command.CommandText = @"select rel.rdb$relation_name as tbl, PK.rdb$constraint_NAME as pk from
                                RDB$INDEX_SEGMENTS Ind
                                inner join RDB$RELATION_CONSTRAINTS Rel on Ind.rdb$index_name = Rel.rdb$index_name
                                inner join RDB$INDICES Pk on Ind.RDB$INDEX_NAME = Pk.RDB$INDEX_NAME
                                where Constraint_Type = 'FOREIGN KEY'";

        using (var reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            // The join yields one row per index segment, so a table can repeat. A repeat makes Add
            // throw ArgumentException.
            result.Add(reader.GetString(0), reader.GetString(1));
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Returns a DbConnection object according to the given connection string.
    /// </summary>
    /// <param name="connectionString"></param>
    /// <returns></returns>
    public static DbConnection GetDatabaseConnection(string connectionString)
    {
      // The string is read as "assemblyFile;TypeName;providerConnectionString". For
      // "System.Data.X.dll;Ns.Conn;Server=a;Db=b" the file is "System.Data.X.dll", the type is
      // "Ns.Conn" and "Server=a;Db=b" goes to the connection, because only the first two
      // semicolons split. When a step fails, the whole original string goes to an OleDbConnection
      // instead.
      DbConnection databaseConnection = null;
      bool success = false;
      // do/while(false) is a block that any failed step can leave with break. Each break lands on
      // the OleDb fallback below.
      do
      {
        var lastIdx = connectionString.IndexOf(';');
        string assemblyName, assemblyType;

        // A semicolon at index 0 means an empty assembly part, and -1 means there is no semicolon
        // at all. Both count as "not in the assembly form".
        if (lastIdx <= 0)
        {
          break;
        }
        assemblyName = connectionString.Substring(0, lastIdx);
        var remainingString = connectionString.Substring(lastIdx + 1);

        lastIdx = remainingString.IndexOf(';');

        if (lastIdx <= 0)
        {
          break;
        }
        assemblyType = remainingString.Substring(0, lastIdx);
        var actualConnectionString = remainingString.Substring(lastIdx + 1);

        // Only files whose name contains "System.Data", in any case, are loaded. Any other first
        // segment falls back to OleDb.
        if (!assemblyName.Contains("System.Data", StringComparison.OrdinalIgnoreCase))
        {
          break;
        }
        // Errors from loading the file are not caught here and reach the caller.
        var assembly = LoadAssemblyFromFile(assemblyName);

        // CreateInstance returns null when the type is not found (the name is matched
        // case-sensitively). The "as" cast yields null when the type is not a DbConnection. Both
        // lead to the fallback.
        databaseConnection = assembly.CreateInstance(assemblyType, false) as DbConnection;

        if (databaseConnection == null)
        {
          break;
        }
        success = true;
        databaseConnection.ConnectionString = actualConnectionString;

      } while (false);

      if (success) { return databaseConnection; }

      databaseConnection = new OleDbConnection();
      databaseConnection.ConnectionString = connectionString;

      return databaseConnection;
    }

    /// <summary>
    /// Gets the last occured DbException. Null if no exception occured. You can get the last occured exception by quering LastDbException.
    /// </summary>
    public static DbException LastDbException
    {
      set { sLastDbException = value; }
      get { return sLastDbException; }
    }

    /// <summary>
    /// This function will create a string[] with every value of a certain column with name pColumn in a certain table with name pTable. If there are no records no the string[] will 
    /// contain 0 values. If the column is not existant an IndexOutOfRange exception will be thrown. 
    /// </summary>
    /// <param name="pTable">Table to read values from</param>
    /// <param name="pColumn">Column of pTable to read values from</param>
    /// <returns>A string array containing the fetchd values</returns>
    public static string[] GetColumn(DataTable pTable, string pColumn)
    {
      var mResult = new List<string>();

      foreach (DataRow mRow in pTable.Rows)
      {
        // An unknown column name makes the DataRow indexer throw. DBNull becomes an empty string
        // through ToString.
        mResult.Add(mRow[pColumn].ToString());
      }
      return mResult.ToArray();
    }

    /// <summary>
    /// This function will create an array of elements built from the first three columns (id, name, description) of every row in the table pTable.
    /// Values that can't be cast to the requested type are set to their default value.
    /// </summary>
    /// <param name="pTable">Table to read values from</param>
    /// <returns>An array containing the fetched elements</returns>
    public static IdNameDescriptionListElement<TKey, TName, TDescription>[] GetColumn<TKey, TName, TDescription>(DataTable pTable)
    {
      var mResult = new List<IdNameDescriptionListElement<TKey, TName, TDescription>>();

      foreach (DataRow mRow in pTable.Rows)
      {
        TKey key;
        TName name;
        TDescription descr;

        try
        {
          // The cast unboxes, so the stored type must match exactly. A long column read as int, or
          // DBNull read as anything, throws InvalidCastException and gives the default (0 or
          // null). A table with fewer than three columns throws, which is not caught.
          key = (TKey)mRow[0];
        }
        catch (InvalidCastException)
        {
          key = default(TKey);
        }

        try
        {
          name = (TName)mRow[1];
        }
        catch (InvalidCastException)
        {
          name = default(TName);
        }

        try
        {
          descr = (TDescription)mRow[2];
        }
        catch (InvalidCastException)
        {
          descr = default(TDescription);
        }
        
        mResult.Add(new IdNameDescriptionListElement<TKey, TName, TDescription>(key,name,descr));
      }
      return mResult.ToArray();
    }



    /// <summary>
    /// This function will create a int[] with every value of a certain column with name pColumn in a certain table with name pTable. If there are no records no the string[] will 
    /// contain 0 values. If the column is not existant an IndexOutOfRange exception will be thrown. 
    /// </summary>
    /// <param name="pTable">Table to read values from</param>
    /// <param name="pColumn">Column of pTable to read values from</param>
    /// <returns>A int array containing the fetchd values</returns>
    public static int[] GetIntColumn(DataTable pTable, string pColumn)
    {
      var mResult = new List<int>();

      foreach (DataRow mRow in pTable.Rows)
      {
        // This unboxing cast is not guarded. DBNull, or a column stored as long or short, throws
        // InvalidCastException out of the method.
        mResult.Add((int)mRow[pColumn]);
      }
      return mResult.ToArray();
    }

    /// <summary>
    /// This function returns a list of all tables available in the db of pConnection.
    /// </summary>
    /// <param name="pConnection">Database connection to get tables from</param>
    /// <param name="pWithSystemTables">true if you want to include system tables</param>
    /// <returns>String array containing tableNames</returns>
    public static string[] GetTables(DbConnection pConnection, bool pWithSystemTables)
    {
      try
      {
        var mTable = pConnection.GetSchema(SchemaConstants.Table);
        var mResult = new List<string>();

        foreach (DataRow mRow in mTable.Rows)
        {
          // Without system tables, only rows whose type is exactly "TABLE" (ordinal,
          // case-sensitive) are kept. Views and system tables are dropped.
          if (!pWithSystemTables)
          {
            if (mRow[SchemaConstants.cTable_Type].ToString().Equals(SchemaConstants.cTable_TABLE))
            {
              mResult.Add(mRow[SchemaConstants.cTable_Name].ToString());
            }
          }
          else
          {
            mResult.Add(mRow[SchemaConstants.cTable_Name].ToString());
          }
        }
        return mResult.ToArray();
      }
      catch (DbException aDbEx_EX)
      {
        sLastDbException = aDbEx_EX;
        return null;
      }
    }

    /// <summary>
    /// This function returns true, if a table with name pTable exists in a db from connection pConnection
    /// </summary>
    /// <param name="pConnection">Database connection to check at</param>
    /// <param name="pTable">The table to check the existence of</param>
    /// <returns>True if table pTable exists in the db from connection pConnection, false if not</returns>
    public static bool TableExistsSql(DbConnection pConnection, string pTable)
    {
      bool result;

      using (var command = pConnection.CreateCommand())
      {
        // Existence is inferred only from whether running the probe statement, with the table name
        // put into {0}, throws a DbException. Any such error counts as "missing".
        command.CommandText = string.Format(CultureInfo.InvariantCulture, ExistsTableCommandText, pTable);

        try
        {
          command.ExecuteNonQuery();
          result = true;
        }
        catch (DbException aDbEx_EX)
        {
          sLastDbException = aDbEx_EX;
          result = false;
        }
      }
      return result;
    }

    public static bool TablesExistSql(DbConnection pConnection, string[] pTables)
    {
      bool result = false;

      using (var command = pConnection.CreateCommand())
      {
        try
        {
          // The command object is reused for every name. The first missing table ends the check
          // with false, and an empty array gives true.
          foreach (var pTable in pTables)
          {
            command.CommandText = string.Format(CultureInfo.InvariantCulture, ExistsTableCommandText, pTable);

            try
            {
              command.ExecuteNonQuery();
            }
            catch (DbException aDbEx_EX)
            {
              sLastDbException = aDbEx_EX;
              return false;
            }
          }
          result = true;
        }
        catch (DbException aDbEx_EX)
        {
          sLastDbException = aDbEx_EX;
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// This function returns all available fields of table pTablename in db of connection pConnection
    /// </summary>
    /// <param name="pConnection">The database connection</param>
    /// <param name="pTablename">The table to get the fields from</param>
    /// <returns>A string[] containing all available fields in the table pTablename, the db of connection pConnection</returns>
    public static string[] GetTableColumns(DbConnection pConnection, string pTablename)
    {
      try
      {
        var mTable = pConnection.GetSchema(SchemaConstants.Columns);
        var mResult = new List<string>();

        foreach (DataRow mRow in mTable.Rows)
        {
          // Table names are compared ordinally and case-sensitively. All columns of the database
          // are fetched and filtered here.
          if (mRow[SchemaConstants.cTable_Name].ToString() != pTablename) { continue; }

          mResult.Add(mRow[SchemaConstants.cColumn_Name].ToString());
        }
        return mResult.ToArray();
      }
      catch (DbException aDbEx_EX)
      {
        sLastDbException = aDbEx_EX;
        return null;
      }
    }

    /// <summary>
    /// This function creates a table with its sql definition in pTableSqlDefinition in the db of pConnection. If a table already exists nothing will happen and the function will return true.
    /// If anything goes wrong it will return false and the exception can be found in LastDbException.
    /// </summary>
    /// <param name="pConnection">The database connection of the target database where the new table will be created</param>
    /// <param name="pTableSqlDefinition">The Sql definition of the new table as sql commaqnd as a string</param>
    /// <returns>True if new table has been created successfully or exists - false if an error occured during creation</returns>
    public static bool CreateTable(DbConnection pConnection, string pTableSqlDefinition)
    {
      bool result;

      using (var command = pConnection.CreateCommand())
      {
        command.CommandText = pTableSqlDefinition;

        try
        {
          // True means only that the statement ran without a DbException. Whether an existing
          // table counts as success depends on the statement itself.
          command.ExecuteNonQuery();
          result = true;
        }
        catch (DbException aDbEx_EX)
        {
          LastDbException = aDbEx_EX;
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Checks for every given table whether it exists and creates the missing ones by executing their create statement
    /// </summary>
    /// <param name="pConnection">Database connection to execute command with</param>
    /// <param name="pTableNameAndCreateStatementCollection">The key of the element is the table name, the value of the element is the create SQL statement that will be executed if the table with table name doesnt exist</param>
    /// <returns>True on success, false on error. Check LastDbExceptionp for details if you are interested</returns>
    public static bool CheckCreateTables(DbConnection pConnection, Dictionary<string, string> pTableNameAndCreateStatementCollection)
    {
      DbException lastError = null;

      // The shared exception slot is cleared first, so null afterwards means this call succeeded.
      LastDbException = lastError;

      using (var cmd = pConnection.CreateCommand())
      {
        try
        {
          foreach (var kvp in pTableNameAndCreateStatementCollection)
          {
            try
            {
              cmd.CommandText = string.Format(CultureInfo.InvariantCulture, ExistsTableCommandText, kvp.Key);
              // A DbException from the probe is taken as "table missing", and the create statement
              // runs in its place.
              cmd.ExecuteNonQuery();
            }
            catch (DbException)
            {
              cmd.CommandText = kvp.Value;
              // A failure here is caught by the outer handler and stops the whole loop. Tables
              // created earlier in this call stay created, and the rest are not tried.
              cmd.ExecuteNonQuery();
            }
          }
        }
        catch (DbException dbEx)
        {
          LastDbException = dbEx;
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Executest the given Select command and returns a structured datatable. Use LastDbException to evaluate if an error occured during execution (NULL if not)
    /// </summary>
    /// <param name="pConnection">The connection of the db where to execute the sql select statement</param>
    /// <param name="pSelectCommand">The sql select command to execute as string</param>
    /// <returns>On success a structured datatable containing the result of the executed sql select command on error null</returns>
    public static DataTable SelectTable(DbConnection pConnection, string pSelectCommand)
    {
      DataTable mResult;
      DbException lastDbError = null;

      LastDbException = lastDbError;

      using (var command = pConnection.CreateCommand())
      {
        try
        {
          command.CommandText = pSelectCommand;
          mResult = new DataTable();
          // An invariant locale keeps sorting, filtering and string comparison in the table
          // independent of the thread culture.
          mResult.Locale = CultureInfo.InvariantCulture;
          // Notifications, index upkeep and constraint checks are suspended while loading.
          // EndLoadData in the finally block makes sure the table always leaves that mode, even
          // when the reader fails.
          mResult.BeginLoadData();

          try
          {
            using (var reader = command.ExecuteReader())
            {
              mResult.Load(reader);
            }
          }
          finally
          {
            mResult.EndLoadData();
          }
        }
        catch (DbException dbEx)
        {
          LastDbException = dbEx;
          mResult = null;
        }
      }
      return mResult;
    }


    /// <summary>
    /// This function will create a IDbDataParameter with parameter name pParamName, data type pDataType and the value pValue. If this IDbDataParameter already exist in the pCommand
    /// the parameter will  be updated with the value. Parameter pCommand can't be null.
    /// </summary>
    /// <param name="pCommand">The IDbCommand that will contain this parameter</param>
    /// <param name="pParamName">The parameter name to create</param>
    /// <param name="pDataType">The database augmented datatype of the field</param>
    /// <param name="pValue">Thw value the parameter will contain</param>
    /// <returns>An instance of IDbDataParameter or null on failure</returns>
    public static IDbDataParameter CreateParameter(IDbCommand pCommand, string pParamName, DbType pDataType, object pValue)
    {
      // The parameter is only built; it is not added to pCommand.Parameters. The caller must add
      // it.
      var result = pCommand.CreateParameter();

      result.ParameterName = pParamName;
      result.DbType = pDataType;
      result.Value = pValue;

      return result;
    }


    /// <summary>
    /// The following function will keep out any special characters except those in SearchEscapeSequenceChars, which will be used as search escape char. Please make sure that no special chars
    /// are used that could cause security problems (e.g. using an OleDb ODBC connection within a web application: ' or 1 = 1 or foo = '; SHUTDOWN USE master; or foo is database injection via ODBC)!
    /// If no character is available the method throws an InvalidOperationException.
    /// </summary>
    /// <param name="p_StringToEscape">string that should be escaped as parameter value in a Sql String e.g. SELECT * from Employee where Employeeid like '%John%'</param>
    /// <param name="p_EscapeChar">char that could be used as escape char (no)</param>
    /// <returns>string that has been escaped.</returns>
    public static string ExcapeSqlString(string p_StringToEscape, out char p_EscapeChar)
    {
      // '\0' stays in p_EscapeChar when nothing needed escaping. The caller should add an ESCAPE
      // clause only when a real character came back.
      p_EscapeChar = (char)0;

      var indexOfAny = p_StringToEscape.IndexOfAny(kEscapeChars);

      if (indexOfAny == -1)
      {
        return p_StringToEscape;
      }

      // The first candidate absent from the input becomes the escape character. Because it never
      // occurs in the text, it needs no doubling. The array order sets the preference.
      foreach (var c in kAssumedEscapeChars)
      {
        if (!p_StringToEscape.Contains(c.ToString(CultureInfo.InvariantCulture)))
        {
          p_EscapeChar = c;
          break;
        }
      }

      // All twelve candidates occur in the input, so no escape character can be picked.
      if (p_EscapeChar == 0)
      {
        throw new InvalidOperationException("No escape character found. This database doesn't contain characters that can be used to escape Sql String.");
      }

      var lResult = p_StringToEscape;

      // Each % and _ is prefixed with the escape character. For example, "50%_off" with '\\'
      // becomes "50\%\_off". The escape character is neither % nor _, so the second pass does not
      // touch what the first one added.
      foreach (var lOldChar in kEscapeChars)
      {
        lResult = StringUtils.Replace(lResult, lOldChar.ToString(CultureInfo.InvariantCulture),
          p_EscapeChar.ToString(CultureInfo.InvariantCulture) + lOldChar.ToString());
      }
      return lResult;
    }

    /// <summary>
    /// This method parses the specified Sql String to a sql query retaining special chars.
    /// </summary>
    /// <param name="p_StringToQuote">string that should be quoted as parameter value in a Sql String</param>
    /// <returns>string that has been unescaped</returns>
    public static string QuoteSqlString(string p_StringToQuote)
    {
      return QuoteSqlString(p_StringToQuote, '\'');
    }

    /// <summary>
    /// This method parses the specified Sql String to a sql query retaining special chars. An additional quote char of your choice can be set.
    /// A string that is already enclosed in the quote char is returned unchanged.
    /// </summary>
    /// <param name="pStringToQuote">string that should be quoted as parameter value in a Sql String</param>
    /// <param name="pQuoteChar">Character what will be used to quote the string on the front and on the back</param>
    /// <returns>string that has been unescaped</returns>
    public static string QuoteSqlString(string pStringToQuote, char pQuoteChar)
    {
      char pTrimQuote = pQuoteChar;
      string lResult = pStringToQuote;
      char pStartQuote = pQuoteChar;

      // Input that already starts and ends with the quote character is returned as is. That
      // includes a one-character string made of that character alone. Empty input gets quoted.
      if (lResult.Length > 0 && lResult[0] == pStartQuote && lResult[lResult.Length - 1] == pTrimQuote)
      {
        return lResult;
      }

      // The pattern drops each apostrophe that is followed by another one, so any run of
      // apostrophes collapses to one. This happens whatever pQuoteChar is. For example, "O''Brien"
      // becomes "'O'Brien'".
      lResult = pStartQuote + Regex.Replace(lResult, @"'(?=')", @"") + pTrimQuote;
      return lResult;
    }

    /// <summary>
    /// Creates a new entry in the given table by inserting a NULL value into the given field and returning the new incremented value on success. pField must be an field with auto increments and which is not nullable.
    /// Returns 0 if anything is wrong.If Auto incement is not set at database level use overloaded method.
    /// </summary>
    /// <param name="pConnection">The opened connection</param>
    /// <param name="pPk">The field containing an auto increment property (incremental id)</param>
    /// <param name="pFieldToInsertNull">The field to insert NULL so that row is completely blank except idfield</param>
    /// <param name="pTable">The table to insert this new blank row</param>
    /// <returns>Id on success  else zero and check LastDbException</returns>
    public static int CreateNewEntry(IDbConnection pConnection, string pPk, string pFieldToInsertNull, string pTable)
    {
      DbException mDbEx = null;

      LastDbException = mDbEx;

      if (pConnection == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }
      if (string.IsNullOrEmpty(pPk))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      if (string.IsNullOrEmpty(pFieldToInsertNull))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      if (string.IsNullOrEmpty(pTable))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandType = CommandType.Text;
        // Only the named field gets NULL, and every other column takes its default. The field must
        // accept NULL, otherwise the insert throws and 0 is returned.
        mCommand.CommandText = "INSERT INTO " + pTable + " (" + pFieldToInsertNull + ") VALUES (NULL)";

        try
        {
          mCommand.ExecuteNonQuery();

          // The id returned is MAX(pPk) read after the insert. It is the new row's id only if no
          // row with a higher key was written in between. GetMax clears LastDbException again and
          // returns 0 on its own failure.
          var id = GetMax(pConnection, pTable, pPk);
          return id;
        }
        catch (DbException mEx)
        {
          LastDbException = mEx;
          return 0;
        }
      }
    }

    /// <summary>
    /// This routine returns the maximum value of the field pIdField in table pTable, or 0 on failure. Check LastDbException for details.
    /// </summary>
    /// <param name="pConnection">An opened SqlConnection</param>
    /// <param name="pTable">The table name of the table to query the maximum value of its id field</param>
    /// <param name="pIdField">The primary key of the table to query</param>
    /// <returns>he maximum value of the field pIdField in table pTable, or 0 on failure.</returns>
    public static int GetMax(IDbConnection pConnection, string pTable, string pIdField)
    {
      DbException mDbEx = null;

      LastDbException = mDbEx;

      if (pConnection == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }

      if (string.IsNullOrEmpty(pTable))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      if (string.IsNullOrEmpty(pIdField))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandType = CommandType.Text;
        mCommand.CommandText = "SELECT MAX(" + pIdField + ") FROM " + pTable;

        try
        {
          // On an empty table MAX yields DBNull. The unboxing cast then throws
          // InvalidCastException rather than returning 0, as it does for a non-int column such as
          // bigint.
          return (int)mCommand.ExecuteScalar();
        }
        catch (DbException mEx)
        {
          LastDbException = mEx;
          return 0;
        }
      }
    }

    /// <summary>
    /// This routine returns the minimum value of the field pIdField in table pTable, or 0 on failure. Check LastDbException for details.
    /// </summary>
    /// <param name="pConnection">An opened SqlConnection</param>
    /// <param name="pTable">The tableName of the table to query the minimum value of its id field</param>
    /// <param name="pIdField">The primary key of the table to query</param>
    /// <returns>The minimum value of the field pIdField in table pTable, or 0 on failure.</returns>
    public static int GetMin(IDbConnection pConnection, string pTable, string pIdField)
    {
      DbException mDbEx = null;

      LastDbException = mDbEx;

      if (pConnection == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }

      if (string.IsNullOrEmpty(pTable))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      if (string.IsNullOrEmpty(pIdField))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandType = CommandType.Text;
        mCommand.CommandText = "SELECT MIN(" + pIdField + ") FROM " + pTable;

        try
        {
          // An empty table yields DBNull, and a non-int column gives another type. Either way the
          // cast throws InvalidCastException, which is not caught here.
          return (int)mCommand.ExecuteScalar();
        }
        catch (DbException mEx)
        {
          LastDbException = mEx;
          return 0;
        }
      }
    }
    /// <summary>
    /// Gets one value out of the db based on the given where clause. Mostly you want to use primary key as pWhereClause
    /// for example the statement (primarykey + " == 'some_value'") where primarykey is obviously integer datatype
    /// </summary>
    /// <param name="pConnection">Opened connection to the datasource</param>
    /// <param name="pTable">The table to select from</param>
    /// <param name="pField">The column of the selected table to select from</param>
    /// <param name="pWhereClause">The where clause without the actual where keyword</param>
    /// <returns>On success the value returned by statement else null and check LastDbException </returns>
    public static object GetValue(IDbConnection pConnection, string pTable, string pField, string pWhereClause)
    {
      DbException mDbEx = null;

      LastDbException = mDbEx;

      if (pConnection == null)
      {
        throw new ArgumentNullException("Argument must not be null!");
      }
      if (string.IsNullOrEmpty(pTable))
      {
        throw new ArgumentNullException("Argument must not be null or empty!");
      }

      using (var mCommand = pConnection.CreateCommand())
      {
        mCommand.CommandType = CommandType.Text;
        mCommand.CommandText = "SELECT " + pField + " FROM " + pTable;

        // With no where clause the statement has no filter, and the scalar is the first column of
        // the first row returned.
        if (!string.IsNullOrEmpty(pWhereClause))
        {
          mCommand.CommandText += " WHERE " + pWhereClause;
        }

        try
        {
          // ExecuteScalar returns null when no row comes back and DBNull when the value is NULL.
          return mCommand.ExecuteScalar();
        }
        catch (DbException mEx)
        {
          LastDbException = mEx;
          return null;
        }
      }
    }

    /// <summary>
    /// Locates the first record which has set column pSearchField to pSearchString in the table pTable and returns the contents of column
    /// pIdField on success else return null.
    /// </summary>
    /// <param name="pConnection">The Connection where the table exist (db)</param>
    /// <param name="pTable">The table which we are searching for a record</param>
    /// <param name="pIdField">The field which has the primary key property (search result, return column)</param>
    /// <param name="pSearchField">The field where we search in</param>
    /// <param name="pSearchString">The string/value to look for in field pSearchField</param>
    /// <returns>The found record in column pIdField on success, else null.</returns>
    public static object Locate(IDbConnection pConnection, string pTable, string pIdField, string pSearchField, string pSearchString)
    {
      IDbDataParameter param;

      using (var lCommand = pConnection.CreateCommand())
      {
        // The "?" is a positional placeholder. The parameter name does not bind it; only its
        // position does.
        lCommand.CommandText = "SELECT DISTINCT {0} FROM {1} WHERE {2} = ?";

        // For a 300-character search string, the parameter holds characters 0 to 249 and the
        // comparison becomes LIKE. No wildcard is appended, so % or _ inside those characters act
        // as wildcards.
        if (pSearchString.Length > 250)
        {
          var lParam = lCommand.CreateParameter();

          lParam.DbType = DbType.String;
          lParam.ParameterName = "LOCATE_VALUE";
          lCommand.CommandText = string.Format(CultureInfo.InvariantCulture, lCommand.CommandText, pIdField, pTable, string.Format(CultureInfo.InvariantCulture, "{0} LIKE ?", pSearchField, 250));
          lParam.Value = pSearchString.Substring(0, 250);
          lCommand.Parameters.Insert(0, lParam);
        }
        else
        {
          lCommand.CommandText = string.Format(CultureInfo.InvariantCulture, lCommand.CommandText, pIdField, pTable, pSearchField);
          param = lCommand.CreateParameter();
          param.ParameterName = "LOCATE_VALUE";
          param.DbType = DbType.String;
          param.Value = pSearchString;
          lCommand.Parameters.Insert(0, param);
        }

        try
        {
          using (var lRdr = lCommand.ExecuteReader())
          {
            // Only the first row is read. With DISTINCT and no ORDER BY, which row comes first is
            // up to the database.
            if (!lRdr.Read()) { return null; }
            return lRdr[0];
          }
        }
        catch (Exception lEx)
        {
          Trace.WriteLine("DataSetUtils.Locate: " + lEx);
          // "throw;" rethrows with the original stack trace after tracing it.
          throw;
        }
      }
    }
    #endregion Static Methods
  }
}
