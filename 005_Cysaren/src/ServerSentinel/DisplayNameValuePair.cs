/*
 * Pairs a non-null value with a display text, which defaults to the value's ToString. Equality and
 * hashing depend on the value alone, so two pairs with the same value but different texts are
 * equal. A pair also compares equal to any other IDisplayNameValuePair implementation that holds
 * an equal value.
 */
using System;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel
{
	public class DisplayNameValuePair<TValue> : IDisplayNameValuePair<TValue>, IEquatable<DisplayNameValuePair<TValue>>, IEquatable<IDisplayNameValuePair<TValue>>
	{
		private readonly string _displayName;
		private readonly TValue _value;



		#region IDisplayNameValuePair

		public string DisplayName => _displayName;
		public TValue Value => _value;

		#endregion



		public DisplayNameValuePair(TValue pValue, string pDisplayName = null)
		{
			if (null == pValue)
				throw new ArgumentNullException(nameof(pValue));

			_value = pValue;
			_displayName = pDisplayName ?? pValue.ToString();
		}

		#region IEquatable<DisplayNameValuePair<T>>

		public bool Equals(DisplayNameValuePair<TValue> pOther) => Equals((IDisplayNameValuePair<TValue>)pOther);

		#endregion

		#region IEquatable<IDisplayNameValuePair<T>>

		public bool Equals(IDisplayNameValuePair<TValue> pOther)
		{
			if (null == pOther)
				return false;
			if (ReferenceEquals(this, pOther))
				return true;

			// DisplayName is ignored, and the value's default equality comparer decides.
			return EqualityComparer<TValue>.Default.Equals(Value, pOther.Value);
		}

		#endregion

		#region Object

		public override bool Equals(object pOther)
		{
			if (null == pOther)
				return false;
			if (ReferenceEquals(this, pOther))
				return true;

			var other = pOther as IDisplayNameValuePair<TValue>;
			if (null == other)
				return false;

			return Equals(other);
		}
		/// <summary>
		/// The hash uses only the value, matching Equals, so pairs behave consistently as
		/// dictionary keys.
		/// </summary>
		public override int GetHashCode() => EqualityComparer<TValue>.Default.GetHashCode(Value);

		public override string ToString() => DisplayName;

		#endregion
	}
}
