using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;

namespace Cysaren.ServerSentinel.Conditions
{
	/// <summary>
	/// Defines a criterion which is binary and matches a value using a binary operator.
	/// </summary>
	public class BinaryCriterion : Criterion, IEquatable<BinaryCriterion>
	{
		//Static fields (2)

		private static readonly ConcurrentDictionary<Type, IComparer> cComparers = new ConcurrentDictionary<Type, IComparer>();
		/// <summary>
		/// Converters and comparers are cached per left operand type; ConcurrentDictionary keeps
		/// the lazy fill consistent when criteria are matched from several threads.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, TypeConverter> cTypeConverters = new ConcurrentDictionary<Type, TypeConverter>();

		// Properties (3) 

		/// <summary>
		/// Gets a <see cref="PropertyOperand"/> representing the left operand of this operation.
		/// </summary>
		public PropertyOperand LeftOperand
		{
			get { return _LeftOperand; }
		}
		private readonly PropertyOperand _LeftOperand;


		/// <summary>
		/// <see cref="BinaryOperator"/> to apply when evaluating this criterion.
		/// </summary>
		public BinaryOperator Operator
		{
			get { return _Operator; }
		}
		private readonly BinaryOperator _Operator;


		/// <summary>
		/// Gets an <see cref="IOperand"/> representing right operand of this operation.
		/// </summary>
		public IOperand RightOperand
		{
			get { return _RightOperand; }
		}
		private readonly IOperand _RightOperand;

