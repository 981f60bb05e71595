namespace Cysaren.ServerSentinel.Conditions.Parser
{
    /// <summary>
    /// Turns the comparison sign of a parsed criterion (==, !=, &gt;, &gt;=, &lt;, &lt;=) into
    /// its <see cref="BinaryOperator"/>.
    /// </summary>
    internal static class EqualityOperator
    {
        #region Public methods

        /// <summary>
        /// The signs are those that <see cref="BinaryCriterion"/> prints; any other text throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Cysaren.ServerSentinel.Conditions.BinaryOperator Parse(string pOperator)
        {
            return BinaryOperatorExtensions.ToBinaryOperator(pOperator);
        }
        #endregion
    }
}
