using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Thrown when a command line program cannot be executed.
    /// </summary>
    [Serializable]
    public class ExecutionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="pMessage">The message.</param>
        /// <param name="pInnerException">The inner exception.</param>
        public ExecutionException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        public ExecutionException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="pMessage">The message.</param>
        public ExecutionException(string pMessage)
            : base(pMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="pInfo">The info.</param>
        /// <param name="pContext">The context.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// The <paramref name="pInfo"/> parameter is null.
        /// </exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">
        /// The class name is null or <see cref="P:System.Exception.HResult"/> is
        /// zero (0).
        /// </exception>
        protected ExecutionException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
