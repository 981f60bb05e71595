namespace Cysaren.ServerSentinel.Conditions.Parser
{
    /// <summary>
    /// Turns the logical keyword of a parsed criterion (NOT) into its <see cref="UnaryOperator"/>.
    /// </summary>
    internal static class LogicalOperator
    {
        #region Public methods

        /// <summary>
        /// The keyword is the one that <see cref="UnaryCriterion"/> prints; any other text throws
        /// FormatException.
        /// </summary>
        public static Cysaren.ServerSentinel.Conditions.UnaryOperator Parse(string pOperator)
        {
            return UnaryOperatorExtension.FromString(pOperator);
        }
        #endregion
    }
}
