/*
 * Defines an exception family: SnmpException extends Exception, and the other three classes extend
 * SnmpException, so one catch of SnmpException also receives them. Each class has the same four
 * constructors, which pass their arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.General
{
    /// <summary>
    /// As a subclass of SnmpException, this type is caught by handlers for either type.
    /// </summary>
    [Serializable()]
    public class DestinationFailedException : SnmpException
    {
        public DestinationFailedException() { }

        /// <summary>
        /// The explicit null leaves InnerException null, the same as the message-only Exception
        /// constructor.
        /// </summary>
        public DestinationFailedException(string pMessage) : base(pMessage, null) { }

        public DestinationFailedException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        /// <summary>
        /// Rebuilds the exception from stored data during formatter-based deserialization.
        /// </summary>
        protected DestinationFailedException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
    }

    [Serializable()]
    public class SnmpDatabaseException : SnmpException
    {
        public SnmpDatabaseException() { }

        public SnmpDatabaseException(string pMessage) : base(pMessage, null) { }

        public SnmpDatabaseException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        protected SnmpDatabaseException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
    }

    [Serializable()]
    public class SnmpTestEnvironmentException : SnmpException
    {
        public SnmpTestEnvironmentException() { }

        public SnmpTestEnvironmentException(string pMessage) : base(pMessage, null) { }

        public SnmpTestEnvironmentException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        protected SnmpTestEnvironmentException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
    }

    /// <summary>
    /// Each subclass repeats the Serializable attribute because it is not inherited.
    /// </summary>
    [Serializable()]
    public class SnmpException : Exception
    {
        public SnmpException() { }

        public SnmpException(string pMessage) : base(pMessage, null) { }

        public SnmpException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        /// <summary>
        /// Exception restores the message, inner exception and stack trace from the serialized
        /// fields.
        /// </summary>
        protected SnmpException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
    }
}
