/*
 * Exception type carrying no data beyond Exception's own; each constructor forwards to the
 * matching base constructor, including the protected serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.UI.Diagnostics
{
    [Serializable]
    public class BindingException : Exception
    {
        public BindingException()
        {
        }

        public BindingException(string pMessage)
            : base(pMessage)
        {
        }

        public BindingException(string pMessage, Exception pInnerException) 
            : base(pMessage, pInnerException)
        {
        }

        /// <summary>
        /// The runtime calls this when deserializing; without it, a Serializable exception could be
        /// written out but not read back.
        /// </summary>
        protected BindingException(SerializationInfo pInfo, StreamingContext pContext) 
            : base(pInfo, pContext)
        {
        }

        public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
        {
            base.GetObjectData(pInfo, pContext);
        }
    }
}
