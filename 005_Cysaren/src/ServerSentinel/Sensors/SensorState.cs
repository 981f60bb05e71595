#region Using Directives
#endregion

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    ///     Values that represent a sensor's current state.
    /// </summary>
    public enum SensorState {
        /// <summary>
        /// Activated is value 0, so default(SensorState) reads as activated.
        /// </summary>
        Activated,

        Deactivated,

        Deleted,

        Paused
    }
}
