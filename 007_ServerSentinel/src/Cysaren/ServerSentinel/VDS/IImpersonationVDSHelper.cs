using System.ServiceModel;

using Jam.ServiceModel;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

namespace Cysaren.ServerSentinel.VDS
{
  /// <summary>
  /// A <see cref="VDSHelper"/> to impersonate user when a client connects to it
  /// to query VDS service.
  /// </summary>
  [ServiceContract]
  public interface IImpersonationVDSHelper : ITestChannel
  {
    /// <summary>
    /// The known-type attributes let the serializer recognise these enum and exception types when
    /// they appear inside the result, since the signature does not declare them.
    /// </summary>
    [OperationContract]
    [ServiceKnownType(typeof(ObjectType))]
    [ServiceKnownType(typeof(Health))]
    [ServiceKnownType(typeof(VDSException))]
    VDSCheckResult ImpersonatedCheck(VDSSensor_Observable[] pObservables, string pHost);
  }
}
