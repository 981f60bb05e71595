/*
 * Represents an immutable criterion that applies a single operator to one nested criterion; NOT is
 * the only operator it evaluates. Matching evaluates the operand against the same data and
 * variable callback, then applies the operator to that result. Equality and hashing go by value
 * over the operator and the operand.
 */
using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Conditions
{
    public class UnaryCriterion : Criterion, IEquatable<UnaryCriterion>
    {
        #region Properties
        /// <summary>
        /// Both fields are readonly and set once in the constructor, so the hash code cannot change
        /// after construction.
        /// </summary>
        private readonly UnaryOperator mUOperator;
        private readonly Criterion mUOperand;

        /// <summary>
        ///     Gets the operator.
        /// </summary>
        /// <value>The operator.</value>
        public UnaryOperator Operator
        {
            get { return mUOperator; }
        }

        /// <summary>
        ///     Gets the operand.
        /// </summary>
        /// <value>The operand.</value>
        public Criterion Operand
        {
            get { return mUOperand; }
        }
        #endregion

        #region Constructors
        public UnaryCriterion(UnaryOperator pOperator, Criterion pOperand)
        {
            mUOperator = pOperator;
            mUOperand = pOperand;
        }
        #endregion

        #region Equality
        public bool Equals(UnaryCriterion pOther)
        {
            // Two criteria are equal when their operators match and their operands compare equal
            // through the operand's own Equals.
            return null != pOther
                   && (ReferenceEquals(this, pOther)
                       || (Operator == pOther.Operator
                           && Equals(Operand, pOther.Operand)));
        }

        public override bool Equals(object pObject)
        {
            return null != pObject
                   && (ReferenceEquals(this, pObject)
                       || (pObject.GetType() == GetType()
                           && Equals((UnaryCriterion) pObject)));
        }

        public override int GetHashCode()
        {
            // Multiplying the operator by 397 before the XOR spreads its bits before the operand's
            // hash is mixed in; a null operand contributes 0.
            return ((int) Operator*397) ^ (Operand != null ? Operand.GetHashCode() : 0);
        }
        #endregion

        #region Overrides of Criterion
        protected override bool IsMatchInternal(object pData, Func<string, object> pVariableCallback)
        {
            var lOperator = Operator;
            // The operand is always evaluated first, even when the operator is then rejected.
            var lMatch = Operand.IsMatch(pData, pVariableCallback);

            switch (lOperator)
            {
                case UnaryOperator.Not:
                    return !lMatch;
                default:
                    // Any operator other than Not is rejected only at evaluation time, not at
                    // construction.
                    throw new InvalidOperationException();
            }
        }

        public override string ToString()
        {
            // Writes the operator keyword, a space, then the operand's own text, as in "NOT x"; a
            // conditional operand is put in parentheses, since NOT binds only the next criterion.
            return string.Format(CultureInfo.InvariantCulture, Operand is ConditionalCriterion ? "{0} ({1})" : "{0} {1}", Operator.ToString2(), Operand);
        }
        #endregion
    }
}
