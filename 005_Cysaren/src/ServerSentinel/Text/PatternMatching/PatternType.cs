#region Using Directives

#endregion

namespace Cysaren.ServerSentinel.Text.PatternMatching {
    /// <summary>   Values that represent pattern types. </summary>
    public enum PatternType {
        /// <summary>
        /// Include is value 0, so default(PatternType) means include.
        /// </summary>
        Include,

        Exclude
    }
}