		// Constructors and destructors (2) 

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryCriterion"/> class.
		/// </summary>
		/// <param name="pLeftOperand">The left operand.</param>
		/// <param name="pOperator">The operator.</param>
		/// <param name="pRightOperand">The right operand.</param>
		/// <exception cref="ArgumentNullException"><paramref name="pLeftOperand"/> or <paramref name="pRightOperand"/> is <c>null</c>.</exception>
		public BinaryCriterion(PropertyOperand pLeftOperand, BinaryOperator pOperator, IOperand pRightOperand)
		{
			if (pLeftOperand == null)
			{
				throw new ArgumentNullException("pLeftOperand");
			}
			_LeftOperand = pLeftOperand;
			_Operator = pOperator;
			if (pRightOperand == null)
			{
				throw new ArgumentNullException("pRightOperand");
			}
			_RightOperand = pRightOperand;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryCriterion"/> class.
		/// </summary>
		/// <param name="pPropertyName">Name of the property to compare.</param>
		/// <param name="pOperator">The operator.</param>
		/// <param name="pCompareValue">The compare value.</param>
		public BinaryCriterion(string pPropertyName, BinaryOperator pOperator, object pCompareValue)
			: this(new PropertyOperand(pPropertyName), pOperator, new ConstantOperand(pCompareValue))
		{
		}

		// Public methods (4) 
		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="pOther"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="pOther">An object to compare with this object.</param>
		public bool Equals(BinaryCriterion pOther)
		{
			if (pOther == null)
			{
				return false;
			}
			if (this == pOther)
			{
				return true;
			}
			return Operator == pOther.Operator && Equals(LeftOperand, pOther.LeftOperand) && Equals(RightOperand, pOther.RightOperand);
		}


		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		/// <param name="pObject">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param><exception cref="T:System.NullReferenceException">The <paramref name="pObject"/> parameter is null.</exception>
		public override bool Equals(object pObject)
		{
			if (ReferenceEquals(null, pObject))
			{
				return false;
			}
			if (ReferenceEquals(this, pObject))
			{
				return true;
			}
			if (pObject.GetType() != this.GetType())
			{
				return false;
			}
			return Equals((BinaryCriterion)pObject);
		}


		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				var result = _Operator.GetHashCode();
				result = (result * 397) ^ (LeftOperand == null ? 0 : LeftOperand.GetHashCode());
				result = (result * 397) ^ (RightOperand == null ? 0 : RightOperand.GetHashCode());
				return result;
			}
		}


		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>
		/// A string that represents this object.
		/// </returns>
		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", LeftOperand, this._Operator.ToSign(), RightOperand);
		}

		// Protected methods (1) 

		/// <summary>
		/// Determines if an object matches the current criterion.
		/// </summary>
		/// <remarks>
		/// This method checks if the object matches the current criterion according the the defined comparing rules.
		/// </remarks>
		/// <param name="pData">The <see cref="ConditionSensorData"/> to check.</param>
		/// <param name="pVariableCallback">Callback to be used to resolve any variables</param>
		/// <returns><c>true</c> if data matches criterion; <c>false</c> otherwise.</returns>
		protected override bool IsMatchInternal(object pData, Func<string, object> pVariableCallback)
		{
			// The left operand's runtime type drives both conversion and comparison, so the right
			// side is always coerced toward the left, never the reverse.
			var left = LeftOperand.GetValue(pData);
			var targetType = LeftOperand.GetType(pData);
			object right = GetValue(RightOperand, pData, pVariableCallback);
			var converter = cTypeConverters.GetOrAdd(targetType, TypeDescriptor.GetConverter);
			string rightAsString;
			// Only string right values are converted, using the invariant culture, so "10.5"
			// parses the same on every machine; a converter failure propagates as an exception.
			if ((rightAsString = right as string) != null)
			{
				// Convert string to type of property of Data
				right = converter.ConvertFromString(null, CultureInfo.InvariantCulture, rightAsString);
			}
			var leftAsString = left as string;
			switch (Operator)
			{
				case BinaryOperator.Equality:
					// Strings compare case-insensitively and ordinally, against the original right
					// text rather than the converted value.
					if (targetType == typeof (string))
					{
						return String.Equals(leftAsString, rightAsString, StringComparison.OrdinalIgnoreCase);
					}
					// Non-string equality uses object.Equals, so an int 10 on the left and a long
					// 10 on the right are not equal unless conversion aligned their types.
					return Equals(left, right);
				case BinaryOperator.Inequality:
					if (targetType == typeof (string))
					{
						return !String.Equals(leftAsString, rightAsString, StringComparison.OrdinalIgnoreCase);
					}
					return !Equals(left, right);
				case BinaryOperator.GreaterThan:
				case BinaryOperator.GreaterThanOrEqual:
				case BinaryOperator.LessThan:
				case BinaryOperator.LessThanOrEqual:
					double leftNumberAttempt;
					// A left value that parses as NaN makes every ordering comparison false, since
					// NaN sorts below all numbers in Comparer<double> and would otherwise satisfy
					// "<" checks.
					if (double.TryParse(left != null ? left.ToString() : null, out leftNumberAttempt))
					{
						// Looks like a number. If it is a double, check if it is NaN.
						if (double.IsNaN(leftNumberAttempt))
						{
							return false;
						}
					}
					// Comparers are cached per type; strings use LogicalComparer, others use
					// Comparer<T>.Default created through reflection.
					IComparer comparer = cComparers.GetOrAdd(targetType, CreateComparerForType);
					var comparison = comparer.Compare(left, right);
					switch (Operator)
					{
						case BinaryOperator.GreaterThan:
							return comparison > 0;
						case BinaryOperator.GreaterThanOrEqual:
							return comparison >= 0;
						case BinaryOperator.LessThan:
							return comparison < 0;
						case BinaryOperator.LessThanOrEqual:
							return comparison <= 0;
						default:
							throw new InvalidOperationException();
					}
				default:
					throw new InvalidOperationException();
			}
		}

		// Private methods (1) 

		private static IComparer CreateComparerForType(Type pTargetType)
		{
			// Strings get a logical comparer rather than ordinal ordering.
			if (pTargetType == typeof (string))
			{
				return new LogicalComparer();
			}
			var type = typeof (Comparer<>);
			var constructed = type.MakeGenericType(pTargetType);
			// Comparer<T>.Default is a static property, hence the null target; the result also
			// implements the non-generic IComparer.
			var instance = constructed.GetProperty("Default").GetValue(null);
			return (IComparer)instance;
		}
	}

    internal static class BinaryOperatorExtensions
    {
        //Constants (6)

        private const string Equality = "==";
        private const string Inequality = "!=";
        private const string GreaterThan = ">";
        private const string GreaterThanOrEqual = ">=";
        private const string LessThan = "<";
        private const string LessThanOrEqual = "<=";

        // Static methods (2) 

        internal static BinaryOperator ToBinaryOperator(string pOperator)
        {
            switch (pOperator)
            {
                case Equality:
                    return BinaryOperator.Equality;
                case Inequality:
                    return BinaryOperator.Inequality;
                case GreaterThan:
                    return BinaryOperator.GreaterThan;
                case GreaterThanOrEqual:
                    return BinaryOperator.GreaterThanOrEqual;
                case LessThan:
                    return BinaryOperator.LessThan;
                case LessThanOrEqual:
                    return BinaryOperator.LessThanOrEqual;
                default:
                    throw new ArgumentOutOfRangeException("pOperator", pOperator, null);
            }
        }


        /// <summary>
        /// Inverse of ToBinaryOperator, used by ToString so a criterion prints back in parseable
        /// form.
        /// </summary>
        internal static string ToSign(this BinaryOperator pOperator)
        {
            switch (pOperator)
            {
                case BinaryOperator.Equality:
                    return Equality;
                case BinaryOperator.Inequality:
                    return Inequality;
                case BinaryOperator.GreaterThan:
                    return GreaterThan;
                case BinaryOperator.GreaterThanOrEqual:
                    return GreaterThanOrEqual;
                case BinaryOperator.LessThan:
                    return LessThan;
                case BinaryOperator.LessThanOrEqual:
                    return LessThanOrEqual;
                default:
                    throw new ArgumentOutOfRangeException("pOperator", pOperator, null);
            }
        }
    }
}
