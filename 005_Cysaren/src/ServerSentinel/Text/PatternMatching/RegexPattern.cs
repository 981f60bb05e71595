using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Cysaren.ServerSentinel.Text.PatternMatching
{
    [DataContract]
    public class RegexPattern : PatternBase
    {
        #region Properties

        /// <summary>
        /// Only the exact text ".*" counts as match-all; equivalent forms such as "^.*$" are still
        /// evaluated as ordinary regexes.
        /// </summary>
        const string PATTERN_MATCHES_ALL = ".*";

        [DataMember]
        bool m_MatchesAll;

        /// <summary>
        ///   Gets a value indicating whether this pattern matches all.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance matches all; otherwise, <c>false</c>.
        /// </value>
        public override bool MatchesAll => m_MatchesAll;

        /// <summary>
        ///   Gets the regular expression pattern.
        /// </summary>
        /// <value>
        ///   The regular expression pattern.
        /// </value>
        Regex regex;

        #endregion

        /// <summary>
        ///   Implements pattern matching logic.
        /// </summary>
        /// <param name="pInput"> The input. </param>
        /// <returns>
        ///   True if input matches pattern.
        /// </returns>
        protected override bool InternalIsMatch(string pInput)
        {
            // regex is built only in OnPatternChanged, so this expects Pattern to have been set
            // first.
            return regex.IsMatch(pInput);
        }

        /// <summary>
        ///   Determines whether the specified pattern is valid according to the rules for this pattern type.
        /// </summary>
        /// <param name="pPattern"> The pattern. </param>
        /// <returns>
        ///   <c>true</c> if the specified pattern is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(string pPattern)
        {
            // Validity means only that the Regex constructor accepts the text; a null pattern
            // throws ArgumentNullException, which derives from ArgumentException, so null yields
            // false.
            try
            {
                new Regex(pPattern);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        ///   Called from the property Pattern.
        /// </summary>
        protected override void OnPatternChanged()
        {
            // m_MatchesAll is worked out from the text before the Regex is built, so if
            // compilation throws, the flag already reflects the new pattern.
            m_MatchesAll = PATTERN_MATCHES_ALL.Equals(Pattern, StringComparison.OrdinalIgnoreCase);

            // The Compiled option makes construction slower and matching faster; it is paid on
            // each Pattern change.
            regex = new Regex(Pattern, RegexOptions.Compiled);
        }
    }
}
