using System;
using Cysaren.ServerSentinel.Sensors.General;
using Cysaren.ServerSentinel.SNMP.MIB;
using NHibernate;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Copies the Network library's own tables into another database: the MIB repository (modules
    /// and their definitions), the OID references of the SNMP request sensors and the stored traps
    /// and trap filters. Sensors, actions and SNMPv3 credentials are copied by the core migrater.
    /// </summary>
    public class NetworkLibraryDatabaseMigrater : DatabaseMigraterBase
    {
        /// <summary>
        /// Must match the number of total progress reports after the initial one in Migrate.
        /// </summary>
        public override int StepCount { get; } = 5;

        #region IDatabaseMigrater Members

        public override void Migrate(IProgress<DetailedProgress> pTotalProgress, IProgress<DetailedProgress> pCurrentProgress)
        {
            base.Migrate(pTotalProgress, pCurrentProgress);
            pTotalProgress.Report(new DetailedProgress(0, StepCount) { Delta = 0 });
            Migrate<MibModule>(pCurrentProgress, "Migrating MIB modules...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(1, StepCount) { Delta = 1 });
            Migrate<MibDefinition>(pCurrentProgress, "Migrating MIB definitions...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(2, StepCount) { Delta = 1 });
            Migrate<SnmpSensor_OIDReference>(pCurrentProgress, "Migrating SNMP OID references...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(3, StepCount) { Delta = 1 });
            Migrate<SnmpSensor_Trap>(pCurrentProgress, "Migrating SNMP traps...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(4, StepCount) { Delta = 1 });
            Migrate<SnmpSensor_TrapFilter>(pCurrentProgress, "Migrating SNMP trap filters...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(5, StepCount) { Delta = 1 });
        }

        #endregion
    }
}
