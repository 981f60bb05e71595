#region Using Directives

#endregion

namespace Cysaren.ServerSentinel.SensorControls {
     
    /// <summary>   Values that represent interval trigger time units. </summary>
    public enum IntervalTriggerTimeUnit {
        /// <summary>
        /// Seconds is value 0 and so the default for an unset unit. The units run from smallest to
        /// largest.
        /// </summary>
        Seconds,

        Minutes,

        Hours,

        Days
    } 

    /// <summary>   Values that represent trigger types. </summary>
    public enum TriggerType {
        Simple,

        Daily,

        Weekly,

        Monthly
    }  
}
