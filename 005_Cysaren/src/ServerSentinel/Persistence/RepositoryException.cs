/*
 * Exception type for persistence failures, offering the usual message and inner-exception
 * constructors plus a serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Persistence
{
    [Serializable]
    public class RepositoryException : Exception
    {
        #region Constructors

        public RepositoryException() { }
        public RepositoryException(string pMessage)
            : base(pMessage) { }
        /// <summary>
        /// Keeps the underlying failure available as InnerException.
        /// </summary>
        public RepositoryException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException) { }
        /// <summary>
        /// Called during deserialization to restore base exception state.
        /// </summary>
        protected RepositoryException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext) { }

        #endregion Constructors
    }
}
