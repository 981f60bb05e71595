/*
 * Applies SNMP credential migrations for one database version at a time, chosen by an exact match
 * on the version passed to PerformUpdates. For 4.0 it reads the old per-row SNMPv3 fields and
 * their referenced Credential rows from the sensor and action tables, then builds an
 * SnmpV3Credential for each row and attaches it to the loaded entity. It then deletes the old
 * Credential rows and strips the old columns with a SQLite-specific or SQL Server-specific
 * routine. For 4.1 it rewrites credential references with raw SQL and drops legacy tables, and for
 * 4.2 it drops obsolete tables. Each step opens its own session and transaction from the shared
 * PersistenceProvider, and TableExists opens a separate short one for its check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SNMP;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Type;

internal partial class SnmpDatabaseUpdaterV4 : CoreDatabaseUpdaterV4
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(SnmpDatabaseUpdaterV4));
    /// <summary>
    /// Same provider that is handed to the base constructor; every session opened here and the
    /// dialect check come from it.
    /// </summary>
    private readonly PersistenceProvider persistence;

    public SnmpDatabaseUpdaterV4(PersistenceProvider persistenceProvider) : base(persistenceProvider)
    {
        persistence = persistenceProvider;
    }

    /// <summary>
    /// Version equality compares every set component, so new Version(4, 0, 1) matches none of these
    /// blocks, while new Version(4, 0) runs only the first one.
    /// </summary>
    public override void PerformUpdates(Version pVersion)
    {
        if (pVersion == new Version(4, 0))
        {
            Log.Info(StringLookup.anh(27754));
            // Runs before the deduplication call, so the credentials it creates for each row
            // already exist when that call runs.
            MigrateSnmpV3Credentials();
            // clean up duplicate credentials
            base.DeduplicateCredentials<SnmpV3Credential>();
        }

        if (pVersion == new Version(4, 1))
        {
            Log.InfoFormat(StringLookup.anh(28593));
            // The reference rewrite runs before the two drop methods, and each drop method returns
            // early when its table is already missing.
            UpdateCredentialReferences();
            DropLegacyCredentialTables();
            DropLegacySnmpV3CredentialTables();
        }

        if (pVersion == new Version(4, 2))
        {
            Log.InfoFormat(StringLookup.anh(28668));
            DropObsoleteTables();
            ek();
        }
    }

    private void MigrateSnmpV3Credentials()
    {
        Log.Info(StringLookup.anh(28475));

        // Each call passes the table, its id column, the column holding the authentication
        // Credential id and the column holding the encryption Credential id.
        MigrateSnmpV3CredentialsOfTable<SnmpRequestSensor>(StringLookup.anh(28510), 
            StringLookup.anh(28492), StringLookup.anh(28542), StringLookup.anh(28513));

        MigrateSnmpV3CredentialsOfTable<ActionSnmp>(StringLookup.anh(28308), StringLookup.anh(28291),
            StringLookup.anh(28345), StringLookup.anh(28378));
    }

    /// <summary>
    /// Performs the whole conversion for one table inside a single ReadCommitted transaction; T0 is
    /// the mapped entity for that table, which is loaded by row id and given the new credential.
    /// </summary>
    private void MigrateSnmpV3CredentialsOfTable<T0>(string tableName, string credentialIdColumnName,
        string snmpProtocolColName, string encryptionsMethodColName)
        where T0 : IHasSnmpV3Credential
    {
        // When this check fails, the table is only logged and left untouched.
        if (!HasCredentialColumnsToMigrate(tableName, snmpProtocolColName, encryptionsMethodColName))
        {
            Log.InfoFormat(StringLookup.anh(28355), tableName);
            return;
        }

        Log.InfoFormat(StringLookup.anh(28212), tableName);

        using (var session = persistence.SessionFactory.OpenSession())
        {
            using (var transaction = session.BeginTransaction(
                System.Data.IsolationLevel.ReadCommitted))
            {
                string query = StringLookup.anh(28239);

                query = query.FormatStringInv(tableName, 
                    credentialIdColumnName, snmpProtocolColName, 
                    encryptionsMethodColName);

                // Scalars are declared in the order the tuple below reads them: 0 row id, 1 user
                // name, 2 context, 3 authentication method, 4 authentication Credential id, 5
                // encryption method, 6 encryption Credential id.
                IList<object[]> v3Credentials = session.CreateSQLQuery(query)
                    .AddScalar(credentialIdColumnName, NHibernateUtil.Int64)
                    .AddScalar(StringLookup.anh(27048), NHibernateUtil.String)
                    .AddScalar(StringLookup.anh(27041), NHibernateUtil.String)
                    .AddScalar(StringLookup.anh(27101), new EnumStringType<AuthenticationMethod>())
                    .AddScalar(snmpProtocolColName, NHibernateUtil.Int64)
                    .AddScalar(StringLookup.anh(27078), new EnumStringType<EncryptionsMethod>())
                    .AddScalar(encryptionsMethodColName, NHibernateUtil.Int64)
                    .List<object[]>();

                // The row id and both enum values are cast directly, so they must be non-null; the
                // two credential ids use "as long?", so a null column simply skips its lookup.
                var dataList = v3Credentials.Select(e =>
                    Tuple.Create(
                        (long)e[0],
                        e[1] as string,
                        e[2] as string,
                        (AuthenticationMethod)e[3],
                        e[4] as long?,
                        (EncryptionsMethod)e[5],
                        e[6] as long?));

                foreach (var arg in dataList)
                {
                    // Get returns null when no Credential has that id, which is handled the same
                    // way as a null id.
                    var authCred = arg.Item5.HasValue ?
                        session.Get<Credential>(arg.Item5) : null;

                    var encCred = arg.Item7.HasValue ?
                        session.Get<Credential>(arg.Item7) : null;

                    // Rows with an empty user name get no new credential, but their old Credential
                    // rows are still deleted below, so their passwords are not carried over.
                    if (arg.Item2.IsNotNullOrEmpty())
                    {
                        // The user name fills both DisplayName and Username, so rows that share a
                        // user name produce separate but identical-looking credentials.
                        var cred = new SnmpV3Credential()
                        {
                            DisplayName = arg.Item2,
                            Username = arg.Item2,
                            Context = arg.Item3,
                            AuthenticationMethod = arg.Item4,
                            AuthenticationPasswordPlain = authCred != null ?
                                authCred.PasswordPlain : null,
                            EncryptionMethod = arg.Item6,
                            EncryptionPasswordPlain = encCred != null ?
                                encCred.PasswordPlain : null,
                            LastChangedUtc = DateTime.UtcNow
                        };

                        // Load expects a row with this id to exist in the entity's table.
                        var snmpRequestSensor = session.Load<T0>(arg.Item1);
                        snmpRequestSensor.Credential = cred;
                        session.Update(snmpRequestSensor);
                    }

                    // Deletion comes only after the new credential has copied PasswordPlain out of
                    // these rows.
                    if (authCred != null)
                    {
                        session.Delete(authCred);
                    }

                    if (encCred != null)
                    {
                        session.Delete(encCred);
                    }
                }

                // Any dialect other than SQLite takes the SQL Server path.
                if (persistence.Configuration.Dialect is
                    SQLiteDialect)
                {
                    batch_remove_fk_sqlite(tableName,
                        snmpProtocolColName,
                        encryptionsMethodColName, session);
                }
                else
                {
                    batch_remove_fk_mssqlserver(tableName,
                        snmpProtocolColName,
                        encryptionsMethodColName, session);
                }

                // Nothing is committed until the data rewrite and the column removal both succeed;
                // if either throws, the transaction is disposed without commit.
                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// Applies the same statement template once per column, passing the table and the column name.
    /// It covers seven columns: six of those read by the migration query, plus one more name.
    /// </summary>
    private static void batch_remove_fk_sqlite(string tableName, 
        string snmpProtocolColName, 
        string encryptionLevelColName, ISession session)
    {
        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, StringLookup.anh(27048)))
            .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, StringLookup.anh(27041)))
           .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, StringLookup.anh(27101)))
           .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, snmpProtocolColName))
          .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, StringLookup.anh(27078)))
          .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127), 
                tableName, encryptionLevelColName))
            .ExecuteUpdate();

        session.CreateSQLQuery(string.Format(
                CultureInfo.InvariantCulture, StringLookup.anh(27127),
                tableName, StringLookup.anh(26909)))
            .ExecuteUpdate();
    }

    /// <summary>
    /// Foreign keys on the two credential-id columns are dropped first, because SQL Server refuses
    /// to drop a column that a constraint still depends on. The same seven columns as the SQLite
    /// path are then dropped if present.
    /// </summary>
    private static void batch_remove_fk_mssqlserver(string tableName,
        string snmpProtocolColName,
        string encryptionLevelColName, ISession session)
    {
        session.DropForeignKeysForColumn(tableName, 
            snmpProtocolColName);

        session.DropForeignKeysForColumn(tableName, 
            encryptionLevelColName);

        session.DropColumnIfExists(tableName, 
            snmpProtocolColName);

        session.DropColumnIfExists(tableName, 
            encryptionLevelColName);

        session.DropColumnIfExists(tableName, 
            StringLookup.anh(27101));

        session.DropColumnIfExists(tableName, 
            StringLookup.anh(27078));

        session.DropColumnIfExists(tableName, 
            StringLookup.anh(27048));

        session.DropColumnIfExists(tableName, 
            StringLookup.anh(27041));

        session.DropColumnIfExists(tableName, 
            StringLookup.anh(26909));
    }

    /// <summary>
    /// Rewrites one stored value per row returned by the first query, using a stateless session and
    /// named-parameter SQL, and commits all rows together.
    /// </summary>
    private void UpdateCredentialReferences()
    {
        // These are declared outside the loop, but username is reassigned for every row that
        // reaches the lookup, so an earlier row's value is never reused.
        IList<String> authCred = default(IList<string>);
        string username = default(string);

        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (var transaction = session.BeginTransaction(
                IsolationLevel.ReadCommitted))
            {
                IList<object[]> v3CredPerNode = 
                    session.CreateSQLQuery(StringLookup.anh(26895)).List<object[]>();

                // With no rows, nothing is rewritten and the method returns.
                if (v3CredPerNode.Count == 0)
                {
                    Log.InfoFormat(StringLookup.anh(27411));
                    return;
                }

                var datalist = v3CredPerNode.Select(e =>
                    Tuple.Create(
                        (long)e[0],
                        e[1] as string));

                // Checked once before the loop; the fallback lookup runs only when this table
                // exists.
                bool snmpV3CredTableExist = TableExists(StringLookup.anh(27490));

                foreach (var arg in datalist)
                {
                    string username2;
                    // Replace swaps every occurrence of the prefix, not only the leading one.
                    if (arg.Item2.StartsWith(StringLookup.anh(27286), 
                        StringComparison.Ordinal))
                    {
                        username2 = arg.Item2.Replace(StringLookup.anh(27286), 
                            StringLookup.anh(27274));
                    }
                    else
                    {
                        var query1 = session.CreateSQLQuery(StringLookup.anh(27279));
                        authCred = query1.SetString(StringLookup.anh(27356), 
                            arg.Item2).List<string>();

                        // FirstOrDefault takes the first match and yields null when there is none,
                        // which sends the row to the fallback query.
                        username = authCred.FirstOrDefault();

                        if (string.IsNullOrEmpty(username) && 
                            snmpV3CredTableExist)
                        {
                            var query2 = session.CreateSQLQuery(StringLookup.anh(27345));
                            var authCred2 = query2.SetString(StringLookup.anh(27356),
                                arg.Item2).List<string>();

                            username = authCred2.FirstOrDefault();
                        }

                        // Rows that neither query can resolve are logged with their value and id
                        // and left unchanged.
                        if (string.IsNullOrEmpty(username))
                        {
                            Log.InfoFormat(StringLookup.anh(27157), arg.Item2,
                                arg.Item1);
                            continue;
                        }

                        // Dots in the resolved name become underscores before the fixed text is
                        // added on both sides, so "a.b" becomes the prefix text + "a_b" + the
                        // suffix text.
                        username2 = StringLookup.anh(27274) + 
                            username.Replace('.', '_') + 
                            StringLookup.anh(27201);
                    }

                    // Writes the new value into the row whose id is arg.Item1.
                    var q2 = session.CreateSQLQuery(StringLookup.anh(27204));
                    q2.SetString(StringLookup.anh(27356), username2);
                    q2.SetInt64(StringLookup.anh(26030), arg.Item1);
                    q2.ExecuteUpdate();
                }
                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// Uses its own stateless session, so callers can run it before opening theirs; the transaction
    /// is disposed without being committed.
    /// </summary>
    private bool TableExists(string pTable)
    {
        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (ITransaction transaction = session.BeginTransaction(
                System.Data.IsolationLevel.ReadCommitted))
            {
                return session.ExistTable(pTable);
            }
        }
    }

    /// <summary>
    /// Returns when the first table is missing. Otherwise, inside one transaction, it runs one
    /// statement and then drops a second table before the first.
    /// </summary>
    private void DropLegacyCredentialTables()
    {
        string snmpV3CredTableName = StringLookup.anh(26074);

        if (TableExists(snmpV3CredTableName) == false)
        {
            Log.InfoFormat(StringLookup.anh(26097), snmpV3CredTableName);
            return;
        }

        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (ITransaction transaction = session.BeginTransaction(
                System.Data.IsolationLevel.ReadCommitted))
            {
                string snmpV3CredTableName2 = StringLookup.anh(26062);
                var q1 = session.CreateSQLQuery(StringLookup.anh(25891));
                q1.ExecuteUpdate();

                session.DropTableIfExists(snmpV3CredTableName2);
                session.DropTableIfExists(snmpV3CredTableName);

                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// Same sequence as DropLegacyCredentialTables, applied to a different pair of tables and a
    /// different statement.
    /// </summary>
    private void DropLegacySnmpV3CredentialTables()
    {
        string snmpV3CredTableName = StringLookup.anh(26605);

        if (TableExists(snmpV3CredTableName) == false)
        {
            Log.InfoFormat(StringLookup.anh(26097), snmpV3CredTableName);
            return;
        }

        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (ITransaction transaction = session.BeginTransaction(
                IsolationLevel.ReadCommitted))
            {
                string snmpV3CredTableName2 = StringLookup.anh(26389);
                var q1 = session.CreateSQLQuery(StringLookup.anh(26416));
                q1.ExecuteUpdate();

                session.DropTableIfExists(snmpV3CredTableName2);
                session.DropTableIfExists(snmpV3CredTableName);

                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// The first table is checked twice: once up front to log and return, then again inside the
    /// transaction together with a second table. Both must exist, or nothing changes.
    /// </summary>
    private void DropObsoleteTables()
    {
        if (TableExists(StringLookup.anh(25037)) == false)
        {
            Log.InfoFormat(StringLookup.anh(26097), StringLookup.anh(25037));
            return;
        }

        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (var transaction = session.BeginTransaction(
                IsolationLevel.ReadCommitted))
            {
                if (session.ExistTable(StringLookup.anh(25037)) == false || 
                    session.ExistTable(StringLookup.anh(25079)) == false)
                {
                    return;
                }

                // The column name is quoted by the configured dialect before being placed into the
                // template, so the same template fits both SQLite and SQL Server quoting.
                string updateQuery = string.Format(
                    CultureInfo.InvariantCulture, StringLookup.anh(24860), 
                    persistence.Configuration.Dialect.QuoteForColumnName(StringLookup.anh(25522)));

                // The update runs before either drop, within the same transaction.
                session.CreateSQLQuery(updateQuery).ExecuteUpdate();

                session.DropTableIfExists(StringLookup.anh(25079));

                session.DropTableIfExists(StringLookup.anh(25037));

                transaction.Commit();
            }
        }
    }
}
