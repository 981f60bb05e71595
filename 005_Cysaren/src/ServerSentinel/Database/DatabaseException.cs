/*
 * Exception for database failures that passes a message, a reason and a suggested solution to
 * ExtentedExceptionBase, optionally wrapping the exception that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Database
{
    [Serializable]
    public class DatabaseException : ExtentedExceptionBase
    {
        #region Ctors

        public DatabaseException(string pMessage, string pReason, string pSolution)
            : base(pMessage, pReason, pSolution)
        { }

        public DatabaseException(string pMessage, string pReason, string pSolution, Exception pInnerException)
            : base(pMessage, pReason, pSolution, pInnerException)
        {}


        /// <summary>
        /// Deserialization constructor for the [Serializable] type; it hands the serialization data
        /// straight to the base constructor.
        /// </summary>
        protected DatabaseException(SerializationInfo pInfo,
                                    StreamingContext pContext)
            : base(pInfo,
                   pContext)
        {
            // Do nothing
        }

        #endregion
    }
}
