#region Using Directives


#endregion

namespace Cysaren.ServerSentinel.Text.PatternMatching {
    /// <summary>
    ///     Represents a pattern the matches regular expressions by default or can mimic \Windows\Explorer
    ///     *.* selection. Pattern provides test strings against the pattern by calling <see cref="IsMatch(string)" />.
    /// </summary>
    public interface IPattern {
        #region Auto-Properties

        /// <summary>   Gets or sets a value indicating whether this object is active. </summary>
        ///
        /// <value> true if active, false if not. </value>
        bool Active { get; set; }

        /// <summary>   Gets a value indicating whether the pattern string is '*.*'. </summary>
        ///
        /// <value> true if matches all, false if not. </value>
        bool MatchesAll { get; }

        /// <summary>   Gets or sets the pattern string. </summary>
        ///
        /// <value> The pattern. </value>
        string Pattern { get; set; }

        /// <summary>   Gets or sets the type. </summary>
        ///
        /// <value> The type. </value>
        PatternType Type { get; set; }

        #endregion

        #region Public functions

        /// <summary>   Query if pInput is match. </summary>
        ///
        /// <param name="pInput">   The input to match against the pattern. </param>
        ///
        /// <returns>   true if match, false if not. </returns>
        bool IsMatch( string pInput );

        #endregion
    }
}
