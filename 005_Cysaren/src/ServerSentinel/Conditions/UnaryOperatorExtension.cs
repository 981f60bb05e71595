/*
 * Converts between UnaryOperator values and the keyword text used in criteria.
 */
using System;

namespace Cysaren.ServerSentinel.Conditions
{
    internal static class UnaryOperatorExtension
    {
        private const string NOT = "NOT";

        internal static UnaryOperator FromString(string pOperator)
        {
            // The match is case-sensitive: only exactly "NOT" parses, and "not" throws
            // FormatException.
            if (pOperator == NOT)
                return UnaryOperator.Not;

            throw new FormatException();
        }

        internal static string ToString2(this UnaryOperator pOperator)
        {
            switch (pOperator)
            {
                case UnaryOperator.Not:
                    return NOT;
                default:
                    throw new ArgumentOutOfRangeException("pOperator", pOperator, null);
            }
        }
    }
}
