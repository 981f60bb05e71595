namespace Cysaren.ServerSentinel.GUI {
    /// <summary>
    /// Values are ordinal steps rather than multipliers. Minutes = 2 means 60,000 ms, and Automatic
    /// = -1 lets the display pick the unit.
    /// </summary>
    public enum TimeUnit {
        /// <summary>
        /// Automatically choose a unit fitting for the length of time being used
        /// </summary>
        Automatic = -1,
        /// <summary>
        /// Measured in milliseconds
        /// </summary>
        Milliseconds = 0,
        /// <summary>
        /// Measured in seconds
        ///
        /// 1,000 milliseconds
        /// </summary>
        Seconds = 1,
        /// <summary>
        /// Measured in minutes
        ///
        /// 60,000 milliseconds
        /// 60 seconds
        /// </summary>
        Minutes = 2,
        /// <summary>
        /// Measured in hours
        ///
        /// 3,600,000 milliseconds
        /// 60 minutes
        /// </summary>
        Hours = 3,

    }
}
