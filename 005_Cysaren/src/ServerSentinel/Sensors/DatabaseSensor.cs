/*
 * Runs a configured SQL statement over a database connection and turns the first returned row into
 * sensor data, while counting every row read. Check first builds a connection object to report
 * connection faults separately, then calls PerformChecks, which opens a new connection and reads
 * rows inside a transaction at the configured isolation level. Rows after the first go only to
 * NextDataRecord subscribers, who can stop the reading. The first row's column names and value
 * types are hashed by CreateClassSpecifier into a class name, which picks the generated data type
 * that receives the values. Settings checks, the host shown as Target and the default condition
 * all work from the same connection string and statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.Data;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Properties;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Sensors
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    /// <summary>
    /// Database Sensor. Checks if a query returns data
    /// </summary>
    [SensorEditor(typeof(EditSensorDatabase))]
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_DatabaseSensor.html")]
    [TypeCategory(SensorCategory.None)]
    [DataContract]
    public class DatabaseSensor : Sensor
    {
        #region Private variables
        /// <summary>
        /// Source names under which ConnectionString, Host and SqlStatement are published to the
        /// template engine.
        /// </summary>
        private const string cConnectionStringSource = "ConnectionString";
        private const string cHostSource = "Host";
        private const string cSqlStatementSource = "SqlStatement";
        /// <summary>
        /// The default is multi-line text: the first line is a usable sample, and later lines
        /// starting with "//" show other driver formats.
        /// </summary>
        private string mConnectionString = "Driver={Microsoft Excel Driver (*.xls)};Dbq=c:\\temp\\input.xls;DefaultDir=c:\\temp;\r\n//Driver = {Microsoft Text Driver (*.txt; *.csv)};Dbq=c:\\temp\\input.txt;Extensions=csv,txt;\r\n//for SQL Anywhere: DRIVER={SQL Anywhere 12};UID=dba;PWD=sql;\r\n//for MySql: DRIVER={MySQL ODBC 3.51 Driver};SERVER=DBMySQL;PORT=3306;UID=dba;PWD=sql;OPTION=3;\r\n//for Firebird: DSN=FirebirdPostSales;UID=sysdba;PWD=masterkey  {Firebird/InterbaseSQL};Dbname=localhost/3050:c:\\postsales.gdb;CHARSET=NONE;";
        /// <summary>
        /// Inserted unescaped into the host regex by GetHostFromConnectionString, so any regex
        /// metacharacters in it act as pattern syntax.
        /// </summary>
        private string mHostKeyword = "select * from input";
        /// <summary>
        /// Second keyword tried by GetHostFromConnectionString; a match for it replaces a match
        /// found with mHostKeyword.
        /// </summary>
        private string mAlternativeHostKeyword = "User ID";
        private string mSqlStatement = "Select * from [Sheet1$]\r\n//Select ID,LINE,LEVEL,AMOUNT from TestTable\r\n//select cast(sum(cast(fromemail as integer)) as char(50)) from tNormalizedUsers";
        private IsolationLevel mIsolationLevel = IsolationLevel.ReadCommitted;
        /// <summary>
        /// One logger shared by all sensor instances.
        /// </summary>
        private static readonly ILog sLogger = LogManager.GetLogger(typeof(DatabaseSensor));
        /// <summary>
        /// Stays empty until SettingsInvalid is read, because that getter is what fills it.
        /// </summary>
        private string[] mSettingsHints = new string[0];
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public DatabaseSensor() { }
        #endregion

        #region Public Properties
        /// <summary>
        /// A connection string to the database that should be queried
        /// </summary>
        [Property(Length = 1024)]
        [TemplateEngineSource(cConnectionStringSource, "Sensor")]
        [ImportantProperty]
        [DataMember]
        public virtual string ConnectionString
        {
            get { return mConnectionString; }
            // Truncate(1024) matches the mapped column Length of 1024.
            set { mConnectionString = value.Truncate(1024); }
        }

        /// <summary>
        /// The host taken from the connection string
        /// </summary>
        [TemplateEngineSource(cHostSource, "Sensor")]
        private string Host
        {
            get
            {
                // Recomputed on every read, so Target always follows the current ConnectionString.
                return GetHostFromConnectionString(ConnectionString);
            }
        }

        /// <summary>
        /// Builds a pattern of optional keyword, optional ":port", a lookahead separator and a host
        /// alternative (IPv4, IPv6 or host name), and runs it once per keyword.
        /// </summary>
        private string GetHostFromConnectionString(string pConnectionString)
        {
            const string tIpV4Expression = @"([0-3]?\d{1,2}\.[0-3]?\d{1,2}\.[0-3]?\d{1,2}\.[0-3]?\d{1,2})";
            const string tIpV6Expression = @"([0-9a-fA-F]{1,4}:[0-9a-fA-F]{1,4}:[0-9a-fA-F]{1,4}:([0-9a-fA-F]{1,4}:[0-9a-fA-F]{1,4}:[0-9a-fA-F]{1,4}|[0-9a-fA-F]{0,4}::[0-9a-fA-F]{1,4})|[0-9a-fA-F]{1,4}::[0-9a-fA-F]{1,4}(:[0-9a-fA-F]{1,4}){3})"; //see http://stackoverflow.com/questions/2635686/does-anyone-know-of-a-great-regex-to-match-ipv6-textual-representations
            const string tHostnameExpression = @"([a-zA-Z0-9][a-zA-Z\-0-9]{0,61}[a-zA-Z0-9](\.[a-zA-Z0-9][a-zA-Z\-0-9]{0,61}[a-zA-Z0-9])*((?<!\.)\.?|[\-a-zA-Z0-9]{0,62}))";
            const string tHostExpression = "(" + tIpV4Expression + "|" + tIpV6Expression + "|" + tHostnameExpression + ")";
            // The keyword group and the port group are both optional, and the returned value is
            // the whole match, so it can include the keyword and port text.
            const string tKeyFormat = @"(?<host>{0})?(:[0-9]*)?";
            const string tSeparator = @"(?=$|\s|[:/?&#])";

            // Fallback returned when neither keyword pattern produces a non-empty match.
            var tHost = KnownConstants.RegExIpHostname;
            var tKeyExpression = string.Format(CultureInfo.InvariantCulture, tKeyFormat, mHostKeyword);
            var tOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled;
            var tHostPattern = tKeyExpression + tSeparator + tHostExpression;

            // A new Regex with RegexOptions.Compiled is built on each call, twice per Host read.
            var tRegEx = new Regex(tHostPattern, tOptions);
            var tMatch = tRegEx.Match(pConnectionString);
            if (tMatch.Length > 0)
                tHost = tMatch.Value;

            tKeyExpression = string.Format(CultureInfo.InvariantCulture, tKeyFormat, mAlternativeHostKeyword);
            tHostPattern = tKeyExpression + tSeparator + tHostExpression;
            tRegEx = new Regex(tHostPattern, tOptions);
            // The alternative keyword is matched second, so when both patterns match, its result
            // wins.
            tMatch = tRegEx.Match(pConnectionString);
            if (tMatch.Length > 0)
                tHost = tMatch.Value;

            //strip off any net beui (netbios) naming
            if (tHost.Contains(@"\"))
                tHost = tHost.Split('\\')[0]; //discard remaining extended net beui content

            return tHost;
        }

        /// <summary>
        /// SQL Statment that should be performed
        /// </summary>
        [Property(Length = 1024)]
        [TemplateEngineSource(cSqlStatementSource, "Sensor")]
        [DataMember]
        public virtual string SqlStatement
        {
            get { return mSqlStatement; }
            // Same 1024 limit as ConnectionString, which also matches the mapped column length.
            set { mSqlStatement = value.Truncate(1024); }
        }

        /// <summary>
        /// Defines how far database transactions are isolated from each other
        /// </summary>
        [DefaultValue(IsolationLevel.ReadCommitted)]
        [Property(TypeType = typeof(EnumStringType<IsolationLevel>))]
        [DataMember]
        public virtual IsolationLevel IsolationLevel
        {
            get { return mIsolationLevel; }
            set { mIsolationLevel = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Validates settings
        /// </summary>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base status is used only when the sensor's own checks pass; any own failure
                // overrides it with Invalid.
                var tSettingsInvalid = base.SettingsInvalid;
                var tHints = new List<string>();
                // Base hints are copied first, so SettingsHints lists inherited problems before
                // database-specific ones.
                foreach (var tHint in base.SettingsHints)
                    tHints.Add(tHint);
                SettingsStatus tResult = SettingsStatus.Valid;
                if (ConnectionString == null)
                    tResult = SettingsStatus.Invalid;

                // Null is checked before Length is read, so a null value adds its hint without
                // throwing.
                if (ConnectionString == null || SqlStatement == null)
                {
                    if (ConnectionString == null)
                        tHints.Add(DatabaseSensorResources.HintConnStringEmpty);
                    if (SqlStatement == null)
                        tHints.Add(DatabaseSensorResources.HintSqlEmpty);
                    tResult = SettingsStatus.Invalid;
                }
                else
                {
                    if (ConnectionString.Length == 0)
                    {
                        tHints.Add(DatabaseSensorResources.HintConnStringEmpty);
                        tResult = SettingsStatus.Invalid;
                    }
                    if (SqlStatement.Length == 0)
                    {
                        tHints.Add(DatabaseSensorResources.HintSqlEmpty);
                        tResult = SettingsStatus.Invalid;
                    }
                }

                // Stored as a side effect: SettingsHints returns whatever the last read of
                // SettingsInvalid produced.
                mSettingsHints = tHints.ToArray();

                if (tResult == SettingsStatus.Valid)
                    return tSettingsInvalid;

                return tResult;
            }
        }

        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get { return mSettingsHints; }
        }

        [DataMember]
        public override string Information
        {
            get
            {
                var cInfoText = DatabaseSensorResources.InformationTextTemplate;
                // A null statement shows the generic invalid-value text instead of an empty
                // placeholder.
                var tFormatArgs = new object[] { (SqlStatement==null)?Resources.ErrorMessageInvalidX:SqlStatement };
                return string.Format(CultureInfo.CurrentCulture, cInfoText, tFormatArgs);
            }
        }

        /// <summary>
        /// Create a SensorData object to be assigned to this sensor
        /// </summary>
        /// <returns></returns>
        public override SensorData CreateSensorData()
        {
            return new DatabaseSensorData();
        }

        /// <summary>
        /// Creates a new condition that can be used whenever a new default condition is required
        /// </summary>
        /// <returns>a new condition</returns>
        public override Condition CreateDefaultCondition()
        {
            // The condition compares the Result property with "0" using NOT_EQUAL. A single-value
            // query such as a count that returns 0 stores Result "0", so it does not fire.
            var tResult = new ConditionRelation();
            tResult.Operator = ConditionOperator.NOT_EQUAL;
            // The condition is wired to the configuration's default mail action.
            tResult.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            tResult.PropertyName = "Result";
            tResult.Value = "0";
            tResult.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            return tResult;
        }

        /// <summary>
        /// Check sensor for new results
        /// </summary>
        /// <returns>OK or ERROR</returns>
        public override CheckResult Check()
        {
            try
            {
                // Only creates and disposes the connection object, without opening it. Failures
                // while creating it are reported as connection errors, while failures on Open or
                // in the query surface from PerformChecks as request errors.
                using (var tConnection = CreateDatabaseConnection())
                { }
            }
            catch (Exception e)
            {
                sLogger.Error(e.Message);
                return new CheckResult(DatabaseSensorResources.ErrorConnectionFailed, e, SensorStatus.ERROR);
            }

            try
            {
                // PerformChecks builds its own connection again; the one above is only a probe.
                PerformChecks();
                return new CheckResult(SensorStatus.OK);
            }
            catch (Exception e)
            {
                sLogger.Error(e.Message, e);
                return new CheckResult(DatabaseSensorResources.ErrorExecutingRequest.FormatString(e.Message), e, SensorStatus.ERROR);
            }
        }

        /// <summary>
        /// Tries the generic factory extension first and falls back to ODBC only for one specific
        /// failure. Any other exception is rethrown with its original stack trace.
        /// </summary>
        protected virtual DbConnection CreateDatabaseConnection()
        {
            DbConnection tDatabaseConnection;
            sLogger.DebugFormat("Connecting to database for sensor: {0}", Name);
            try
            {
                tDatabaseConnection = ConnectionString.GetDatabaseConnection();
            }
            catch (Exception e)
            {
                // Recognised only by message text, so the ODBC fallback depends on this exact
                // wording. All three phrases must be present, and a missing phrase goes to the
                // matching throw.
                if (e.Message.Contains("Missing \"Data Source=\" in connection string"))
                {
                    if (e.Message.Contains("Missing \"Uid=\" in connection string"))
                    {
                        if (e.Message.Contains("Missing \"Uid=\" and \"Data Source=\" in connection string"))
                        {
                            //ODBC
                            // http://www.codeproject.com/Articles/3659/Using-ADO-NET-with-ODBC-Part-1-Overview-Connection
                            // http://www.connectionstrings.com/
                            sLogger.Info(DatabaseSensorResources.InfoOdbcDsnUsed);
                            // The raw connection string is passed to OdbcConnection unchanged, for
                            // example a DSN-style string.
                            tDatabaseConnection = new OdbcConnection(ConnectionString);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
                else
                {
                    throw;
                }

            }
            
            return tDatabaseConnection;
        }

        /// <summary>
        /// If the result is casted to a DatabaseSensorData entry a more detailed report is possible
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual DatabaseSensorData DatabaseSensorData
        {
            // A plain cast: null passes through, and a SensorData of another type raises
            // InvalidCastException.
            get { return (DatabaseSensorData)SensorData; }
        }

        /// <summary>
        /// Opens a connection to the configured database, performs the configured sql and applies the content to a database sensor data object
        /// </summary>
        /// <exception cref="Exception">the exception that occurred while performing the sql against the database</exception>
        public virtual void PerformChecks()
        {
            // Placeholder used only for the column-name collision check below; the final object is
            // chosen after reading.
            DatabaseSensorData tDatabaseSensorData = new DatabaseSensorData();
            StringBuilder tResult = new StringBuilder();

            var tValues = new GeneratedValueList();

            var tRowCount = 0;
            using (var tDatabaseConnection = CreateDatabaseConnection())
            {
                // Open must come before BeginTransaction; the transaction is then assigned to the
                // command so the statement runs under the configured IsolationLevel.
                tDatabaseConnection.Open();
                using (var tDatabaseCommand = tDatabaseConnection.CreateCommand())
                {
                    using (var tTransaction = tDatabaseCommand.Transaction = tDatabaseConnection.BeginTransaction(IsolationLevel))
                    {
                        tDatabaseCommand.CommandText = SqlStatement;
                        using (var tDataReader = tDatabaseCommand.ExecuteReader())
                        {
                            if (tDataReader.HasRows)
                            {
                                var isFirstColumn = true;
                                var isFirstRow = true;
                                int tColumn;
                                string tColumnName;
                                string tColumnValue;
                                while (tDataReader.Read())
                                {
                                    // Counted before the stop check, so the row on which a handler
                                    // sets StopReading is still included in RowsSelected.
                                    tRowCount++;
                                    if (!isFirstRow)
                                    {
                                        // Rows after the first skip column extraction and reach
                                        // only the NextDataRecord handlers.
                                        if (OnNextDataRecord(tDataReader).StopReading)
                                            break;
                                        continue;
                                    }
                                    isFirstRow = false;

                                    // Only the first row's columns feed tValues and tResult. For
                                    // example, the row (5, "abc") gives Result "5;abc".
                                    for (tColumn = 0; tColumn < tDataReader.FieldCount; tColumn++)
                                    {
                                        // DBNull values become an empty string through ToString.
                                        tColumnValue = tDataReader.GetValue(tColumn).ToString();

                                        tColumnName = tDataReader.GetName(tColumn);
                                        // An unnamed third column becomes "Column3". A column
                                        // named like a DatabaseSensorData property, such as
                                        // "Result", becomes "ColumnResult" so it cannot clash with
                                        // that property.
                                        if (string.IsNullOrEmpty(tColumnName))
                                            tColumnName = "Column" + (tColumn + 1);
                                        else if (tDatabaseSensorData.GetType().GetProperty(tColumnName) != null)
                                            tColumnName = "Column" + tColumnName;
                                        // The type string recorded here also feeds the class-name
                                        // hash, so a change of value type changes the generated
                                        // class.
                                        tValues.Add(new GeneratedValue(tColumnName, tColumnValue, Parser.GetTypeOfValue(tColumnValue).ToString()));

                                        if (!isFirstColumn)
                                            tResult.Append(';');
                                        else
                                            isFirstColumn = false;

                                        tResult.Append(tDataReader.GetValue(tColumn).ToString());
                                    }

                                    // The first row also goes to handlers, after its columns have
                                    // been recorded.
                                    if (OnNextDataRecord(tDataReader).StopReading)
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            //set generated class specifier
            var tClassSpecifier = CreateClassSpecifier(tValues);
            if (tClassSpecifier != null)
            {
                // The class specifier's name comes only from column names and types, so queries
                // with the same layout map to the same generated class name.
                tDatabaseSensorData = CodeGenerator.Instance.CreateSensorDataInstance(tClassSpecifier, this) as DatabaseSensorData;
                tClassSpecifier.ApplyData(tDatabaseSensorData, tClassSpecifier.PropertyDefinitionData);
            }
            else
            {
                tDatabaseSensorData = new DatabaseSensorData();
            }
            // The same value-list text is stored both as the code-generator specification and as
            // ParseResult.
            tDatabaseSensorData.CodeGeneratorSpecification = tValues.ToString();

            //apply result
            tDatabaseSensorData.ParseResult = tValues.ToString();
            tDatabaseSensorData.Result = tResult.ToString();
            tDatabaseSensorData.RowsSelected = tRowCount;
            // SensorData is replaced only here, so any exception earlier in this method leaves the
            // previous data in place.
            SensorData = tDatabaseSensorData;
        }

        protected virtual NextDataRecordEventArgs OnNextDataRecord(DbDataReader pDbDataReader)
        {
            // A new args object is created per record, so StopReading never carries over between
            // rows; with no subscribers it stays false.
            var e = new NextDataRecordEventArgs(pDbDataReader);
            if (NextDataRecord != null)
                NextDataRecord(this, e);
            return e;
        }

        /// <summary>
        /// Event handler for an database sensor... preserve state for database connection!
        /// </summary>
        public virtual event EventHandler<NextDataRecordEventArgs> NextDataRecord;


        /// <summary>
        /// create a specific class Specifier for the given result value collection
        /// </summary>
        /// <param name="pMessage">result value collection</param>
        /// <returns>a class specifier for given value collection</returns>
        public static ClassSpecifierDatabase CreateClassSpecifier(GeneratedValueList pMessage)
        {
            // Hashes the sequence "key|type//" for each value, in order, and builds the class name
            // as PackageName followed by one "S{byte}D" per hash byte, with bytes written in
            // decimal.
            using (var tHashAlg = SHA256.Create())
            {
                tHashAlg.Initialize();
                var tExtractionDescription = string.Empty;
                foreach (var tKvp in pMessage)
                    tExtractionDescription += tKvp.Key + "|" + tKvp.Type + "//";
                // Values are not hashed, only names and types. ASCIIEncoding turns non-ASCII
                // characters in column names into '?', so such names can give the same hash.
                var tHash = tHashAlg.ComputeHash(new ASCIIEncoding().GetBytes(tExtractionDescription));

                // Capacity is only an initial size estimate (name, one spare, 32 hash bytes); each
                // byte actually appends three to five characters.
                var tClassName = new StringBuilder(DatabaseSensorResources.PackageName.Length + 1 + (tHashAlg.HashSize >> 3));
                tClassName.Append(DatabaseSensorResources.PackageName);
                for (var i = 0; i < tHash.Length; ++i)
                {
                    var tByte = tHash[i];
                    // Example: byte 10 appends "S10D", and byte 255 appends "S255D".
                    tClassName.Append(string.Format(CultureInfo.CurrentCulture, "S{0}D", tByte));
                }

                return new ClassSpecifierDatabase(tClassName.ToString(), pMessage.ToString());
            }
        }

        /// <summary>
        /// Target
        /// </summary>
        public override string Target
        {
            // Derived from the connection string through GetHostFromConnectionString on every
            // read.
            get { return Host; }
        }
        #endregion
    }

    /// <summary>
    /// Helper class encapsulating event arguments for next record
    /// </summary>
    public class NextDataRecordEventArgs : EventArgs
    {
        /// <summary>
        /// The reader is already positioned on the current record when handlers see it.
        /// </summary>
        private readonly DbDataReader mDbDataReader;
        /// <summary>
        /// False by default; a handler sets it to true to make PerformChecks stop after the current
        /// record.
        /// </summary>
        private bool mStopReading;

        /// <summary>
        /// The opened database sensor
        /// </summary>
        public DbDataReader DbDataReader
        {
            get { return mDbDataReader; }
        }

        /// <summary>
        /// Switch to signal that no further records should be visited. The current is the last!
        /// </summary>
        public bool StopReading
        {
            get { return mStopReading; }
            set { mStopReading = value; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public NextDataRecordEventArgs(DbDataReader pDbDataReader)
        {
            mDbDataReader = pDbDataReader;
        }
    }
}
