using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Jam.Diagnostics.Logging;
using MySql.Data.MySqlClient;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    /// MySQL ends one of two transactions that wait for each other (deadlock) or waits too long
    /// for a lock; both are cured by running the transaction again. Other failures are thrown again.
    /// </summary>
    public static class MySqlMitigator
    {
        #region Static Fields and Constants

        /// <summary>Attempts of one operation before a deadlock is given up.</summary>
        private const int cMaxAttempts = 5;

        /// <summary>MySQL error numbers: lock wait timeout and deadlock.</summary>
        private const int cLockWaitTimeout = 1205;
        private const int cDeadlock = 1213;

        private static readonly ILog sLog = LogManager.GetLogger(typeof(MySqlMitigator));

        #endregion

        #region Methods

        /// <summary>
        /// Returns when the failed attempt should be repeated (after a short wait that grows with
        /// the attempt); otherwise throws <paramref name="pException"/> again.
        /// </summary>
        /// <param name="pException">The database exception of the failed attempt.</param>
        /// <param name="pAttempt">The number of the failed attempt, starting at 1.</param>
        public static void CopeWithDeadlocks(Exception pException, int pAttempt)
        {
            var lMySqlException = pException as MySqlException;

            if (lMySqlException != null && (lMySqlException.Number == cDeadlock || lMySqlException.Number == cLockWaitTimeout) && pAttempt < cMaxAttempts)
            {
                sLog.InfoFormat("MySQL deadlock in attempt {0}, retrying: {1}", pAttempt, pException.Message);
                Thread.Sleep(TimeSpan.FromMilliseconds(100 * pAttempt));
                return;
            }

            ExceptionDispatchInfo.Capture(pException).Throw();
        }

        #endregion
    }
}
