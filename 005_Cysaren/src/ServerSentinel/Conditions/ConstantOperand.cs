using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Conditions
{
    /// <summary>
    /// Defines a constant operand of operation.
    /// </summary>
    public class ConstantOperand : IOperand, IEquatable<ConstantOperand>
    {
        //Properties (1)

        /// <summary>
        /// Gets a value represented by this constant.
        /// </summary>
        public object Value
        {
            get { return _Value; }
        }
        private readonly object _Value;


        //Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantOperand"/> class.
        /// </summary>
        /// <param name="pValue">The value of constant to use.</param>
        public ConstantOperand(object pValue)
        {
            _Value = pValue;
        }

        // Public methods (4) 

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="pOther"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="pOther">An object to compare with this object.</param>
        public bool Equals(ConstantOperand pOther)
        {
            if (pOther == null)
            {
                return false;
            }
            if (ReferenceEquals(this, pOther))
            {
                return true;
            }
            // Equality compares invariant string forms, so 10 and "10" are equal constants, and
            // null equals an empty string.
            return String.Equals(String.Format(CultureInfo.InvariantCulture, "{0}", Value), String.Format(CultureInfo.InvariantCulture, "{0}", pOther.Value));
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
            return Equals((ConstantOperand)pObject);
        }


        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the raw value while equality uses its string form, so two equal
            // constants such as 10 and "10" can hash differently.
            if (Value == null)
            {
                return 0;
            }
            return Value.GetHashCode();
        }


        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string that represents this object.
        /// </returns>
        public override string ToString()
        {
            // Both quote kinds are doubled before wrapping in double quotes; for example a value
            // of 5" prints as "5""".
            var valueAsString = String.Format(CultureInfo.InvariantCulture, "{0}", Value)
              .Replace("\"", "\"\"")
              .Replace("\'", "\'\'");
            return String.Format(CultureInfo.InvariantCulture, "\"{0}\"", valueAsString);
        }
    }
}
