/*
 * Turns each ConditionalOperator into its uppercase keyword for text output, such as Or becoming
 * "OR".
 */
using System;

namespace Cysaren.ServerSentinel.Conditions
{
    internal static class ConditionalOperatorExtensions
    {
        //Constants (3)
        
        private const string And = "AND";
        private const string Or = "OR";
        private const string Xor = "XOR";

        // Static methods (1) 

        internal static string ToSign(this ConditionalOperator pOperator)
        {
            switch (pOperator)
            {
                case ConditionalOperator.And:
                    return And;
                case ConditionalOperator.Or:
                    return Or;
                case ConditionalOperator.Xor:
                    return Xor;
                // An enum can hold any integer through a cast, so values other than And, Or and
                // Xor raise ArgumentOutOfRangeException instead of producing text.
                default:
                    throw new ArgumentOutOfRangeException("pOperator", pOperator, null);
            }
        }
    }
}
