/*
 * A criterion that matches any data without looking at it. All instances are equal to one another,
 * share the type's hash code, and render as "{ TRUE }".
 */
using System;

namespace Cysaren.ServerSentinel.Conditions
{
	public class TrueCriterion : Criterion, IEquatable<TrueCriterion>
	{
		public bool Equals(TrueCriterion pOther)
		{
			return true;
		}

		public override bool Equals(object pObject)
		{
			if (pObject == null)
			{
				return false;
			}
			return ReferenceEquals(this, pObject)
				? true
				: pObject.GetType() == GetType() && Equals((TrueCriterion)pObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return GetType().GetHashCode();
			}
		}

		protected override bool IsMatchInternal(object pData, Func<string, object> pVariableCallback)
		{
			return true;
		}

		public override string ToString()
		{
			return "{ TRUE }";
		}
	}
}
