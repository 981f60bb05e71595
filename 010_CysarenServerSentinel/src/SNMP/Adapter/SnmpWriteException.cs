/*
 * Exception for a failed SNMP write that adds an error index and an error status text to
 * SnmpException. Constructors that are not given these values leave the index at -1 and the status
 * empty. GetObjectData stores both values under the names "ErrorIndex" and "ErrorStatus". The
 * protected constructor reads them back under the same names, so the names must change together.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Cysaren.ServerSentinel.General;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
  [Serializable]
  [Guid("41DBEB68-05A5-46D9-A81A-7FAAEE15EEBC")]
  public class SnmpWriteException: SnmpException
  {
    public Int32 ErrorIndex
    {
      get { return m_ErrorIndex; }
    } // ErrorIndex

    public string ErrorStatus
    {
      get { return m_ErrorStatus; }
    } // ErrorStatus

    #region private Fields ...

    /// <summary>
    /// -1 marks that no index was supplied; only the two constructors taking pErrorIndex replace
    /// it.
    /// </summary>
    private readonly Int32      m_ErrorIndex  = -1;
    private readonly String     m_ErrorStatus = String.Empty;

    #endregion  // private Fields ...


    public SnmpWriteException()
    {
    }

    public SnmpWriteException(String pMessage)
      : base(pMessage, null)
    {
    }

    public SnmpWriteException(String pMessage, Exception pInnerException)
      : base(pMessage, pInnerException)
    {
    }

    public SnmpWriteException(String pMessage, Int32 pErrorIndex, String pErrorStatus)
      : base(pMessage)
    {
      m_ErrorIndex  = pErrorIndex;
      m_ErrorStatus = pErrorStatus;
    }

    public SnmpWriteException(String pMessage, Exception pInnerException, Int32 pErrorIndex, String pErrorStatus)
      : base(pMessage, pInnerException)
    {
      m_ErrorIndex  = pErrorIndex;
      m_ErrorStatus = pErrorStatus;
    }

#pragma warning disable 618
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
#pragma warning restore 618
    protected SnmpWriteException(SerializationInfo pInfo, StreamingContext pContext)
      : base(pInfo, pContext)
    {
      // SerializationInfo throws a SerializationException when a name is missing, so data written
      // without these entries cannot be read back here.
      m_ErrorIndex  = pInfo.GetInt32(@"ErrorIndex");
      m_ErrorStatus = pInfo.GetString(@"ErrorStatus");
    }

#pragma warning disable 618
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
#pragma warning restore 618
    public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
    {
      // The base data is written first, then the two added values.
      base.GetObjectData(pInfo, pContext);
      pInfo.AddValue(@"ErrorStatus", ErrorStatus);
      pInfo.AddValue(@"ErrorIndex",  ErrorIndex);
    } // GetObjectData
  } // class SnmpWriteException
} // namespace Cysaren.ServerSentinel.SNMP.Adapter
