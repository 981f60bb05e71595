/*
 * An exception type that carries a message and an optional inner exception, and can be serialized.
 */
namespace Cysaren.ServerSentinel.Cleware
{
  using System;
  using System.Runtime.Serialization;

  [Serializable]
  public class ClewareException : Exception
  {
    public ClewareException() { }
    public ClewareException(string pMessage) : base(pMessage, null) { }
    public ClewareException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }
    /// <summary>
    /// Deserialization constructor, which restores the exception's state from the serialized data.
    /// </summary>
    protected ClewareException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
  }
}
