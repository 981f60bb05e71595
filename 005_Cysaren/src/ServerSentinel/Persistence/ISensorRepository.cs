#region Using Directives

using System;
using System.Collections.Generic;

using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;

#endregion

namespace Cysaren.ServerSentinel.Persistence {
    /// <summary>   Interface for sensor repository. </summary>
    public interface ISensorRepository : IRepository< Sensor >, IRepositoryChanged< SensorRepositoryChangedEventArgs >, IReferencingObjectsProvider< Sensor, CredentialBase >, IReferencingObjectsProvider< Sensor, Actions.Action >, IReferencingObjectsProvider< Sensor, IDevice > {
        #region Auto-Properties

        /// <summary> Gets the items. </summary>
        ///
        /// <value> The items. </value>
        IEnumerable< Sensor > Items { get; }

        #endregion

        #region Public functions

        /// <summary>
        ///     Changes the state of all given sensors in a transaction.
        /// </summary>
        ///
        /// <param name="pSensors">     The sensors to update. </param>
        /// <param name="pNewState">    The new sensor state. </param>
        /// <param name="pPausedUntil"> (Optional) The paused until date. </param>
        void ChangeState( IEnumerable< Sensor > pSensors, SensorState pNewState, DateTime? pPausedUntil = default( DateTime? ) );

        /// <summary>   Deletes the old sensors. </summary>
        void DeleteOldSensors();

        /// <summary>   Deletes the given object with all it's dependent objects. </summary>
        ///
        /// <param name="pSensor">              The sensor. </param>
        /// <param name="pDependencyCallback">  The dependency callback. </param>
        void Delete( Sensor pSensor, Func< Sensor, IEnumerable< Sensor >, bool > pDependencyCallback );

        /// <summary>   Gets the sensor of the given type and id. </summary>
        ///
        /// <param name="pSensorType">  Type of the sensor. </param>
        /// <param name="pId">          The sensor's id. </param>
        ///
        /// <returns>   The found sensor as <see cref="Sensor" />, or null. </returns>
        Sensor Get( Type pSensorType, long pId );

        /// <summary>   Gets the status information of the given sensors. </summary>
        ///
        /// <param name="pSensors"> The sensors. </param>
        ///
        /// <returns>   The status information as a read only dictionary keyed by <see cref="Sensor" />. </returns>
        IReadOnlyDictionary< Sensor, SensorStatusInformation > GetStatusInformation( ICollection< Sensor > pSensors );

        /// <summary>   Initialises and prepares our repository cache. </summary>
        void Initialize();

        /// <summary>   Updates the status information. </summary>
        ///
        /// <param name="pStatusInformation">   Information describing the status. </param>
        void UpdateStatusInformation( SensorStatusInformation pStatusInformation );

        /// <summary>   Updates the sensors. </summary>
        ///
        /// <param name="pActiveOnly">  true to active sensors only. </param>
        void Update( bool pActiveOnly );

        #endregion
    }
}
