using System;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Model;
using Jam.Diagnostics.Logging;
using Jam.Forms;
using NHibernate;
using NHibernate.Exceptions;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Handles the database errors of the service: tells an entity that can never be saved from a lost
    /// connection, and tries the connection again.
    /// </summary>
    public static class ExceptionHandler
    {
        #region Fields

        private static readonly ILog cLog = LogManager.GetLogger(typeof(ExceptionHandler));

        #endregion

        #region Methods

        /// <summary>
        /// Tries to reach the database again. With <paramref name="pShowErrorMessage"/> a failure is also
        /// shown to the user.
        /// </summary>
        public static DBConnectionErrorData HandleDatabaseConnectionError(bool pShowErrorMessage)
        {
            var lErrorData = new DBConnectionErrorData();
            try
            {
                lErrorData.ErrorOccured = !WatchConfig.Instance.CheckConnection();
            }
            catch (Exception e)
            {
                lErrorData.ErrorOccured = true;
                lErrorData.Exception = e;
            }

            if (!lErrorData.ErrorOccured)
            {
                cLog.Info("Database connection re-established.");
                return lErrorData;
            }

            cLog.Warn("Database still unreachable.", lErrorData.Exception);
            if (pShowErrorMessage)
                ErrorMessageBox.Show(lErrorData.Exception != null ? lErrorData.Exception.Message : "Database connection failed.");
            return lErrorData;
        }

        /// <summary>
        /// Classifies an error of saving <paramref name="pEntity"/>. An entity that breaks a constraint
        /// (e.g. its sensor was deleted meanwhile) can never be saved: it is logged and Completed says to skip
        /// it. Any other error is Undefined and marks the connection as lost, so the service checks it again.
        /// </summary>
        public static State HandleSpecialDBExceptions(ADOException pException, object pEntity)
        {
            if (pException is ConstraintViolationException)
            {
                cLog.Warn(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Skipping '{0}': it breaks a database constraint.", pEntity), pException);
                return State.Completed;
            }

            WatchConfig.DatabaseConnectionLostObject.ConnectionLost = true;
            return State.Undefined;
        }

        #endregion
    }
}
