/*
 * Brings an existing database, its stored data and some settings files up to the 4.0, 4.1, 4.2 and
 * 4.2.2 layouts. PerformUpdates compares the given version with each of these exactly and runs
 * that version's steps in a fixed order. Most steps open their own session and transaction from
 * the shared persistence provider and commit on their own, so an exception stops the remaining
 * steps while earlier commits stay applied. A step either runs SQL text looked up through
 * Strings.Get, sometimes formatted with table or column names from the NHibernate mapping, or
 * loads entities, changes them and lets the commit write them back. The protected and internal
 * helpers rebuild tables, merge or drop credentials, and turn old condition relations into
 * criterion trees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils.Enums;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Exceptions;
using NHibernate.Linq;
using NHibernate.Type;
using Jam.Collections;

namespace Cysaren.ServerSentinel
{
   public partial class CoreDatabaseUpdaterV4 : IDatabaseUpdater
   {
      #region Static Fields and Constants

      private static readonly ILog Log = LogManager.GetLogger(typeof (CoreDatabaseUpdaterV4));

      #endregion

      #region Constructors

      /// <summary>
      ///    Initializes a new instance of the <see cref="CoreDatabaseUpdaterV4" /> class.
      /// </summary>
      /// <param name="pPersistenceProvider">
      ///    <para>The persistence handler.</para>
      /// </param>
      public CoreDatabaseUpdaterV4(PersistenceProvider pPersistenceProvider)
      {
         this.mPersistenceProvider = pPersistenceProvider;
      }

      #endregion

      #region Implemented Interfaces

      #region IDatabaseUpdater

      /// <summary>
      ///    Performs the updates.
      /// </summary>
      /// <param name="pVersion">
      ///    <para>The database version.</para>
      /// </param>
      public virtual void PerformUpdates(Version pVersion)
      {
         // Each block runs only when pVersion equals that version exactly under Version equality.
         // Version(4, 0) and Version(4, 0, 0) are not equal because the first has no build part,
         // so a three-part 4.0.0 matches none of the blocks. A version that matches no block does
         // nothing.
         if (pVersion == new Version(4, 0))
         {
            Log.Info(Strings.Get(26748));
            // Indices are dropped before any of the following steps change tables or rows.
            Update400DropIndices();
            Update400ConvertReminderRepetitions();
            Update400ConvertActionParentToProperty();
            Update400ConvertExecutionTaskParentToProperty();
            Update400ConvertSensorLogParentToProperty();
            Update400UpdateCredentialHashFunction();
            Update400CreateRootGroup();
            Update400DropEncryptedCredentials();
            Update400ConvertHttpCredentialDataToHttpCredential();
            Update400ConvertRavenDbDownloadSizeSensorOptionsToMinValueSizeSensorOptions();
            Update400ConvertRavenDbDownloadSizeSensorMinSizeUnitToSizeSensorMinSizeUnit();
            Update400RenameActionNotificationMessageTemplateProperty();
            // Credential clean-up runs in this order. Unreferenced credentials are deleted, SMTP
            // ones are deduplicated and converted, and display names are filled from usernames.
            // Credentials without a username are then detached from IHasCredential and
            // ISecondCredential holders and deleted. Only after that are equal credentials merged,
            // so blank ones never take part in the merge.
            Update400DeleteUnusedCredentials();
            Update400DeduplicateSmtpCredentials();
            Update400ConvertTemplateSmtpCredentialModel();
            Update400SetCredentialDisplayNames();
            this.DeleteEmptyCredentials<Net.Credential>();
            Update400UpdateCredential();
            this.DeduplicateCredentials<Net.Credential>();
            Update400ConvertCascadeParentToProperty();
            // Runs after the credential merge. Its lookup ends in SingleOrDefault, which throws if
            // more than one stored credential has the same username and encrypted password.
            Update400ConvertSettingsToDefaultFile();
            // GUIDs are assigned last, so every credential and action that survives the deletions
            // and merges above gets one.
            Update400UpdateGuid<Net.CredentialBase>();
            Update400UpdateGuid<Actions.Action>();
         }

         if (pVersion == new Version(4, 1))
         {
            Log.Info(Strings.Get(26642));
            Update410UpdateBooleanFlag();
            Update410DropDeviceDataParentOriginTypeColumn();
         }

         if (pVersion == new Version(4, 2))
         {
            Log.Info(Strings.Get(26672));
            Update420DropOutdatedHostLibrariesTable();
            Update420DeleteImportResults();
            Update420DropOutdatedTables();
            Update420ConvertDeviceParentToProperty();
            Update420ConvertParentReferenceToProperty();
            Update420DropSensorDataParentOriginTypeColumn();
            Update420ConvertOpcUaSecurityModeToOpcUaUserTokenType();
            Update420UpdateSensorLogPropertyNames();
            Update420MigrateOutdatedTable();
            Update420UpdateSensorDownloadDataRange();
            // Status information is built from the sensor data tables after the step above has
            // dropped their parent origin type column.
            Update420CreateSensorStatusInformation();
            // Runs after the FTP size sensor property rename above, so the conditions built from
            // those relations already carry the new property name.
            Update420ConvertConditionRelationsToConditions();
            Update420ConvertJsonSelectorExpressionOperatorWithSpaces();
         }

         if (pVersion == new Version(4, 2, 2))
         {
            Log.Info(Strings.Get(26598));
            Update422ConvertDurationsToMilliseconds();
         }
      }

      #endregion

      #endregion

      #region Properties

      #region Instance Variables

      /// <summary>
      /// Supplies every step with its session factory, its NHibernate mapping configuration and its
      /// SQL dialect.
      /// </summary>
      private readonly PersistenceProvider mPersistenceProvider;

      #endregion

      #endregion

      #region Methods

      #region Protected

      /// <summary>
      /// Rebuilds a mapped table in place. The table is renamed to a temporary name, created again
      /// from the current mapping, and filled by copying every mapped column from the temporary
      /// table, which is then dropped. The copy lists the column names of the current mapping, so
      /// each of them must also exist in the old table or the copy statement fails. A
      /// GenericADOException is logged with the table name and rethrown. Whether the finished
      /// statements are undone then depends on the caller's transaction.
      /// </summary>
      protected void RecreateTable(ISession pSession, string pTableName)
      {
         string createTableSql, copyDataSql, dropTableSql;
         var table = this.mPersistenceProvider.Configuration.GetTable(pTableName);
         // The temporary name is the table name plus a fixed suffix, and the rename needs that
         // name to be free in the database.
         var tempTableName = table.Name + Strings.Get(26538);
         try
         {
            var renameTableSql = string.Format(CultureInfo.InvariantCulture, Strings.Get(26540), table.Name, tempTableName);
            pSession.CreateSQLQuery(renameTableSql)
                    .ExecuteUpdate();

            // The create script comes from the mapping, so the new table has the current layout
            // rather than the old one.
            createTableSql = this.mPersistenceProvider.Configuration.GenerateTableCreationScript(table);
            pSession.CreateSQLQuery(createTableSql)
                    .ExecuteUpdate();

            // The mapped column names are joined with a separator into one list. The copy
            // statement uses this list for both the target and the source columns.
            var columns = table.ColumnIterator.Select(pColumn => pColumn.Name).ToString(Strings.Get(31332), null);
            copyDataSql = string.Format(CultureInfo.InvariantCulture, Strings.Get(26463), table.Name, columns, tempTableName);
            pSession.CreateSQLQuery(copyDataSql)
                    .ExecuteUpdate();

            dropTableSql = string.Format(CultureInfo.InvariantCulture, Strings.Get(26446), tempTableName);
            pSession.CreateSQLQuery(dropTableSql)
                    .ExecuteUpdate();
         }
         catch (GenericADOException e)
         {
            Log.Error(string.Format(CultureInfo.InvariantCulture, Strings.Get(26486), table.Name), e);
            throw;
         }
      }

      /// <summary>
      /// Merges credentials of type TCredential that compare equal. All credentials are loaded, and
      /// Distinct keeps the first of each group of equal ones according to Equals and GetHashCode.
      /// Every other member of that group is mapped by Id to this survivor. Example: A (Id 1), B
      /// (Id 2) and C (Id 3) are all equal; Distinct yields A, so the map holds 2→A and 3→A.
      /// Holders reached through IHasCredential&lt;TCredential&gt; that point at a mapped Id are
      /// repointed to the survivor, and the old credential is deleted, all in one transaction.
      /// </summary>
      protected void DeduplicateCredentials<TCredential>() where TCredential : Net.CredentialBase
      {
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var allCredentials = session.Query<TCredential>()
                                           .ToList();
               var newIds = allCredentials.Distinct()
                                          .ToList();
               var oldIdsAndNewIds = new Dictionary<long, TCredential>();

               foreach (var unique in newIds)
               {
                  // Leaving out the survivor's own Id keeps it from being mapped to itself.
                  var other = allCredentials.Where(pContainer => pContainer.Equals(unique) && pContainer.Id != unique.Id);

                  foreach (var o in other)
                  {
                     oldIdsAndNewIds.Add(o.Id, unique);
                  }
               }

               // Only holders that currently reference a credential are loaded; null references
               // are filtered in the query.
               var allCredentialesContainers = session.Query<IHasCredential<TCredential>>()
                                                      .Where(pContainer => pContainer.Credential != null)
                                                      .ToList();

               foreach (var credentialesContainer in allCredentialesContainers)
               {
                  if (!oldIdsAndNewIds.ContainsKey(credentialesContainer.Credential.Id))
                     continue;

                  // The holder is repointed and updated before the old credential is deleted, so
                  // no holder still references the removed row when the session flushes.
                  var tmp = credentialesContainer.Credential;
                  credentialesContainer.Credential = oldIdsAndNewIds[credentialesContainer.Credential.Id];
                  session.Update(credentialesContainer);

                  session.Delete(tmp);
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Detaches and deletes each credential whose Username is null or empty, as found through
      /// IHasCredential&lt;TCredential&gt; holders. Holders with a filled-in username are left
      /// untouched. The reference is set to default(TCredential), which is null under the class
      /// constraint, and the holder is updated before the credential is deleted. Credentials that
      /// no such holder references are not examined here.
      /// </summary>
      protected void DeleteEmptyCredentials<TCredential>() where TCredential : Net.CredentialBase
      {
         Log.Info(Strings.Get(25483));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var allCredentialesContainers = session.Query<IHasCredential<TCredential>>()
                                                      .Where(pContainer => pContainer.Credential != null)
                                                      .ToList();

               foreach (var credentialesContainer in allCredentialesContainers)
               {
                  if (credentialesContainer.Credential.Username.IsNotNullOrEmpty())
                     continue;

                  var credential = credentialesContainer.Credential;
                  credentialesContainer.Credential = default(TCredential);
                  session.Update(credentialesContainer);

                  session.Delete(credential);
               }

               transaction.Commit();
            }
         }
      }

      #endregion

      #region Internal

      /// <summary>
      /// Builds the criterion tree for one condition, with the named property on the left and, for
      /// most operators, a constant holding pValue on the right. The six comparisons become
      /// BinaryCriterion with the matching operator. CONTAINS, MATCHES_REGEX, YOUNGER and OLDER
      /// become FunctionCriterion with Contains, Like, IsYounger and IsOlder, and NOT_CONTAINS
      /// wraps Contains in a Not. Any other operator value throws ArgumentOutOfRangeException.
      /// </summary>
      internal static Criterion GetCriterion(string pPropertyName, ConditionOperator pOperator, object pValue)
      {
         var property = new PropertyOperand(pPropertyName);
         var constant = new ConstantOperand(pValue);

         switch (pOperator)
         {
            case ConditionOperator.EQUAL:
               return new BinaryCriterion(property, BinaryOperator.Equality, constant);
            case ConditionOperator.GREATER:
               return new BinaryCriterion(property, BinaryOperator.GreaterThan, constant);
            case ConditionOperator.GREATER_EQUAL:
               return new BinaryCriterion(property, BinaryOperator.GreaterThanOrEqual, constant);
            case ConditionOperator.LESSER:
               return new BinaryCriterion(property, BinaryOperator.LessThan, constant);
            case ConditionOperator.LESSER_EQUAL:
               return new BinaryCriterion(property, BinaryOperator.LessThanOrEqual, constant);
            case ConditionOperator.NOT_EQUAL:
               return new BinaryCriterion(property, BinaryOperator.Inequality, constant);
            case ConditionOperator.CONTAINS:
               return new FunctionCriterion(property, Function.Contains, constant);
            case ConditionOperator.NOT_CONTAINS:
               return new UnaryCriterion(UnaryOperator.Not, new FunctionCriterion(property, Function.Contains, constant));
            case ConditionOperator.MATCHES_REGEX:
               return new FunctionCriterion(property, Function.Like, constant);
            case ConditionOperator.CHANGED:
               // CHANGED and NOT_CHANGED compare the property with the variable named by
               // Condition.LastValueVariable, so pValue does not reach the criterion for these two
               // operators.
               return new BinaryCriterion(property, BinaryOperator.Inequality, new VariableOperand(Condition.LastValueVariable));
            case ConditionOperator.NOT_CHANGED:
               return new BinaryCriterion(property, BinaryOperator.Equality, new VariableOperand(Condition.LastValueVariable));
            case ConditionOperator.YOUNGER:
               return new FunctionCriterion(property, Function.IsYounger, constant);
            case ConditionOperator.OLDER:
               return new FunctionCriterion(property, Function.IsOlder, constant);
            default:
               throw new ArgumentOutOfRangeException(Strings.Get(2893), pOperator.ToString());
         }
      }

      /// <summary>
      /// Converts the text value of an old condition relation into the typed value its criterion
      /// needs. The comparison operators try a long, then a double, and otherwise keep the string.
      /// YOUNGER and OLDER read the text as a tick count and return milliseconds. Every other
      /// operator returns the text unchanged. Example: EQUAL with "42" returns 42L, and EQUAL with
      /// "abc" returns "abc".
      /// </summary>
      internal static object GetRightValue(ConditionOperator pOperator, string pValue)
      {
         TimeSpan timespan;
         long parsed;
         double parsedDouble;

         switch (pOperator)
         {
            case ConditionOperator.EQUAL:
            case ConditionOperator.GREATER:
            case ConditionOperator.GREATER_EQUAL:
            case ConditionOperator.LESSER:
            case ConditionOperator.LESSER_EQUAL:
            case ConditionOperator.NOT_EQUAL:
            {
               // The current-culture result is accepted only when formatting it back in the
               // current culture reproduces the input exactly; otherwise an invariant-culture
               // parse is tried. Example: "042" parses to 42, which formats as "42" and not "042",
               // so the invariant parse is used and also returns 42. Text that fails both parses
               // falls through to the double attempt.
               if (Int64.TryParse(pValue, out parsed))
               {
                  var integerString = parsed.ToString(NumberFormatInfo.CurrentInfo);

                  if (pValue.Equals(integerString, StringComparison.Ordinal))
                     return parsed;

                  long returnInt;
                  if (Int64.TryParse(pValue, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out returnInt))
                     return returnInt;
               }

               // Doubles follow the same round-trip rule. Example: "1e3" parses to 1000, which
               // does not format back as "1e3", so the invariant parse is tried; it allows
               // surrounding spaces, a sign, a decimal point, thousands separators and an
               // exponent, and also returns 1000.
               if (Double.TryParse(pValue, out parsedDouble))
               {
                  var doubleString = parsedDouble.ToString(NumberFormatInfo.CurrentInfo);
                  if (pValue.Equals(doubleString, StringComparison.Ordinal))
                     return parsedDouble;

                  double returnDouble;
                  if (Double.TryParse(pValue, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo, out returnDouble))
                     return returnDouble;
               }

               return pValue;
            }
            case ConditionOperator.YOUNGER:
            case ConditionOperator.OLDER:
            {
               // The number is taken as ticks of 100 ns. Example: 600000000 ticks is 60 s and is
               // returned as 60000. Above 365 days, the whole days are subtracted first: 400 days
               // and 2 hours leaves 2 hours, which is returned as 7200000.
               if (Int64.TryParse(pValue, out parsed))
               {
                  timespan = new TimeSpan(parsed);
                  if (timespan.TotalDays > 365.0)
                  {
                     timespan = timespan.Subtract(TimeSpan.FromDays(timespan.Days));
                     return (long) Math.Round(timespan.TotalMilliseconds);
                  }
                  else
                  {
                     return (long) Math.Round(timespan.TotalMilliseconds);
                  }
               }

               // Text that is not a whole number is passed on unchanged.
               return pValue;
            }
            default:
            {
               return pValue;
            }
         }
      }

      #endregion

      #region Private

      /// <summary>
      /// Finds the mapped table for a CLR type by its full name.
      /// Update420ConvertDeviceParentToProperty filters out the null results.
      /// </summary>
      private NHibernate.Mapping.Table GetTableForType(Type pType)
      {
         return this.mPersistenceProvider.Configuration.GetTableForEntity(pType.FullName);
      }

      #region 4.0

      /// <summary>
      /// Gives each stored TItem whose Guid is null a new random Guid, while items that already
      /// have a Guid keep it. The query is enumerated while the session is open, each item is
      /// passed to Update, and the commit writes the new values.
      /// </summary>
      private void Update400UpdateGuid<TItem>() where TItem : class, IGuid
      {
         Log.InfoFormat(Strings.Get(5600), typeof (TItem).Name);
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var hashedItems = session.Query<TItem>()
                                        .Where(pItem => pItem.Guid == null);

               foreach (var hashedItem in hashedItems)
               {
                  hashedItem.Guid = Guid.NewGuid();
                  session.Update(hashedItem);
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Runs one stored statement in a stateless session with a named boolean parameter bound to
      /// true. No entities are loaded, so no change tracking is involved.
      /// </summary>
      private void Update400ConvertReminderRepetitions()
      {
         Log.Info(Strings.Get(26405));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(26358))
                      .SetBoolean(Strings.Get(19376), true)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// The timestamp parameter is bound once to the current UTC time, so every row the statement
      /// writes gets the same value.
      /// </summary>
      private void Update400ConvertCascadeParentToProperty()
      {
         Log.Info(Strings.Get(26199));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(26157))
                      .SetParameter(Strings.Get(26100), DateTime.UtcNow)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Runs one stored statement with a named parameter bound to 1. The execution task, sensor
      /// log, device and parent reference conversions bind the same parameter name to the same
      /// value.
      /// </summary>
      private void Update400ConvertActionParentToProperty()
      {
         Log.Info(Strings.Get(25984));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(25925))
                      .SetParameter(Strings.Get(25886), 1)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// The statement text is a format template. Its placeholder receives a table name that the
      /// dialect has quoted for the engine in use. Update420ConvertDeviceParentToProperty reuses
      /// the same template once per device table.
      /// </summary>
      private void Update400ConvertExecutionTaskParentToProperty()
      {
         Log.Info(Strings.Get(25878));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(string.Format(CultureInfo.InvariantCulture, Strings.Get(25823), this.mPersistenceProvider.Configuration.Dialect.QuoteForTableName(Strings.Get(17250))))
                      .SetParameter(Strings.Get(25886), 1)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Same pattern as the action conversion, with its own stored statement.
      /// </summary>
      private void Update400ConvertSensorLogParentToProperty()
      {
         Log.Info(Strings.Get(25735));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(25667))
                      .SetParameter(Strings.Get(25886), 1)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Creates the root sensor group and places every top-level group and every parentless sensor
      /// under it. If a group with SensorGroup.RootGuid already exists, the method returns before
      /// any change, so a second run creates no second root. The groups and sensors are loaded
      /// before the root is saved, so the new root is not in its own list of children. The parent
      /// assignments are written by the session's change tracking at commit.
      /// </summary>
      private void Update400CreateRootGroup()
      {
         Log.Info(Strings.Get(25603));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               // SingleOrDefault throws if more than one group carries the root Guid.
               var root = session.Query<SensorGroup>()
                                 .SingleOrDefault(pGroup => pGroup.Guid.Equals(SensorGroup.RootGuid));

               //prevent multiple migration
               if (root != null)
               {
                  Log.Info(Strings.Get(25622));
                  return;
               }

               var remainingGroups = session.Query<SensorGroup>()
                                            .Where(pGroup => pGroup.ParentGroup == null)
                                            .ToList();
               var sensors = session.Query<Sensor>()
                                    .Where(pSensor => pSensor.ParentGroup == null)
                                    .ToList();

               // Saving the new root first gives it an identifier that the children's parent
               // references can point to.
               root = SensorGroup.WatchGroupFactory();
               session.Save(root);

               remainingGroups.ForEach(pGroup => pGroup.ParentGroup = root);
               sensors.ForEach(pSensor => pSensor.ParentGroup = root);

               transaction.Commit();
               Log.Info(Strings.Get(25651));
            }
         }
      }

      /// <summary>
      /// Reads index names from the database catalog with a query that depends on the dialect, then
      /// drops each one in the same transaction. MsSql2005Dialect also matches the dialects derived
      /// from it. SQL Server and MySQL rows give two strings each, while SQLite gives one name and
      /// the second item is set to string.Empty. A dialect matching none of the three keeps the
      /// initial list as it is.
      /// </summary>
      private void Update400DropIndices()
      {
         Log.Info(Strings.Get(6111));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var indices = new List<Tuple<string, string>>
                                {
                                   Tuple.Create(string.Empty, string.Empty)
                                };

               if (this.mPersistenceProvider.Configuration.Dialect is MsSql2005Dialect)
               {
                  indices = session.CreateSQLQuery(Strings.Get(6113))
                                   .AddScalar(Strings.Get(5993), NHibernateUtil.String)
                                   .AddScalar(Strings.Get(5991), NHibernateUtil.String)
                                   .List<object[]>()
                                   .Select(pObjects => Tuple.Create((string) pObjects[0], (string) pObjects[1]))
                                   .ToList();
               }
               else if (this.mPersistenceProvider.Configuration.Dialect is MySQLDialect)
               {
                  indices = session.CreateSQLQuery(Strings.Get(6013))
                                   .AddScalar(Strings.Get(5771), NHibernateUtil.String)
                                   .AddScalar(Strings.Get(5760), NHibernateUtil.String)
                                   .List<object[]>()
                                   .Select(pObjects => Tuple.Create((string) pObjects[0], (string) pObjects[1]))
                                   .ToList();
               }
               else if (this.mPersistenceProvider.Configuration.Dialect is SQLiteDialect)
               {
                  indices = session.CreateSQLQuery(Strings.Get(5789))
                                   .AddScalar(Strings.Get(17318), NHibernateUtil.String)
                                   .List<string>()
                                   .Select(s => Tuple.Create(s, string.Empty))
                                   .ToList();
               }

               foreach (var index in indices)
               {
                  session.DropIndexIfExixts(index.Item1, index.Item2);
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Deletes each Net.Credential whose Id no IHasCredential or ISecondCredential holder
      /// references. Each delete runs in its own stateless session and transaction. A
      /// GenericADOException for one credential is therefore logged at debug level with its Id, the
      /// loop moves on, and deletions already committed stay.
      /// </summary>
      private void Update400DeleteUnusedCredentials()
      {
         Tuple<IList<Net.Credential>, ISet<long>> result;
         IList<Net.Credential> credentialList;
         ISet<long> usedIdsList;

         Log.Info(Strings.Get(5743));

         result = this.Update400CollectBasicAuthenticationCredentials();
         credentialList = result.Item1;
         usedIdsList = result.Item2;

         foreach (Net.Credential credential in credentialList)
         {
            if (usedIdsList.Contains(credential.Id))
               continue;

            try
            {
               using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
               {
                  using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                  {
                     session.Delete(credential);
                     transaction.Commit();
                  }
               }
            }
            catch (GenericADOException e)
            {
               Log.Debug(string.Format(CultureInfo.InvariantCulture, Strings.Get(5640), credential.Id), e.ExtractedDbException());
            }
         }
      }

      /// <summary>
      /// Reads all credentials plus the set of credential Ids that holders use. The two Id queries
      /// are lazy and run when AddRange enumerates them, which happens while the session is still
      /// open. The HashSet keeps one entry for an Id referenced by several holders. The transaction
      /// is only read from and is never committed.
      /// </summary>
      private Tuple<IList<Net.Credential>, ISet<long>> Update400CollectBasicAuthenticationCredentials()
      {
         IList<Net.Credential> credentialList;
         ISet<long> usedIdsList = new HashSet<long>();
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               credentialList = session.Query<Net.Credential>()
                                       .ToList();

               var containerCredentialIdList = session.Query<IHasCredential>()
                                                      .Where(pContainer => pContainer.Credential != null)
                                                      .Select(pContainer => pContainer.Credential.Id);
               var secondCredentialIdList = session.Query<ISecondCredential>()
                                                   .Where(pContainer => pContainer.Credential != null)
                                                   .Select(pContainer => pContainer.Credential.Id);

               usedIdsList.AddRange(containerCredentialIdList);
               usedIdsList.AddRange(secondCredentialIdList);
            }
         }

         return Tuple.Create(credentialList, usedIdsList);
      }

      /// <summary>
      /// Fills DisplayName from Username for each credential that has none and stamps
      /// LastChangedUtc at the same time. The session tracks the loaded entities, so the commit
      /// writes the changes without an explicit Update call. A null Username leaves DisplayName
      /// null.
      /// </summary>
      private void Update400SetCredentialDisplayNames()
      {
         Log.Info(Strings.Get(5670));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var credentials = session.Query<Net.Credential>()
                                        .Where(pCredential => pCredential.DisplayName == null);

               foreach (var credential in credentials)
               {
                  credential.LastChangedUtc = DateTime.UtcNow;
                  credential.DisplayName = credential.Username;
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Same clean-up as DeleteEmptyCredentials, but for holders reached through
      /// ISecondCredential. A credential with a null or empty username is detached, the holder is
      /// updated, and then the credential is deleted.
      /// </summary>
      private void Update400UpdateCredential()
      {
         Log.Info(Strings.Get(25483));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var allCredentialesContainers = session.Query<ISecondCredential>()
                                                      .Where(pContainer => pContainer.Credential != null)
                                                      .ToList();

               foreach (var credentialesContainer in allCredentialesContainers)
               {
                  if (credentialesContainer.Credential.Username.IsNotNullOrEmpty())
                     continue;

                  var tmp = credentialesContainer.Credential;
                  credentialesContainer.Credential = null;
                  session.Update(credentialesContainer);

                  session.Delete(tmp);
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Runs a fixed sequence of stored statements, in the listed order, inside one stateless
      /// session and transaction. If any statement throws, the exception leaves the using blocks
      /// before Commit. Disposing the uncommitted NHibernate transaction then rolls back as much as
      /// the engine treats transactionally.
      /// </summary>
      private void Update400DropEncryptedCredentials()
      {
         Log.Info(Strings.Get(25495));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(25439))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(8156))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(8083))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7126))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7080))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7888))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7827))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7250))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7184))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24927))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24857))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7765))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7702))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6759))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6701))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25244))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25175))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24795))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24733))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6882))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6821))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24668))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24606))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25105))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25042))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25372))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(25309))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6631))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6564))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7020))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6957))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6524))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(6456))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(8029))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7953))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7508))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7470))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7636))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7571))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7380))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(7319))
                      .ExecuteUpdate();
               session.CreateSQLQuery(Strings.Get(24988))
                      .ExecuteUpdate();

               transaction.Commit();
            }
         }
      }

      private void Update400UpdateCredentialHashFunction()
      {
         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               Log.Info(Strings.Get(5518));

               // EnumStringType writes the SHA256 member as its name text rather than its number.
               // A second string parameter is bound to a stored text value.
               session.CreateSQLQuery(Strings.Get(5455))
                      .SetParameter(Strings.Get(5419), HashFunction.SHA256, new EnumStringType<HashFunction>())
                      .SetString(Strings.Get(5435), Strings.Get(5323))
                      .ExecuteUpdate();

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Moves SMTP login data out of an XML settings file into the template settings. The file is
      /// loaded with XmlResolver set to null, so no external resources are fetched while parsing,
      /// and Load throws if the file is absent. When both the username and password nodes hold
      /// text, the credential with that username and encrypted password is looked up. Its Id
      /// becomes the template's SMTP credential; 0 is stored when either node is empty or no
      /// credential matches. Both nodes are removed and the file is saved whether or not a match
      /// was found.
      /// </summary>
      private void Update400ConvertSettingsToDefaultFile()
      {
         long credentialIdForSmtp = 0;
         var path = Path.Combine(ApplicationSettings.CommonApplicationDataConfigurationPath, Strings.Get(4826));

         var defaultsXmlDocument = new XmlDocument();
         defaultsXmlDocument.XmlResolver = null;
         defaultsXmlDocument.Load(path);

         var navigator = defaultsXmlDocument.CreateNavigator();
         var usernameNode = navigator.SelectSingleNode(Strings.Get(4842));
         var passwordNode = navigator.SelectSingleNode(Strings.Get(4922));

         string username = usernameNode?.Value;
         string password = passwordNode?.Value;
         if (username.IsNotNullOrEmpty() && password.IsNotNullOrEmpty())
         {
            using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
            {
               using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
               {
                  // The filter runs once in the database and again in memory after ToList. In
                  // memory, string Equals is ordinal and case-sensitive whatever the column's
                  // collation. SingleOrDefault then throws if more than one credential remains.
                  credentialIdForSmtp = session.Query<Net.Credential>()
                                               .Where(pCredential => pCredential.Username.Equals(username) && pCredential.PasswordEncrypted.Equals(password))
                                               .ToList()
                                               .Where(pCredential => pCredential.Username.Equals(username) && pCredential.PasswordEncrypted.Equals(password))
                                               .Select(pCredential => pCredential.Id)
                                               .SingleOrDefault();
               }
            }
         }

         usernameNode?.DeleteSelf();
         passwordNode?.DeleteSelf();

         defaultsXmlDocument.Save(path);

         // Reset comes before the Id is set and the template saved, so the saved template holds
         // default values apart from the SMTP credential.
         Configuration.Settings.Template.Reset();
         Configuration.Settings.Template.SmtpCredentialId = credentialIdForSmtp;
         Configuration.Settings.Template.Save();
      }

      /// <summary>
      /// Replaces one fixed text with another inside the message template of every
      /// ActionNotification. The session writes the tracked entities at commit.
      /// </summary>
      private void Update400RenameActionNotificationMessageTemplateProperty()
      {
         Log.Info(Strings.Get(4280));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var hasNewNotifications = session.Query<ActionNotification>();

               foreach (var hasNewNotification in hasNewNotifications)
               {
                  hasNewNotification.MessageTemplate = hasNewNotification.MessageTemplate.Replace(Strings.Get(4196), Strings.Get(4106));
               }

               transaction.Commit();
            }
         }
      }

      #endregion

      #region 4.1

      /// <summary>
      /// Runs one stored statement in a normal session with a named boolean parameter bound to
      /// true.
      /// </summary>
      private void Update410UpdateBooleanFlag()
      {
         Log.Info(Strings.Get(4102));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(4054))
                      .SetParameter(Strings.Get(19376), true)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      #endregion

      #region 4.2

      /// <summary>
      /// Finds the tables of all concrete device types, taken from the loaded library assemblies
      /// and from the assembly holding Sensor. It runs the execution-task template once per table,
      /// with the same parameter bound to 1. Types without a mapped table are skipped, and all
      /// tables are converted in one transaction. Unlike the 4.0 execution-task step, the table
      /// name goes into the template as the mapping holds it, without dialect quoting.
      /// </summary>
      private void Update420ConvertDeviceParentToProperty()
      {
         Log.Info(Strings.Get(3428));

         // Assembly.GetTypes throws ReflectionTypeLoadException when an assembly contains types
         // that cannot be loaded, and that exception stops this step.
         var deviceTables = LibraryManager.Instance.LibraryAssemblies
                                          .Concat(new[]
                                                  {
                                                     typeof (Sensor).Assembly
                                                  })
                                          .SelectMany(pAssembly => pAssembly.GetTypes())
                                          .Where(pType => pType.ImplementsInterface<IDevice>())
                                          .Where(pType => !pType.IsAbstract)
                                          .Select(pType => this.GetTableForType(pType))
                                          .Where(pTable => pTable != null)
                                          .ToList();

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               foreach (var table in deviceTables)
               {
                  var sql = string.Format(CultureInfo.InvariantCulture, Strings.Get(25823), table.Name);
                  session.CreateSQLQuery(sql)
                         .SetParameter(Strings.Get(25886), 1)
                         .ExecuteUpdate();
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Single stored statement with the same named parameter bound to 1 as the other parent
      /// conversions.
      /// </summary>
      private void Update420ConvertParentReferenceToProperty()
      {
         Log.Info(Strings.Get(3362));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(3297))
                      .SetParameter(Strings.Get(25886), 1)
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Drops two tables by name, each only if it exists; both drops commit together.
      /// </summary>
      private void Update420DeleteImportResults()
      {
         Log.InfoFormat(Strings.Get(3236));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.DropTableIfExists(Strings.Get(3192));
               session.DropTableIfExists(Strings.Get(3086));
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Drops two further tables if they exist, in one transaction.
      /// </summary>
      private void Update420DropOutdatedTables()
      {
         Log.InfoFormat(Strings.Get(3095));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.DropTableIfExists(Strings.Get(3027));
               session.DropTableIfExists(Strings.Get(3040));
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Drops one table if it exists. This is the first of the 4.2 steps.
      /// </summary>
      private void Update420DropOutdatedHostLibrariesTable()
      {
         Log.InfoFormat(Strings.Get(3058));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.DropTableIfExists(Strings.Get(17237));
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Replaces each ConditionRelation in the rule lists of active sensors with an equivalent
      /// Condition. The relation's text value is typed by GetRightValue and turned into a criterion
      /// by GetCriterion. Active state, actions, consecutive match settings, description, exclusion
      /// times and name are copied across. Rules of other kinds stay where they are, and all
      /// sensors change in one transaction.
      /// </summary>
      private void Update420ConvertConditionRelationsToConditions()
      {
         Log.InfoFormat(Strings.Get(2960));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               // Sensor state is filtered in the database. The attribute check needs each loaded
               // CLR type, so it runs in memory after ToList and leaves out types marked with
               // SensorEditorAttribute, directly or through inheritance.
               var sensors = session.Query<Sensor>()
                                    .Where(pSensor => pSensor.State != SensorState.Deactivated)
                                    .ToList()
                                    .Where(pSensor => !pSensor.GetType()
                                                              .IsAttributeDefined<SensorEditorAttribute>(true))
                                    .ToList();

               // With no sensors the method returns without committing; nothing has changed at
               // that point.
               if (sensors.IsEmpty())
                  return;

               foreach (var sensor in sensors)
               {
                  // The index loop lets a rule be replaced at its own position, and the index also
                  // numbers the fallback name.
                  for (var index = 0; index < sensor.Rules.Count; index++)
                  {
                     var conditionRelation = sensor.Rules[index] as ConditionRelation;
                     if (conditionRelation == null)
                        continue;

                     var newValue = GetRightValue(conditionRelation.Operator, conditionRelation.Value);

                     var condition = new Condition
                                     {
                                        Active = conditionRelation.Active,
                                        AssociatedActions = conditionRelation.AssociatedActions,
                                        ConsecutiveMatches = conditionRelation.ConsecutiveMatches,
                                        Criterion = GetCriterion(conditionRelation.PropertyName, conditionRelation.Operator, newValue),
                                        Description = conditionRelation.Description,
                                        ExclusionTimes = conditionRelation.ExclusionTimes,
                                        MatchedConsecutively = conditionRelation.MatchedConsecutively,
                                        Name = conditionRelation.Name,
                                     };

                     // Naming fallback for a relation without a name: a prefix plus the relation's
                     // readable description for the sensor's data type. If that description is
                     // empty or throws, the name is the condition type's display name, a separator
                     // and the 1-based rule position. Example: the rule at index 2 gets the
                     // display name followed by the separator and 3.
                     if (condition.Name.IsNullOrEmpty())
                     {
                        try
                        {
                           condition.Name = Strings.Get(28513) + conditionRelation.GetHumanReadableDescription(Strings.Get(19373), sensor.SensorData.GetType());
                           if (condition.Name.IsNullOrEmpty())
                           {
                              condition.Name = condition.GetType()
                                                        .GetDisplayName() + Strings.Get(22380) + (index + 1);
                           }
                        }
                        catch
                        {
                           condition.Name = condition.GetType()
                                                     .GetDisplayName() + Strings.Get(22380) + (index + 1);
                        }
                     }

                     // The new condition takes the relation's place at the same position in the
                     // rule list.
                     sensor.Rules[index] = condition;
                  }
               }

               transaction.Commit();
            }
         }
      }

      private void Update420ConvertOpcUaSecurityModeToOpcUaUserTokenType()
      {
         Log.InfoFormat(Strings.Get(2907));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               // Two named string parameters are bound to stored text values before the single
               // statement runs in a stateless session.
               session.CreateSQLQuery(Strings.Get(2832))
                      .SetString(Strings.Get(2699), Strings.Get(2715))
                      .SetString(Strings.Get(2710), Strings.Get(2726))
                      .ExecuteUpdate();
               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Four stored statements set download ranges, each stored as its enum name text. One sets
      /// Everything, one sets Nothing, and two set Partial with the same parameter name. The rows
      /// each statement selects are decided by its stored text, and all four commit together.
      /// </summary>
      private void Update420UpdateSensorDownloadDataRange()
      {
         Log.InfoFormat(Strings.Get(2632));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               session.CreateSQLQuery(Strings.Get(2681))
                      .SetParameter(Strings.Get(2615), DownloadRange.Everything, new EnumStringType<DownloadRange>())
                      .ExecuteUpdate();

               session.CreateSQLQuery(Strings.Get(2508))
                      .SetParameter(Strings.Get(2437), DownloadRange.Nothing, new EnumStringType<DownloadRange>())
                      .ExecuteUpdate();

               session.CreateSQLQuery(Strings.Get(2402))
                      .SetParameter(Strings.Get(2410), DownloadRange.Partial, new EnumStringType<DownloadRange>())
                      .ExecuteUpdate();

               session.CreateSQLQuery(Strings.Get(2461))
                      .SetParameter(Strings.Get(2410), DownloadRange.Partial, new EnumStringType<DownloadRange>())
                      .ExecuteUpdate();

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Starts by checking whether there is anything to migrate. On SQLite a count query must
      /// return a non-zero value; elsewhere a named table must exist. Otherwise the method returns
      /// before logging or changing anything. The second pass walks every SensorData type from the
      /// library assemblies and from the assembly holding SensorData, fills data through an update
      /// statement, and then removes the old column from each table. A final statement on SQLite,
      /// or a table drop elsewhere, ends the migration.
      /// </summary>
      private void Update420DropSensorDataParentOriginTypeColumn()
      {
         var isSqLite = this.mPersistenceProvider.Configuration.Dialect is SQLiteDialect;

         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               if (isSqLite)
               {
                  var count = session.CreateSQLQuery(Strings.Get(2363))
                                     .UniqueResult<long>();
                  if (count == 0)
                     return;
               }
               else if (!session.ExistTable(Strings.Get(2282)))
               {
                  return;
               }
            }
         }

         Log.Info(Strings.Get(2294));

         var sensorDataTypes = LibraryManager.Instance.LibraryAssemblies
                                             .SelectMany(pAssembly => pAssembly.GetTypes())
                                             .Concat(typeof (SensorData).Assembly.GetTypes())
                                             .Where(pType => typeof (SensorData).IsAssignableFrom(pType))
                                             .ToList();

         // The update text differs between SQLite and the other engines. Both are templates that
         // receive the table name through FormatStringInv.
         var updateColumnSql = isSqLite ? Strings.Get(2227) : Strings.Get(1987);
         var sqLiteTableSql = Strings.Get(1880);

         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               foreach (var sensorDataType in sensorDataTypes)
               {
                  // Every listed type is assignable to SensorData, including SensorData itself.
                  // Types whose mapped table is abstract are skipped.
                  var table = this.mPersistenceProvider.Configuration.GetClassMapping(sensorDataType).Table;
                  if (table.IsAbstract)
                     continue;

                  // Tables without the column are skipped, so a table shared by several types is
                  // converted only once: after its column is removed, later types mapped to it are
                  // passed over.
                  if (!session.ExistColumns(table.Name, new[]
                                                        {
                                                           Strings.Get(2726)
                                                        }))
                     continue;

                  session.CreateSQLQuery(updateColumnSql.FormatStringInv(table.Name))
                         .ExecuteUpdate();

                  if (isSqLite)
                  {
                     session.CreateSQLQuery(sqLiteTableSql.FormatStringInv(table.Name))
                            .ExecuteUpdate();
                  }
                  else
                  {
                     // Foreign keys and indices on the column are dropped first, because most
                     // engines refuse to drop a column that a constraint or index still uses.
                     session.DropForeignKeysForColumn(table.Name, Strings.Get(2726));
                     session.DropIndicesForColumn(table.Name, Strings.Get(2726));
                     session.DropColumnIfExists(table.Name, Strings.Get(2726));
                  }
               }

               if (isSqLite)
               {
                  session.CreateSQLQuery(Strings.Get(1908))
                         .ExecuteUpdate();
               }
               else
               {
                  session.DropTableIfExists(Strings.Get(2282));
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Builds a SensorStatusInformation for each sensor that has none, from that sensor's stored
      /// data rows. Counts per status and the latest check times are written through
      /// PropertyInfo.SetValue. The session writes the new objects at commit.
      /// </summary>
      private void Update420CreateSensorStatusInformation()
      {
         Log.Info(Strings.Get(1836));
         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var sensors = session.Query<Sensor>()
                                    .Where(pSensor => pSensor.StatusInformation == null)
                                    .ToList();

               // With no such sensors the method returns before committing; nothing has changed
               // yet.
               if (sensors.IsEmpty())
                  return;

               foreach (var sensor in sensors)
               {
                  // One grouped query per sensor: the sensor's data rows are grouped by
                  // StatusFlag, giving each status with its row count and its latest CheckTime.
                  var parentQuery = session.QueryDataFor(sensor)
                                           .SelectList(pList => pList.SelectGroup(pData => pData.StatusFlag)
                                                                     .SelectCount(pData => pData.StatusFlag)
                                                                     .SelectMax(pData => pData.CheckTime));

                  var result = parentQuery.Where(pData => pData.DataOrigin.Id == sensor.Id)
                                          .List<object[]>();
                  // Grouping makes each status appear once, so ToDictionary meets no duplicate
                  // key. Example: rows (OK, 10, 12:00) and (ERROR, 2, 12:05) give LastStatus
                  // ERROR, LastCheckTime 12:05, LastErrorCheckTime 12:05, LastWarningCheckTime
                  // null, and counts of 10 OK, 0 warning and 2 error.
                  var lastStatus = result.ToDictionary(pObjects => (SensorStatus) pObjects[0], pObjects => (DateTime?) pObjects[2]);
                  var statusTypes = result.ToDictionary(pObjects => (SensorStatus) pObjects[0], pObjects => (int) pObjects[1]);

                  var statusInformation = new SensorStatusInformation();
                  // LastStatus is the status whose latest check time is newest. With no data rows,
                  // LastStatus and LastCheckTime stay null; a status with no rows gets a null time
                  // and a count of 0.
                  statusInformation.GetPropertyInfo(pInformation => pInformation.LastStatus)
                                   .SetValue(statusInformation, lastStatus.Any() ? (SensorStatus?) lastStatus.OrderByDescending(pDateTime => pDateTime.Value)
                                                                                                           .First().Key : null);
                  statusInformation.GetPropertyInfo(pInformation => pInformation.LastCheckTime)
                                   .SetValue(statusInformation, lastStatus.Any() ? lastStatus.OrderByDescending(pDateTime => pDateTime.Value)
                                                                                             .FirstOrDefault().Value : null);
                  statusInformation.GetPropertyInfo(pInformation => pInformation.LastErrorCheckTime)
                                   .SetValue(statusInformation, lastStatus.GetOrDefault(SensorStatus.ERROR, null));
                  statusInformation.GetPropertyInfo(pInformation => pInformation.LastWarningCheckTime)
                                   .SetValue(statusInformation, lastStatus.GetOrDefault(SensorStatus.WARNING, null));
                  statusInformation.GetPropertyInfo(pInformation => pInformation.StatusCountOk)
                                   .SetValue(statusInformation, statusTypes.GetOrDefault(SensorStatus.OK, 0));
                  statusInformation.GetPropertyInfo(pInformation => pInformation.StatusCountWarning)
                                   .SetValue(statusInformation, statusTypes.GetOrDefault(SensorStatus.WARNING, 0));
                  statusInformation.GetPropertyInfo(pInformation => pInformation.StatusCountError)
                                   .SetValue(statusInformation, statusTypes.GetOrDefault(SensorStatus.ERROR, 0));

                  sensor.StatusInformation = statusInformation;
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// Renames one property name in the condition relations of active FTP size sensors. Other
      /// relations and deactivated sensors are left alone, and the tracked relations are written at
      /// commit.
      /// </summary>
      private void Update420UpdateSensorLogPropertyNames()
      {
         Log.Info(Strings.Get(1771));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var ftpSizeSensors = session.Query<FTPSizeSensor>()
                                           .Where(pSensor => pSensor.State != SensorState.Deactivated)
                                           .ToList();

               // With no such sensors the method returns before committing, leaving nothing
               // changed.
               if (ftpSizeSensors.IsEmpty())
                  return;

               foreach (var ftpSizeSensor in ftpSizeSensors)
               {
                  foreach (var conditionRelation in ftpSizeSensor.Rules.OfType<ConditionRelation>()
                                                                 .Where(pConditionRelation => pConditionRelation.PropertyName == Strings.Get(28238)))
                  {
                     conditionRelation.PropertyName = Strings.Get(28518);
                  }
               }

               transaction.Commit();
            }
         }
      }

      /// <summary>
      /// If the outdated table does not exist, the method logs its name and returns. Otherwise it
      /// runs a stored statement whose template receives a dialect-quoted column name, then drops
      /// two tables. The statement and both drops commit together.
      /// </summary>
      private void Update420MigrateOutdatedTable()
      {
         using (var session = this.mPersistenceProvider.SessionFactory.OpenStatelessSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               if (!session.ExistTable(Strings.Get(1698)))
               {
                  Log.InfoFormat(Strings.Get(1611), Strings.Get(1698));
                  return;
               }

               var sql = string.Format(CultureInfo.InvariantCulture, Strings.Get(1579), this.mPersistenceProvider.Configuration.Dialect.QuoteForColumnName(Strings.Get(28495)));
               session.CreateSQLQuery(sql)
                      .ExecuteUpdate();
               session.DropTableIfExists(Strings.Get(1121));
               session.DropTableIfExists(Strings.Get(1698));
               transaction.Commit();
            }
         }
      }

      #endregion

      #region 4.2.2

      /// <summary>
      /// Rewrites the duration constants of IsYounger and IsOlder criteria, taking the stored
      /// number as ticks. The criterion type is a CLR type test, so it runs in memory after the
      /// conditions with a criterion have been loaded. The session writes the replaced criteria at
      /// commit.
      /// </summary>
      private void Update422ConvertDurationsToMilliseconds()
      {
         Log.Info(Strings.Get(939));

         using (var session = this.mPersistenceProvider.SessionFactory.OpenSession())
         {
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
               var conditions = session.Query<Condition>()
                                       .Where(pCondition => pCondition.Criterion != null)
                                       .ToList()
                                       .Where(pCondition =>
                                              {
                                                 var criterion = pCondition.Criterion as FunctionCriterion;
                                                 return criterion != null && (criterion.Function == Function.IsYounger || criterion.Function == Function.IsOlder);
                                              })
                                       .ToList();

               // With no matching conditions the method returns before committing.
               if (conditions.IsEmpty())
                  return;

               foreach (var condition in conditions)
               {
                  FunctionCriterion functionCriterion;
                  if ((functionCriterion = condition.Criterion as FunctionCriterion) != null)
                  {
                     ConstantOperand functionCriterionConstantOperand;
                     if ((functionCriterionConstantOperand = functionCriterion.Parameter as ConstantOperand) != null)
                     {
                        // Convert.ToInt64 with the invariant culture accepts the constant whether
                        // it is held as a number or as numeric text.
                        var ticks = Convert.ToInt64(functionCriterionConstantOperand.Value, CultureInfo.InvariantCulture);
                        var duration = TimeSpan.FromTicks(ticks);

                        // The rewrite depends on HasFraction applied to TotalSeconds. When it
                        // returns false, a new criterion with the same property and function takes
                        // the duration in whole milliseconds. Example: 300000000 ticks is 30 s and
                        // becomes 30000.
                        if (!duration.TotalSeconds.HasFraction())
                        {
                           condition.Criterion = new FunctionCriterion(functionCriterion.Property, functionCriterion.Function, new ConstantOperand((long) duration.TotalMilliseconds));
                        }
                     }
                  }
               }

               transaction.Commit();
            }
         }
      }

      #endregion

      #endregion

      #endregion
   }
}
