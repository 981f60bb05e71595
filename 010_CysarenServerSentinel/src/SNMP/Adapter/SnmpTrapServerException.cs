using System;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
    /// <summary>Исключительная ситуация с 'сервером' SNMP трапов.</summary>
    [Serializable]
    public class SnmpTrapServerException : Exception
    {
        /// <summary>Конструктор.</summary>
        public SnmpTrapServerException() { }

        /// <summary>Конструктор.</summary>
        /// <param name="pMessage">Ошибка.</param>
        public SnmpTrapServerException(string pMessage) : base(pMessage) { }

        /// <summary>Конструктор.</summary>
        /// <param name="pMessage">Ошибка.</param>
        /// <param name="pInnerException">Исключительная ситуация, которую необходимо обернуть 
        /// в данную.</param>
        public SnmpTrapServerException(string pMessage, Exception pInnerException) 
            : base(pMessage, pInnerException) { }

        /// <summary>Конструктор.</summary>
        /// <param name="pInfo"></param>
        /// <param name="pContext"></param>
        protected SnmpTrapServerException(
            System.Runtime.Serialization.SerializationInfo pInfo,
            System.Runtime.Serialization.StreamingContext pContext)
            : base(pInfo, pContext) { }
    }
}
