#region Using Directives

using System.ServiceModel;

#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>
    ///     Interface for heartbeat.
    /// </summary>
    [ ServiceContract ]
    public interface IHeartbeat {
        /// <summary>   Send heartbeat. </summary>
        [ OperationContract ]
        void SendHeartbeat();
    }
}
