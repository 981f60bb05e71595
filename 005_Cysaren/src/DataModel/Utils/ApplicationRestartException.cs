/*
 * Serializable exception type with the standard constructor set: empty, message, message plus
 * inner exception, and the protected deserialization constructor.
 */
using System;

namespace Cysaren.DataModel.Utils
{
    [Serializable]
    public class ApplicationRestartException : Exception
    {
        public ApplicationRestartException()
        {
        }

        public ApplicationRestartException(string pMessage)
            : base(pMessage)
        {
        }

        public ApplicationRestartException(string pMessage,
                                            Exception pException
                                           )
            : base(pMessage, pException)
        {
        }

        /// <summary>
        /// Deserialization constructor that the Serializable pattern needs, so a runtime formatter
        /// can rebuild the exception from SerializationInfo.
        /// </summary>
        protected ApplicationRestartException(System.Runtime.Serialization.SerializationInfo pInfo,
                                               System.Runtime.Serialization.StreamingContext pContext
                                              )
            : base(pInfo, pContext)
        {
        }
    }
}
