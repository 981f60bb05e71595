using System;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Outcome of an attempt to reach the database again after the connection was lost.
    /// </summary>
    public class DBConnectionErrorData
    {
        #region Properties

        /// <summary>
        /// True while the database is still unreachable.
        /// </summary>
        public bool ErrorOccured { get; set; }

        /// <summary>
        /// Exception of the failed attempt, null when the attempt gave none.
        /// </summary>
        public Exception Exception { get; set; }

        #endregion
    }
}
