/*
 * Exception that WatchConfig.Instance throws when there is neither a created configuration nor a
 * pending creation task. The protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Service {
  [Serializable]
  public class WatchConfigCreationException : Exception {
    public WatchConfigCreationException(String pMessage) : base(pMessage) {
    }

    public WatchConfigCreationException() {
    }

    public WatchConfigCreationException(String pMessage, Exception pException) : base(pMessage, pException) {
    }

    protected WatchConfigCreationException(SerializationInfo pInfo, StreamingContext pContext) :
        base(pInfo, pContext) {
    }
  }
}
