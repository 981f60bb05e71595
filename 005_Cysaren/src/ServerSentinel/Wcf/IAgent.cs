#region Using Directives

using System;
using System.Collections.Generic;
using System.ServiceModel;
using Cysaren.ServerSentinel.Sensors;

using Cysaren.DataModel.Actions;
using Jam.ServiceModel;

#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>   Interface for agent, used as callback of the agent master. </summary>
    [ NetDataContractSerializer ]
    public interface IAgent {
        /// <summary>   Executes a sensor. </summary>
        ///
        /// <param name="pGuid">    The sensor's GUID. </param>
        /// <param name="pVersion"> The sensor's version. </param>
        ///
        /// <returns>   The resulting sensor data. </returns>
        [ OperationContract ]
        SensorData ExecuteSensor( Guid pGuid, int pVersion );

        /// <summary>   Executes an action. </summary>
        ///
        /// <param name="pGuid">    The action's GUID. </param>
        /// <param name="pVersion"> The action's version. </param>
        ///
        /// <returns>   The result of the action. </returns>
        [ OperationContract ]
        ActionResult ExecuteAction( Guid pGuid, int pVersion );

        /// <summary>   Gets the Cleware devices. </summary>
        ///
        /// <returns>   The Cleware devices. </returns>
        [ OperationContract ]
        IEnumerable< object > GetClewareDevices();
    }
}
