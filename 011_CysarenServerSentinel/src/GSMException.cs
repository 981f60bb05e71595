/*
 * Defines GSM error exceptions: a general base type and a subtype for a device that is not
 * connected, each rebuildable from serialized data.
 */
using System;using System.Runtime.Serialization;namespace Cysaren.ServerSentinel.GSM{
#region Generic exceptions
[Serializable]
public class GsmException:Exception{public GsmException(string pMessage):base(pMessage) {}public GsmException(string pMessage,Exception pInnerException):base(pMessage,pInnerException) {}
/// <summary>
/// Deserialization rebuilds the exception through this constructor; without it a serialized
/// instance cannot be restored.
/// </summary>
protected GsmException(SerializationInfo pSerializationInfo,StreamingContext pStreamingContext):base(pSerializationInfo,pStreamingContext) {}}
#endregion
#region Specific  exceptions
/// <summary>
/// Derives from GsmException, so handlers catching the base type also catch this; the parameterless
/// form supplies a fixed default message.
/// </summary>
[Serializable]public class GsmDeviceNotConnectedException : GsmException{public GsmDeviceNotConnectedException():base("Device is not connected."){}
public GsmDeviceNotConnectedException(string pMessage):base(pMessage){}
public GsmDeviceNotConnectedException(string pMessage,Exception pInnerException):base(pMessage,pInnerException) {}
protected GsmDeviceNotConnectedException(SerializationInfo pSerializationInfo,StreamingContext pStreamingContext):base(pSerializationInfo,pStreamingContext) 
{
}}
#endregion
}//namespace
