#region Using Directives
#endregion

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    ///     Interface for trigger. Provides the method IsValid() to check against potentially invalid object.
    /// </summary>
    public interface ITrigger {
        /// <summary>   Query if this trigger is valid. </summary>
        ///
        /// <returns>   true if valid, false if not. </returns>
        bool IsValid();
    }

    /// <summary>
    ///     Interface for depends on sensor check. Sensors implementing this interface can be assigned on
    ///     each other and form a dependency. This dependency checks the configurable IsParentSensorOk
    ///     function on sensor state change events.
    /// </summary>
    public interface IDependsOnSensorCheck {
        #region Public functions

        /// <summary>   Query if pParentSensor is parent sensor ok. </summary>
        ///
        /// <param name="pParentSensor">    The parent sensor. </param>
        ///
        /// <returns>   true if parent sensor ok, false if not. </returns>
        bool IsParentSensorOk( Sensor pParentSensor );

        #endregion
    }
}
