using System;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// A call to the service through a <see cref="WcfClientProxy{T}"/> failed; the message says why.
    /// </summary>
    [Serializable]
    public class WcfClientException : Exception
    {
        public WcfClientException(string pMessage)
            : base(pMessage)
        {
        }

        public WcfClientException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }
    }
}
