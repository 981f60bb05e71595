/*
 * Collects the property names a criterion tree refers to into a set, passing each through an
 * optional normalizer.
 */
using System;
using Cysaren.ExtensionMethods;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Conditions
{
	public static class CriterionExtensions
	{
		public static ISet<string> GetUsedPropertyNames(this Criterion pCriterion, Func<string,string> pNormalizePropertyName=null) {
			HashSet<string> lRet=new HashSet<string>();
			// A null normalizer becomes identity.
			Func<string,string> lNormalizePropertyName=pNormalizePropertyName??(x=>x);
			// Only one Not layer is peeled; other unary operators, or Not around Not, match no
			// branch below and yield an empty set.
			Criterion lOperand=pCriterion is UnaryCriterion && ((UnaryCriterion)pCriterion).Operator==UnaryOperator.Not?((UnaryCriterion)pCriterion).Operand:pCriterion;
			if (lOperand is BinaryCriterion) {
				// Only the left operand's property is collected.
				lRet.Add(lNormalizePropertyName(((BinaryCriterion)lOperand).LeftOperand.PropertyName));
				return lRet;
			}
			if (lOperand is FunctionCriterion) {
				lRet.Add(lNormalizePropertyName(((FunctionCriterion)lOperand).Property.PropertyName));
				return lRet;
			}
			if (lOperand is ConditionalCriterion) {
				// Children recurse with the caller's normalizer; the HashSet merges duplicates, so
				// two operands on Name give one entry.
				foreach(Criterion lChild in ((ConditionalCriterion)lOperand).Operands) {
					lRet.AddRange(GetUsedPropertyNames(lChild, pNormalizePropertyName));
				}
			}
			return lRet;
		}
	}
}
