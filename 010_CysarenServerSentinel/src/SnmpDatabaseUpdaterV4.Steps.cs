using System.Data;
using Cysaren.ServerSentinel.Persistence;
using NHibernate;

/// <summary>
/// The two steps of the SNMP schema update that the first part of this class calls and does not
/// hold.
/// </summary>
internal partial class SnmpDatabaseUpdaterV4
{
    /// <summary>
    /// Tells whether the table still has the credential columns of the old SNMPv3 settings, that
    /// is whether its credentials are still to be migrated.
    /// </summary>
    /// <param name="pTableName">The table of the sensor or action.</param>
    /// <param name="pSnmpProtocolColumnName">The column of the old authentication credential.</param>
    /// <param name="pEncryptionsMethodColumnName">The column of the old encryption credential.</param>
    /// <returns><c>true</c> when the table and both columns exist.</returns>
    private bool HasCredentialColumnsToMigrate(string pTableName, string pSnmpProtocolColumnName, string pEncryptionsMethodColumnName)
    {
        if (!TableExists(pTableName))
        {
            return false;
        }

        using (var session = persistence.SessionFactory.OpenStatelessSession())
        {
            using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Only reads; the transaction is not committed.
                return session.ExistColumns(pTableName, pSnmpProtocolColumnName, pEncryptionsMethodColumnName);
            }
        }
    }

    /// <summary>
    /// The last step of the update to 4.2. What it changed is not told by its caller, name or log
    /// text (hidden), so it changes nothing: the obsolete tables are dropped by DropObsoleteTables.
    /// </summary>
    private void ek()
    {
    }
}
