using System;
using System.Data.SqlClient;
using System.Runtime.ExceptionServices;
using System.Threading;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Database;
using MySql.Data.MySqlClient;

namespace Cysaren.ServerSentinel.Diagnostics
{
    /// <summary>
    /// Decides what happens after a database operation failed: a transient failure (deadlock,
    /// timeout, paused server; see <see cref="SqlErrorCode"/>) is retried by returning, a database
    /// that cannot be reached and a violated foreign key end in a <see cref="DatabaseException"/>,
    /// anything else is thrown again.
    /// </summary>
    public static class DatabaseRetryHandler
    {
        #region Static Fields and Constants

        /// <summary>Attempts of one operation before a transient failure is given up.</summary>
        private const int cMaxAttempts = 3;

        /// <summary>The MySQL error number of a deadlock.</summary>
        private const int cMySqlDeadlock = 1213;

        private static readonly ILog sLog = LogManager.GetLogger(typeof(DatabaseRetryHandler));

        #endregion

        #region Methods

        /// <summary>
        /// Returns when the failed attempt should be repeated (after a short wait that grows with
        /// the attempt); otherwise throws.
        /// </summary>
        /// <param name="pException">The database exception of the failed attempt.</param>
        /// <param name="pAttempt">The number of the failed attempt, starting at 1.</param>
        public static void HandleFailedAttempt(Exception pException, int pAttempt)
        {
            if (pException == null)
                throw new ArgumentNullException("pException");

            int? lErrorCode = GetErrorCode(pException);

            if (lErrorCode.HasValue)
            {
                int lCode = lErrorCode.Value;

                if (IsTransient(pException, lCode))
                {
                    if (pAttempt < cMaxAttempts)
                    {
                        sLog.InfoFormat("Transient database error {0} in attempt {1}, retrying: {2}", lCode, pAttempt, pException.Message);
                        Thread.Sleep(TimeSpan.FromMilliseconds(250 * pAttempt));
                        return;
                    }
                }
                else if (lCode == SqlErrorCode.UnableToConnectToHost || lCode == SqlErrorCode.UnableToConnectToHost2 ||
                         lCode == SqlErrorCode.LoginFailed || lCode == SqlErrorCode.AccessDenied)
                {
                    throw new DatabaseException(pException.Message, "The database cannot be reached or refuses the login.",
                        "Check that the database server is running and that the database settings are correct.", pException);
                }
                else if (lCode == SqlErrorCode.ForeignKeyConstraint)
                {
                    throw new DatabaseException(pException.Message, "The object is still referenced by other objects.",
                        "Remove the references to the object first.", pException);
                }
            }

            sLog.Error("Database operation failed.", pException);
            ExceptionDispatchInfo.Capture(pException).Throw();
        }

        private static int? GetErrorCode(Exception pException)
        {
            var lSqlException = pException as SqlException;

            if (lSqlException != null)
                return lSqlException.Number;

            var lMySqlException = pException as MySqlException;

            if (lMySqlException != null)
                return lMySqlException.Number;

            return null;
        }

        private static bool IsTransient(Exception pException, int pCode)
        {
            // MySQL reports a deadlock under its own number.
            if (pException is MySqlException)
                return pCode == cMySqlDeadlock;

            return pCode == SqlErrorCode.TransactionDeadlock || pCode == SqlErrorCode.Timeout || pCode == SqlErrorCode.ServerPaused;
        }

        #endregion
    }
}
