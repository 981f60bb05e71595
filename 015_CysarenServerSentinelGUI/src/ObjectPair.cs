using System;
using System.Collections.Generic;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Represents a pair of objects.
    /// </summary>
    /// <typeparam name="T0">The first object's type.</typeparam>
    /// <typeparam name="T1">The second object's type.</typeparam>
    internal sealed class ObjectPair<T0, T1>
    {
        readonly T0 _value0;

        /// <summary>
        /// Instantiates and initializes this instance. 
        /// </summary>
        /// <param name="value0">The value for <see cref="Value0" />.</param>
        /// <param name="value1">The value for <see cref="Value1" />.</param>
        public ObjectPair(T0 value0, T1 value1)
        {
            _value0 = value0;
            // Value1 has a private setter, but nothing in this class assigns it after
            // construction, so the pair behaves as immutable here.
            Value1 = value1;
        }

        /// <summary>
        /// Gets the first object.
        /// </summary>
        /// <value>The first object.</value>
        public T0 Value0
        {
            get { return _value0; }
        }

        /// <summary>
        /// Gets the second object.
        /// </summary>
        /// <value>The second object.</value>
        public T1 Value1 { get; private set; }

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override Boolean Equals(Object obj)
        {
            var pair = obj as ObjectPair<T0, T1>;
            if (pair == null)
                return false;

            // Both values are compared with the default equality comparer for their type, so two
            // pairs holding null in the same slot count as equal.
            return EqualityComparer<T0>.Default.Equals(_value0, pair._value0) && EqualityComparer<T1>.Default.Equals(Value1, pair.Value1);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override Int32 GetHashCode()
        {
            Int32 result = -859975058;
            // Each step multiplies the running hash and adds the next value's hash in unchecked
            // wrap-around arithmetic, so field order matters: swapping the two values usually
            // changes the result. A null value hashes through the default comparer without
            // throwing.
            result = (result * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_value0);
            result = (result * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(Value1);
            return result;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current object.
        /// </returns>
        public override String ToString()
        {
            // The braces are doubled because String.Format treats a single brace as a placeholder;
            // a null value prints as an empty slot.
            return String.Format("{{ PropertyInfo = {0}, SeriesType = {1} }}", _value0 == null ? null : _value0.ToString(), Value1 == null ? null : Value1.ToString());
        }

        #endregion
    }
}
