using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// Exception during sensor check cycle. Should encapsulate exceptions that occure durings a
    /// call of a available sensor method e.g. over a webservice or a lan connection
    /// and take appropriate actions.
    /// </summary>
    [Serializable]
    public class SensorCheckException : Exception
    {
        /// <summary>
        /// Creates a new exception.
        /// </summary>
        /// <param name="pMessage">The error message that explains the reason for the exception or
        /// null to throw a new exception with no inner exception.</param>
        public SensorCheckException(string pMessage) 
            : this(pMessage, null)
        {}

        /// <summary>
        /// Creates a new exception.
        /// </summary>
        /// <param name="pInnerException">The exception that is the cause of the current exception
        /// or null if this exception is the root cause. If not null the message defaults to
        /// <see cref="SensorCheckException.Message"/>.</param>
        public SensorCheckException(Exception pInnerException) 
            : this(string.Empty, pInnerException)
        {}

        /// <summary>
        /// Creates a new exception with a specialized message.
        /// </summary>
        /// <param name="pMessage">The error message that explains the reason for the exception or
        /// null to throw a new exception with no inner exception.</param>
        /// <param name="pInnerException">The exception that is the cause of the current exception
        /// or null if this exception is the root cause. If not null the message defaults to
        /// <see cref="Message"/>.</param>
        public SensorCheckException(string pMessage, Exception pInnerException) 
            : base(pMessage, pInnerException)
        {}
        
        /// <summary>
        /// Creates a new exception.
        /// </summary>
        public SensorCheckException()
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorCheckException"/> class 
        /// with serialized data.
        /// </summary>
        /// <param name="pInfo">The <see cref="SerializationInfo"/> that holds the
        /// serialized object data about the exception being thrown.</param>
        /// <param name="pContext">The <see cref="StreamingContext"/> that contains
        /// contextual information about the source or destination.</param>
        protected SensorCheckException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
