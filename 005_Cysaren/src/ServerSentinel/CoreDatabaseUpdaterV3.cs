/*
 * Applies one-off upgrade steps for a given version. PerformUpdates picks the steps by exact
 * version match, and each step opens its own NHibernate session from the shared
 * PersistenceProvider. The settings steps read legacy rows with raw SQL from GlobalSetting and
 * EmailNotification, copy them into the static Settings object and then save it. The schema steps
 * run ALTER/CREATE statements inside a ReadCommitted transaction and commit only after every
 * statement has run. The 3.1 path migrates settings first, then checks the stored actions for
 * signal-light instances.
 */
namespace Cysaren.ServerSentinel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using Actions;
    using Configuration;
    using Jam.Diagnostics.Logging;
    using ExtensionMethods;
    using LumiSoft.Net;
    using NHibernate;
    using NHibernate.Dialect;
    using NHibernate.Linq;
    using Persistence;
    using Jam.Text;

    public class CoreDatabaseUpdaterV3 : IDatabaseUpdater
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CoreDatabaseUpdaterV3));

        /// <summary>
        /// Supplies both the session factory used by every step and the configured dialect that
        /// chooses the SQL branch in UpdateToV3Point0.
        /// </summary>
        private readonly PersistenceProvider persistenceProvider;
        public CoreDatabaseUpdaterV3(PersistenceProvider pPersistenceProvider)
        {
            this.persistenceProvider = pPersistenceProvider;
        }

        /// <summary>
        /// The branches compare with Version equality, which includes the build and revision
        /// fields. new Version(3, 1, 0) matches none of the three keys, because its build is 0
        /// rather than the -1 of new Version(3, 1), so nothing runs. Since the keys all differ, a
        /// single call runs at most one branch.
        /// </summary>
        public void PerformUpdates(Version pVersion)
        {
            if (pVersion == new Version(3, 1))
            {
                log.Info("Updating to version 3.1.");
                this.UpdateToV3Point1();
                // Runs after UpdateToV3Point1 has already called Settings.Save, and saves only the
                // Service.General section itself.
                this.UpdateActionResultStatesToCodedString();
            }

            if (pVersion == new Version(3, 2))
            {
                log.Info("Installing signal light.");
                this.UpdateToV3Point0();
            }

            if (pVersion == new Version(3, 2, 3))
            {
                log.Info("Updating signal light.");
                this.UpdateToV2Point0();
            }
        }

        private void UpdateToV3Point1()
        {
            log.Info("Migrating ServerSentinel settings to v3 format.");
            using (var tempSession = this.persistenceProvider.SessionFactory.OpenStatelessSession())
            {
                // Both migrations only assign to Settings in memory, and the single Save
                // afterwards persists them, so an exception in either one skips this Save.
                MigrateStringSettingsProperties(tempSession);
                MigrateFromDatabase(tempSession);
                Settings.Save();
            }
        }

        private static void MigrateStringSettingsProperties(IStatelessSession pSession)
        {
            // Reads every GlobalSetting row as raw scalars rather than through a mapped entity.
            var oldProperties = pSession.CreateSQLQuery("SELECT Id, Name, Value FROM GlobalSetting").AddScalar("Id", NHibernateUtil.Int32).AddScalar("Name", NHibernateUtil.String).AddScalar("Value", NHibernateUtil.String).List<object[]>();

            // Projects each row to an anonymous type, whose Name and Value GetPropertyValue then
            // reads dynamically.
            var properties = oldProperties.Select(i => new { Id = (int)i[0], Name = i[1] as string, Value = i[2] as string }).ToList();
            // Each setting falls back to its default when no row matches or the conversion fails.
            // bool.Parse on a NULL Value throws ArgumentNullException, which is an
            // ArgumentException, so a NULL also yields the default.
            Settings.Gui.General.ShowBalloonTips = GetPropertyValue(properties, "CommonShowBalloonTips", str => bool.Parse(str), false);
            Settings.Database.PurgeOlderThanXDays = GetPropertyValue(properties, "LogMaxRetentionDays", str => int.Parse(str), 30);
            Settings.Gui.View.ShowActionLog = GetPropertyValue(properties, "ShowActionLog", str => bool.Parse(str), true);
            // The enum casts accept any integer, so a stored 7 becomes (FormattingMode)7 even if
            // no member has that value.
            Settings.Gui.ValueFormatting.ChartViewNumberFormattingMode = GetPropertyValue(properties, "ChartViewNumberFormat", str => (FormattingMode)int.Parse(str, CultureInfo.InvariantCulture), FormattingMode.Automatic);
            Settings.Gui.ValueFormatting.GeneralNumberFormattingMode = GetPropertyValue(properties, "GeneralNumberFormat", str => (FormattingMode)int.Parse(str, CultureInfo.InvariantCulture), FormattingMode.Automatic);
            Settings.Gui.ValueFormatting.TargetByteUnit = GetPropertyValue(properties, "TargetByteUnit", str => (ByteUnit)int.Parse(str, CultureInfo.InvariantCulture), ByteUnit.MegaByte);
            Settings.Gui.ValueFormatting.TargetTimeUnit = GetPropertyValue(properties, "TargetTimeUnit", str => (TimeUnit)int.Parse(str, CultureInfo.InvariantCulture), TimeUnit.Milliseconds);
            Settings.Gui.ValueFormatting.FormattingThreshold = GetPropertyValue(properties, "DefaultNumberFormatThreshold", str => int.Parse(str), 10000);
            Settings.Gui.ValueFormatting.NumberOfDecimals = GetPropertyValue(properties, "DefaultNumberOfDecimals", str => int.Parse(str), 2);
            // The service section copies the GUI values assigned just above, so these lines must
            // stay after them. ShowBalloonTips, PurgeOlderThanXDays, ShowActionLog and
            // ChartViewNumberFormattingMode get no service counterpart here.
            Settings.Service.ValueFormatting.TargetTimeUnit = Settings.Gui.ValueFormatting.TargetTimeUnit;
            Settings.Service.ValueFormatting.TargetByteUnit = Settings.Gui.ValueFormatting.TargetByteUnit;
            Settings.Service.ValueFormatting.GeneralNumberFormattingMode = Settings.Gui.ValueFormatting.GeneralNumberFormattingMode;
            Settings.Service.ValueFormatting.FormattingThreshold = Settings.Gui.ValueFormatting.FormattingThreshold;
            Settings.Service.ValueFormatting.NumberOfDecimals = Settings.Gui.ValueFormatting.NumberOfDecimals;
        }

        /// <summary>
        /// Takes the first row whose Name ends with pPropertyName, ignoring case, so a stored name
        /// such as 'Gui.ShowActionLog' matches 'ShowActionLog'. With several matches, the earliest
        /// in query order wins.
        /// </summary>
        private static T GetPropertyValue<T>(IEnumerable<dynamic> pProperties, string pPropertyName, Func<string, T> pConversionFunction, T pDefaultValue)
        {
            dynamic prop = pProperties.FirstOrDefault(i => i.Name.EndsWith(pPropertyName, StringComparison.OrdinalIgnoreCase));
            if (prop == null)
            {
                return pDefaultValue;
            }

            // Only FormatException and ArgumentException are turned into the default. An
            // OverflowException from int.Parse, for example for '99999999999', propagates out of
            // PerformUpdates.
            try
            {
                return pConversionFunction(prop.Value);
            }
            catch (FormatException)
            {
                log.ErrorFormat("Exception on converting database value '{0}'. Using default value {1}.", prop.Value, pDefaultValue);
                return pDefaultValue;
            }
            catch (ArgumentException)
            {
                log.ErrorFormat("Exception on converting database value '{0}'. Using default value {1}.", prop.Value, pDefaultValue);
                return pDefaultValue;
            }
        }

        /// <summary>
        /// Loads every persisted Action through a stateful session. It turns
        /// SignalLightNotification off when any loaded object's runtime type is named exactly
        /// ActionSignalLight; otherwise the setting keeps its value. The Save runs in both cases,
        /// after the session is closed.
        /// </summary>
        private void UpdateActionResultStatesToCodedString()
        {
            using (var tempSession = this.persistenceProvider.SessionFactory.OpenSession())
            {
                var several = tempSession.Query<Actions.Action>().ToList();
                if (several.Any(i => i.GetType().Name.Equals("ActionSignalLight")))
                {
                    Settings.Service.General.SignalLightNotification = false;
                }
            }

            Settings.Service.General.Save();
        }

        private static void MigrateFromDatabase(IStatelessSession pSession)
        {
            // Values are unboxed with direct casts, so a NULL SmtpPort, SmtpRequireSsl or
            // SmtpRequireTls in the first row makes the projection throw.
            var xs = pSession.CreateSQLQuery("SELECT EmailFrom, SmtpServer, SmtpPort, EmailRecipients, SmtpUserName, SmtpPassword, NotificationBodyTemplate, NotificationSubjectTemplate, SmtpRequireSsl, SmtpRequireTls FROM EmailNotification").AddScalar("EmailFrom", NHibernateUtil.String).AddScalar("SmtpServer", NHibernateUtil.String).AddScalar("SmtpPort", NHibernateUtil.Int32).AddScalar("EmailRecipients", NHibernateUtil.String).AddScalar("SmtpUserName", NHibernateUtil.String).AddScalar("SmtpPassword", NHibernateUtil.String).AddScalar("NotificationBodyTemplate", NHibernateUtil.String).AddScalar("NotificationSubjectTemplate", NHibernateUtil.String).AddScalar("SmtpRequireSsl", NHibernateUtil.Boolean).AddScalar("SmtpRequireTls", NHibernateUtil.Boolean).List<object[]>();
            // An EmailNotification table without rows leaves the template settings as they are.
            // When there are several rows, only the first returned row is used.
            var one = xs.Select(i => new
            {
                EmailFrom = i[0] as string,
                SmtpServer = i[1] as string,
                SmtpPort = (int)i[2],
                EmailRecipients = i[3] as string,
                SmtpUserName = i[4] as string,
                SmtpPassword = i[5] as string,
                NotificationBodyTemplate = i[6] as string,
                NotificationSubjectTemplate = i[7] as string,
                SmtpRequireSsl = (bool)i[8],
                SmtpRequireTls = (bool)i[9]
            }).FirstOrDefault();
            if (one == null)
            {
                return;
            }
            Settings.Template.NotificationSubjectTemplate = one.NotificationSubjectTemplate;
            Settings.Template.NotificationBodyTemplate = one.NotificationBodyTemplate;
            Settings.Template.EmailRecipients = one.EmailRecipients;
            Settings.Template.EmailFrom = one.EmailFrom;
            Settings.Template.SmtpServer = one.SmtpServer;
            Settings.Template.SmtpPort = one.SmtpPort;
            // SSL takes precedence: a row with both flags true becomes SslMode.SSL, and the TLS
            // flag applies only when SSL is false.
            if (one.SmtpRequireSsl)
            {
                Settings.Template.SmtpEncryptionMode = SslMode.SSL;
            }
            else if (one.SmtpRequireTls)
            {
                Settings.Template.SmtpEncryptionMode = SslMode.TLS;
            }
            else
            {
                Settings.Template.SmtpEncryptionMode = SslMode.None;
            }
        }

        /// <summary>
        /// Adds ExceptionVariableReference to Comparison, with 0 for the existing rows. SQLite and
        /// MySQL add the column in place as nullable. SQL Server instead rebuilds the table so the
        /// column can be NOT NULL, copying every row with 0. The 'is' checks also match subclasses
        /// of these dialect types.
        /// </summary>
        private void UpdateToV3Point0()
        {
            log.Info("Migrating ServerSentinel settings to v3 format.");
            using (var tempSession = this.persistenceProvider.SessionFactory.OpenStatelessSession())
            {
                using (var transaction = tempSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    // On these engines the column is added in place, and the update sets it to 0
                    // on the existing Comparison rows.
                    if (this.persistenceProvider.Configuration.Dialect is SQLiteDialect || this.persistenceProvider.Configuration.Dialect is MySQLDialect)
                    {
                        tempSession.CreateSQLQuery("alter table Comparison add ExceptionVariableReference int null;").ExecuteUpdate();
                        tempSession.CreateSQLQuery("update Comparison set ExceptionVariableReference = 0;").ExecuteUpdate();
                    }
                    else
                    {
                        if (this.persistenceProvider.Configuration.Dialect is MsSql2005Dialect)
                        {
                            // Renaming first keeps the old rows available as the source for the
                            // insert below. The new table lists its columns in the same order as
                            // that select, so the positional insert lines up.
                            tempSession.CreateSQLQuery("exec sp_rename 'Comparison', '_old_ComparisonCopy';").ExecuteUpdate();
                            tempSession.CreateSQLQuery(@"
create table Comparison 
(
    Id INT not null, 
    CompareOperation INT not null, 
    ComparisonText NVARCHAR(255) not null, 
    LogicalOperation INT not null, 
    ConcreteVariableReference INT null, 
    MetaVariableReference INT null, 
    ExceptionVariableReference INT not null, 
    constraint PK_Comparison primary key (Id)
);"
                            ).ExecuteUpdate();
                            tempSession.CreateSQLQuery(@"
insert into Comparison select Id, CompareOperation, ComparisonText, LogicalOperation, ConcreteVariableReference, MetaVariableReference, 0 ExceptionVariableReference from _old_ComparisonCopy; 

drop table _old_ComparisonCopy;"
                            ).ExecuteUpdate();
                        }
                        else
                        {
                            // No statement has been sent on this path, and throwing skips Commit,
                            // so the exception reaches the caller of PerformUpdates with nothing
                            // applied by this step.
                            throw new NotSupportedException("The auto-update functionality doesn't support the dialect {0}.".FormatString(this.persistenceProvider.Configuration.Dialect.GetType().Name));
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Sends the whole script as one query, with no dialect check. It adds Category set to 0,
        /// renames ValueString2 to ValueString, and fills NULLs in ValueString from ValueString1.
        /// It then drops ValueString1, adds the unique constraint on (Category, ValueString) and
        /// drops it again. Adding the constraint fails if two rows share a Category and
        /// ValueString; because every Category is 0 at that point, this means any duplicate
        /// ValueString.
        /// </summary>
        private void UpdateToV2Point0()
        {
            log.Info("Migrating ServerSentinel settings to v3 format.");
            using (var tempSession = this.persistenceProvider.SessionFactory.OpenStatelessSession())
            {
                using (var transaction = tempSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    tempSession.CreateSQLQuery(@"
alter table ScriptEnvironmentSetting add Category int;
update ScriptEnvironmentSetting set Category=0;

alter table ScriptEnvironmentSetting rename ValueString2 to ValueString;

update ScriptEnvironmentSetting set ValueString = ValueString1 where ValueString is null;

alter table ScriptEnvironmentSetting drop column ValueString1;

alter table ScriptEnvironmentSetting
add constraint ScriptEnvironment_CategoryValueStringKey unique (Category, ValueString);

alter table ScriptEnvironmentSetting
drop constraint ScriptEnvironment_CategoryValueStringKey;
"
                    ).ExecuteUpdate();
                    // Commit is reached only when the whole script has run without an exception.
                    transaction.Commit();
                }
            }
        }
    }
}
