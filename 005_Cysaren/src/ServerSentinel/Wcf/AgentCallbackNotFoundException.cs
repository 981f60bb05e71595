using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// L'implémentation de callback du contrat <see cref="ISensorsCallback"/>,
    /// pour l'agent sur lequel la commande doit être exécutée, n'a pas été trouvée.
    /// </summary>
    [Serializable]
    public class AgentCallbackNotFoundException : Exception
    {
        /// <summary>
        /// Standard constructors, so callers may give a message and an inner cause.
        /// </summary>
        public AgentCallbackNotFoundException() { }
        public AgentCallbackNotFoundException(string pMessage) : base(pMessage) { }
        public AgentCallbackNotFoundException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        /// <summary>
        /// Rebuilds the exception when deserialized; [Serializable] alone cannot restore it without
        /// this constructor.
        /// </summary>
        protected AgentCallbackNotFoundException(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
            : base(pSerializationInfo, pStreamingContext) { }
    }
}
