#region Using Directives

using System;
using System.ServiceModel;
using Cysaren.DataModel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Sensors;

using Jam.ServiceModel;

#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>   Interface for configuration test. </summary>
    [ ServiceContract, NetDataContractSerializer ]
    public interface IConfigTestService {
        /// <summary>   Tests a sensor. </summary>
        ///
        /// <param name="pSensor">  The sensor. </param>
        ///
        /// <returns>   A SensorData. </returns>
        [ OperationContract( Name = "TestSensor" ) ]
        SensorData Test( Sensor pSensor );

        /// <summary>   Tests an action. </summary>
        ///
        /// <param name="pAction">      The action. </param>
        /// <param name="pSensor">      The sensor. </param>
        /// <param name="pCondition">   The condition. </param>
        /// <param name="pSensorData">  Information describing the sensor. </param>
        ///
        /// <returns>   The result of the action <see cref="IAgent.ExecuteAction(Guid, int)" />. </returns>
        [ OperationContract( Name = "TestAction" ) ]
        ActionResult Test( Actions.Action pAction, Sensor pSensor, Condition pCondition, SensorData pSensorData );

        /// <summary>   Check now the given sensor. </summary>
        ///
        /// <param name="pSensorType">  Type of the sensor. </param>
        /// <param name="pSensorId">    The sensor id. </param>
        /// <param name="pSensorGuid">  Unique identifier for the sensor. </param>
        ///
        /// <returns>   The latest sensor data available as a <see cref="SensorData" />. </returns>
        [ OperationContract ]
        SensorData CheckNow( Type pSensorType, long pSensorId, Guid pSensorGuid );

        /// <summary>
        ///     Cancel this test run.
        /// </summary>
        [ OperationContract ]
        void Cancel();
    }
}
