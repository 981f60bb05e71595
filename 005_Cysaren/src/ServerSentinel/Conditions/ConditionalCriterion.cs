/*
 * Combines child criteria under And, Or or Xor and evaluates them against one data object, passing
 * the same variable callback to each child. The operands are copied into a read-only list when the
 * instance is built, so later changes to the caller's collection do not reach it. Equality
 * compares the operands in order and the operator, and ToString brackets nested conditional
 * operands so the grouping shows in the text.
 */
using Cysaren.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.ServerSentinel.Conditions
{
	public class ConditionalCriterion : Criterion, IEquatable<ConditionalCriterion>
	{
		private readonly IEnumerable<Criterion> mOperands;
		private readonly ConditionalOperator mOperator;

		public IEnumerable<Criterion> Operands => mOperands;
		public ConditionalOperator Operator => mOperator;

		public ConditionalCriterion(ConditionalOperator pOperator, IEnumerable<Criterion> pOperands)
		{
			mOperator = pOperator;
			// ToList copies the sequence, so a lazy query is run once here rather than on every
			// match.
			mOperands = pOperands.ToList().AsReadOnly();
		}

		public ConditionalCriterion(ConditionalOperator pOperator, params Criterion[] pOperands)
		{
			mOperator = pOperator;
			mOperands = pOperands.ToList().AsReadOnly();
		}

		public bool Equals(ConditionalCriterion pOther)
		{
			if (pOther == null)
			{
				return false;
			}
			if (ReferenceEquals(this, pOther))
			{
				return true;
			}
			// Operands are compared in order with SequenceEqual, so "a And b" is not equal to "b
			// And a".
			return Operands != null
				? pOther.Operands != null && Operands.SequenceEqual(pOther.Operands)
					? Operator == pOther.Operator
					: false
				: false;
		}

		public override bool Equals(object pObject)
		{
			if (pObject == null)
			{
				return false;
			}
			return ReferenceEquals(this, pObject)
				? true
				: pObject.GetType() == GetType() && Equals((ConditionalCriterion)pObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return ((Operands?.GetHashCode() ?? 0) * 397) ^ (int)Operator;
			}
		}

		protected override bool IsMatchInternal(object pData, Func<string, object> pVariableCallback)
		{
			switch (Operator)
			{
				case ConditionalOperator.And:
					// All stops at the first failing operand; with no operands it returns true.
					return Operands.All(i => i.IsMatch(pData, pVariableCallback));
				case ConditionalOperator.Or:
					// Any stops at the first matching operand; with no operands it returns false.
					return Operands.Any(i => i.IsMatch(pData, pVariableCallback));
				case ConditionalOperator.Xor:
					// Every operand is evaluated, and the result is true only for exactly one
					// match: three operands with two matches give false.
					return Operands.Count(i => i.IsMatch(pData, pVariableCallback)) == 1;
			}

			// Reached for any operator value the switch does not handle.
			throw new InvalidOperationException();
		}

		public override string ToString()
		{
			// The operator name padded with spaces is handed to a ToString extension, and nested
			// conditional operands are wrapped in parentheses.
			string lOperator = " " + Operator.ToString() + " ";
			return Operands
				.Select(i => i is ConditionalCriterion ? "(" + i + ")" : i.ToString())
				.ToString(lOperator);
		}
	}
}
