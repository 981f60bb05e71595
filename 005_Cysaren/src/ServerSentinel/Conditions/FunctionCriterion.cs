/*
 * Tests one property of a data object with a named function, optionally against a parameter
 * operand. IsMatchInternal reads the property value and type through PropertyOperand, resolves the
 * parameter with Criterion.GetValue and the variable callback, then hands string properties and
 * DateTime properties to their own helpers; IsNull is checked first for any type and other types
 * throw. Regular expressions for Like are kept in a static cache shared by all instances.
 */
using Cysaren.ExtensionMethods;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cysaren.ServerSentinel.Conditions
{
	public class FunctionCriterion : Criterion, IEquatable<FunctionCriterion>
	{
		private readonly Function m_Function;
		private readonly IOperand m_Parameter;
		private readonly PropertyOperand m_Property;

		public Function Function => m_Function;
		public IOperand Parameter => m_Parameter;
		public PropertyOperand Property => m_Property;

		public FunctionCriterion(PropertyOperand pProperty, Function pFunction, IOperand pParameter = null)
		{
			m_Property = pProperty;
			m_Function = pFunction;
			m_Parameter = pParameter;
		}

		public bool Equals(FunctionCriterion pOther)
		{
			if (pOther == null)
			{
				return false;
			}
			if (ReferenceEquals(this, pOther))
			{
				return true;
			}
			return Function == pOther.Function && Equals(Parameter, pOther.Parameter)
				? Equals(Property, pOther.Property)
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
				: pObject.GetType() == GetType() && Equals((FunctionCriterion)pObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int lResult = (int)Function;
				lResult = (lResult * 397) ^ (Parameter?.GetHashCode() ?? 0);
				lResult = (lResult * 397) ^ (Property?.GetHashCode() ?? 0);
				return lResult;
			}
		}

		/// <summary>
		/// Keyed by the pattern text; under concurrent first use GetOrAdd may build a regex more
		/// than once, but only one is stored.
		/// </summary>
		private static readonly ConcurrentDictionary<string, Regex> s_Cache = new ConcurrentDictionary<string, Regex>();

		private static Regex GetRegex(string pPattern) =>
			s_Cache.GetOrAdd(
				pPattern,
				i => new Regex(i, RegexOptions.IgnoreCase | RegexOptions.Compiled));

		protected override bool IsMatchInternal(object pData, Func<string, object> pVariableCallback)
		{
			// Both lookups run before the function is checked, so a property the data type lacks
			// throws even for IsNull.
			object lPropertyValue = Property.GetValue(pData);
			Type lPropertyType = Property.GetType(pData);
			// The parameter is resolved before dispatch, so a missing parameter only matters to
			// the helpers that read it.
			object lParameterValue = Parameter == null ? null : Criterion.GetValue(Parameter, pData, pVariableCallback);
            // IsNull looks at the value alone, so it works for properties of any type.
            if (Function == Function.IsNull)
			{
				return lPropertyValue == null;
			}
			else if (lPropertyType == typeof(string))
			{
				return IsMatchStringProperty(lPropertyValue, lParameterValue, lPropertyType);
			}
			else if (lPropertyType == typeof(DateTime))
			{
				return IsMatchDateTimeProperty(lPropertyValue, lParameterValue, lPropertyType);
			}

			throw new InvalidOperationException(
				string.Format(CultureInfo.InvariantCulture, "The function '{0}' is not supported for property type '{1}'.", Function, lPropertyType.Name));
		}

		private bool IsMatchDateTimeProperty(object pPropertyValue, object pParameterValue, Type pPropertyType)
		{
			var lPropertyValue = (DateTime)pPropertyValue;

			// The parameter is read as whole milliseconds in the invariant culture. With "60000"
			// and a local time of 12:00:00 the threshold is 11:59:00, so a value of 11:59:30 is
			// younger and 11:58:00 is older.
			Int64 lParameterValue = Int64.Parse(pParameterValue.ToString(), CultureInfo.InvariantCulture);
			var lSpan = TimeSpan.FromMilliseconds(lParameterValue);
			var lNow = DateTime.Now;
			var lTreshold = lNow.Subtract(lSpan);
			switch (Function)
			{
                case Function.IsYounger:
                    // Both comparisons are strict, so a value exactly at the threshold is neither
                    // younger nor older.
                    return lPropertyValue > lTreshold;
                case Function.IsOlder:
                    return lPropertyValue < lTreshold;
			}

			throw new InvalidOperationException(
				string.Format(CultureInfo.InvariantCulture, "The function '{0}' is not supported for property type '{1}'.", Function, pPropertyType.Name));
		}

		private bool IsMatchStringProperty(object pPropertyValue, object pParameterValue, Type pPropertyType)
		{
			var lPropertyValue = (string)pPropertyValue;
			string lParameterValue = (string)pParameterValue;

			switch (Function)
			{
                // Handled before the null check so that a null property gives true here.
                case Function.IsNullOrEmpty:
					return String.IsNullOrEmpty(lPropertyValue);
			}

			// Every other string function gives false when the property is null.
			if (lPropertyValue == null)
			{
				return false;
			}

			switch (Function)
			{
				case Function.StartsWith:
					// StartsWith, EndsWith and Contains compare ordinally and ignore case.
					return lPropertyValue.StartsWith(lParameterValue, StringComparison.OrdinalIgnoreCase);
				case Function.EndsWith:
					return lPropertyValue.EndsWith(lParameterValue, StringComparison.OrdinalIgnoreCase);
				case Function.Contains:
					return lPropertyValue.Contains(lParameterValue, StringComparison.OrdinalIgnoreCase);
				case Function.Like:
					// IsMatch searches anywhere in the value unless the pattern is anchored; the
					// regex ignores case.
					return GetRegex(lParameterValue).IsMatch(lPropertyValue);
			}

			throw new InvalidOperationException(
				string.Format(CultureInfo.InvariantCulture, "The function '{0}' is not supported for property type '{1}'.", Function, pPropertyType.Name));
		}

		public override string ToString()
		{
			// Renders as "Function [Property]" or "Function [Property] Parameter".
			return Parameter == null
				? string.Format(CultureInfo.InvariantCulture, "{0} {1}", Function, Property)
				: string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Function, Property, Parameter);
		}
	}
}
